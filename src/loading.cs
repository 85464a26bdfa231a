/*
 * Loads the "GamePlay" scene one second after this scene starts; showTips shows a random entry
 * from Tips.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class loading : MonoBehaviour {

	public GameObject tipsPnl;
	public Image LoadingBar;
	public Text tipsTextField;
	public string[] Tips;


	IEnumerator Start()
	{
		yield return new WaitForSeconds(1.0f);
		SceneManager.LoadScene ("GamePlay");
	}

	void Update () 
	{
		
	}

	void showTips()
	{
		// The integer Random.Range excludes its upper bound, so every index from 0 to Length minus
		// 1 can be picked.
		tipsTextField.text = Tips [Random.Range (0, Tips.Length)];
	}
}
