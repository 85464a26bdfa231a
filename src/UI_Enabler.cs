using UnityEngine;

/// <summary>
/// Marks the on-screen label of a pickable object.
/// </summary>
public class UI_Enabler : MonoBehaviour
{
}
