using UnityEngine;

public class playAnimation : MonoBehaviour {

    public Animator anim;
	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        // The idle state is forced every frame, overriding any transition the controller makes.
        anim.Play("Rex|Stand1B1");
	}
}
