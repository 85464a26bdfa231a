using UnityEngine;

/// <summary>
/// Marks a creature that the special attack can strike and the bird can carry.
/// </summary>
public class EnemyTarget : MonoBehaviour
{
    public GameObject Target;

    /// <summary>
    /// Called on every target each time the special attack is switched on or off, before the
    /// attack flips ActiveAttack: the marker shows while the attack is being switched on.
    /// </summary>
    public void EnableTarget()
    {
        Target.SetActive(!((PlayerSpecialAttack)FindObjectOfType(typeof(PlayerSpecialAttack))).ActiveAttack);
    }
}
