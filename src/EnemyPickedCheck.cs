using UnityEngine;

/// <summary>
/// On an object that the bird can carry: what it is, and whether it was dropped.
/// </summary>
public class EnemyPickedCheck : MonoBehaviour
{
    public GamePlay.PickableObjects ObjectType;
    public bool Dropped;

    /// <summary>
    /// A carried body is kinematic so that it rides on the pick point; a dropped one goes back to
    /// physics.
    /// </summary>
    public void Picked(bool picked)
    {
        GetComponent<Rigidbody>().isKinematic = picked;
    }
}
