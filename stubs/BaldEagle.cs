// Stand-in for the bald eagle flight controller (BaldEagleCharacterScript and its input part,
// BaldEagleUserControllerScript). The host sets whether the eagle is in the air; while enabled the
// character re-detects isFlying and isGrounded from it each frame.
using UnityEngine;

public class BaldEagleCharacterScript : MonoBehaviour
{
    public static BaldEagleCharacterScript ins;
    public bool Picked, isGrounded, isFlying;
    public Transform PickPoint;
    /// <summary>Set by the host's fly and land.</summary>
    public bool airborne;

    void Awake()
    {
        ins = this;
    }

    void Update()
    {
        isFlying = airborne;
        isGrounded = !airborne;
    }
}

public class BaldEagleUserControllerScript : MonoBehaviour { }
