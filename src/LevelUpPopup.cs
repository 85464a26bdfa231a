/*
 * Draws a text label that floats upward above this object's on-screen position and destroys the
 * object after duration seconds.
 */
using UnityEngine;
using System.Collections;

public class LevelUpPopup : MonoBehaviour {
	
	public string GainText  = string.Empty; 
	public float  duration  = 1f;
	public GUIStyle fontStyle;  
	
	private Vector3 targetScreenPosition = new Vector3(); 
	/// <summary>
	/// Pixel lift applied to the label; Glide adds 4 every 0.03 s, so about 33 steps fit in the
	/// default 1 s life, ending near 182.
	/// </summary>
	private int glide = 50;
	void Start(){
		
		Destroy(gameObject, duration);
		StartCoroutine (Glide ());
	}
	
	IEnumerator Glide()
	{
		
		for (int time = 0; time < 200; time++) 
		{
			glide = glide + 4;
			yield return new WaitForSeconds (0.03f);
		}
	}
	
	void OnGUI(){
		if (Camera.main)
		{       
			targetScreenPosition = Camera.main.WorldToScreenPoint(transform.position);
			// Screen space has y up but GUI space has y down, so y is flipped before glide moves
			// the label up.
			targetScreenPosition.y = Screen.height - targetScreenPosition.y - glide;
			targetScreenPosition.x = targetScreenPosition.x - 6.0f;
			
			// A z of 0 or less means the point is behind the camera, so no label is drawn.
			if (targetScreenPosition.z > 0)
				GUI.Label(new Rect(targetScreenPosition.x, targetScreenPosition.y, 200, 50), GainText, fontStyle);
		}
	}
}
