/*
 * Runs a tap-to-strike special attack. While ActiveAttack is on, a first-finger tap is raycast
 * from the main camera. A Respawn-tagged collider that has an EnemyTarget starts a dash: cameras
 * and panels are swapped and the target's collider is turned off. FixedUpdate moves toward the
 * target each physics step until it is within 2 units, then slows time and starts waitForAtatck.
 * That coroutine spawns particles, plays the sound, applies damage, restores time and cameras, and
 * re-enables the collider and character scripts. The hit field carries the target from the tap
 * through the dash and the coroutine.
 */
using UnityEngine;
using System.Collections;

public class PlayerSpecialAttack : MonoBehaviour {
    public Animator anim;
    public bool ActiveAttack = false;
    Vector3 Pos;
    /// <summary>
    /// Kept as a field so the dash and the coroutine keep using the tapped target after the raycast
    /// step.
    /// </summary>
    RaycastHit hit;
    public GameObject MainCam;
    public GameObject TestPnl;
    public GameObject OtherCam;
    public GameObject HitParticles;
    public AudioClip atkSound;
    public GameObject ZoomCamera;
    public GameObject ZoomPnl;
    public GameObject MainPnl;
    bool Attack = false;
    public string EnemyTag;
    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        // Saved so the coroutine can return the orbiting camera to where it started.
        camInitialPos = OtherCam.transform.localPosition;
    }
	void FixedUpdate () {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (ActiveAttack == true)
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

                    if (Physics.Raycast(ray, out hit))
                    {
                        print("ray");
                        Debug.DrawRay(Camera.main.transform.position, hit.point, Color.red);
                        print(hit.collider.name);

                        if (hit.collider.tag == "Respawn")
                        {
                            // Without an EnemyTarget, the method returns and skips the rest of
                            // this step, including the dash and orbit code.
                            if(!hit.collider.GetComponent<EnemyTarget>()){
                                return;
                            }
                            // When its conditions hold, calling this again flips ActiveAttack off
                            // and toggles the character script.
                            Activate_Deacivate_Targets();
                            anim.SetBool("StartAttack", true);

                            OtherCam.SetActive(true);
                            OtherCam.GetComponentInChildren<Transform>().GetChild(0).gameObject.SetActive(true);

                            MainCam.SetActive(false);

                            Attack = true;
                            // Turned off so later taps cannot hit it again. The coroutine turns it
                            // back on.
                            hit.collider.GetComponent<BoxCollider>().enabled = false;
                            print(hit.collider.name);
                            if (ZoomCamera.activeSelf == true)
                            {
                                ZoomCamera.SetActive(false);
                                OtherCam.SetActive(true);
                            }
                            if (ZoomPnl.activeSelf == true)
                            {
                                ZoomPnl.SetActive(false);
                            }
                            if (MainPnl.activeSelf == true)
                            {
                                MainPnl.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
        if (Attack == true)
        {
            // Moves 0.2 units per physics step, along the facing from the previous step. At the
            // default 0.02-second step this is 10 units per second, so a target 12 units away
            // takes about 50 steps.
            transform.Translate(Vector3.forward * 0.2f);
            transform.LookAt(hit.collider.gameObject.transform.position);
            if (Vector3.Distance(hit.collider.gameObject.transform.position, transform.position) < 2)
            {
                anim.SetBool("StartAttack", false);
                anim.SetBool("EndAttack", true);
                // Half-speed time stretches the coroutine's first three 0.5-second waits to about
                // one real second each.
                Time.timeScale = 0.5f;
                if (ZoomCamera.activeSelf == true)
                {
                    ZoomCamera.SetActive(false);
                }
                Attack = false;
                OtherCam.GetComponentInChildren<Transform>().GetChild(0).gameObject.SetActive(false);
                StartCoroutine(waitForAtatck());
            }
        }
        // Orbits 1 degree per step, 360 steps for a full turn, only while the camera is active and
        // no dash is running.
        if(OtherCam.activeSelf && !Attack)
        {
            OtherCam.transform.RotateAround(transform.position, new Vector3(0,1,0), 1);
            OtherCam.transform.LookAt(transform);
        }
    }
    IEnumerator waitForAtatck(){
        yield return new WaitForSeconds(0.5f);
        Instantiate(HitParticles,  hit.collider.gameObject.transform.position, HitParticles.transform.rotation);
        if (atkSound)
        {
            GetComponent<AudioSource>().PlayOneShot(atkSound);
        }
        yield return new WaitForSeconds(0.5f);
        hit.collider.gameObject.GetComponent<Emerald_AI>().Damage(100, Emerald_AI.TargetType.Player);
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 1;
        yield return new WaitForSeconds(2.5f);
        if (ZoomCamera.activeSelf == true)
        {
            ZoomCamera.SetActive(false);
        }
        MainCam.SetActive(true);
        OtherCam.SetActive(false);
        anim.SetBool("EndAttack", false);
        OtherCam.transform.localPosition = camInitialPos;

        hit.collider.gameObject.GetComponent<BoxCollider>().enabled = true;
        // Control is handed back here. isGrounded is cleared 0.5 seconds later.
        GetComponent<BaldEagleCharacterScript>().enabled = true;
        GetComponent<BaldEagleUserControllerScript>().enabled = true;
        yield return new WaitForSeconds(0.5f);
        GetComponent<BaldEagleCharacterScript>().isGrounded = false;
        if (MainPnl)
        {
            MainPnl.SetActive(true);
        }
    }
    public void Activate_Deacivate_Targets(){
        // Works only while flying and not carrying. It enables every EnemyTarget on each call,
        // even when the toggle turns targeting off. With no targets it changes nothing.
        if (GetComponent<BaldEagleCharacterScript> ().isFlying == true && GetComponent<BaldEagleCharacterScript> ().Picked == false) {
			EnemyTarget[] Targets = FindObjectsOfType (typeof(EnemyTarget)) as EnemyTarget[];
			if (Targets.Length > 0) {
				foreach (EnemyTarget Target in Targets) {
					Target.EnableTarget ();
				}
				ActiveAttack = !ActiveAttack;
				if (ZoomPnl.activeSelf == false) {
					// The character script is toggled only while the zoom panel is hidden.
					GetComponent<BaldEagleCharacterScript> ().enabled = !GetComponent<BaldEagleCharacterScript> ().enabled;
				}


			}
		}
    }
    Vector3 camInitialPos;
}
