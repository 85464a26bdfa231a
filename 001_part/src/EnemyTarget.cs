using UnityEngine;

/// <summary>
/// Marks a creature that the special attack can strike and the bird can carry.
/// </summary>
public class EnemyTarget : MonoBehaviour
{
    public GameObject Target;

    /// <summary>
    /// Called on every target each time the special attack is switched on or off, so it toggles
    /// the target's marker.
    /// </summary>
    public void EnableTarget()
    {
        Target.SetActive(!Target.activeSelf);
    }
}
