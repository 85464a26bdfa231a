using UnityEngine;

/// <summary>
/// The bird's health; PlayerStatus sets the maximum and raises it when health is bought.
/// </summary>
public class PlayerHealth : MonoBehaviour
{
    public int startingHealth;
    public int currentHealth;
}
