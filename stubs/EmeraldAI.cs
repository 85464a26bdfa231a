// Stand-in for the Emerald AI creature kit: damage lowers the creature's health, and at zero the
// creature is dead and tagged "Dead", as eating and carrying expect.
using UnityEngine;

public class Emerald_AI : MonoBehaviour
{
    public enum TargetType { Player }

    public int CurrentHealth = 100;

    public void Damage(int DamageAmount, TargetType TypeOfTarget)
    {
        CurrentHealth -= DamageAmount;
        if (CurrentHealth <= 0)
        {
            CurrentHealth = 0;
            gameObject.tag = "Dead";
        }
    }
}
