/*
 * Main menu controller: UI buttons call its public methods to toggle the main, rate, exit, player,
 * game, bonus and name panels, save choices to PlayerPrefs, and hand control to
 * gameStartPoint.gotoInApp or load the "Loading" scene. Awake starts the analytics session, forces
 * landscape, resets time scale and unlocks player buttons from saved flags. The back key opens the
 * rate prompt, declining it opens the exit prompt, and that prompt either quits or returns to the
 * main panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ControlFreak2;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class MainMenu : MonoBehaviour 
{
	/// <summary>
	/// Set by the first MainMenu to wake; later instances leave it unchanged.
	/// </summary>
	public static MainMenu instance;
	public GameObject MainPanel,Rate,chooseGame,Exit,ChoosePlayerPnl,getBonusPnl;
	public GameObject NamePnl;
	public Text PlayerName,PlayerNameInApp;
	public Button volumeBtn,Player2Btn,Player3Btn;
	public Sprite[] playerImage;
	public static bool purchase;
	public Text msg;
	public Button SelectGameBtn;
	public Sprite[] volImg;
	public AudioSource sound;
	private gameStartPoint start;

	void Awake ()
	{
		
		// Singleton Check
		if (instance == null) 
		{
			instance = this;
		} 
		else 
		{
			// A later instance skips everything below, including analytics setup and finding
			// start.
			return;
		}
		GameAnalytics.Initialize();
		GameAnalytics.StartSession();

		// Clears any demo flag left by playDemo, so normal play starts out of demo mode.
		PlayerPrefs.SetInt ("demo", 0);
		Screen.orientation = ScreenOrientation.Landscape;
		sound = GetComponent<AudioSource>();
		// WaitForSeconds in Wait and playTheGame scales with timeScale, so 1 lets those delays run
		// in real time.
		Time.timeScale = 1;
		// All handoffs to the shop go through this object's gotoInApp; it is null when the scene
		// has no gameStartPoint.
		start = FindObjectOfType (typeof(gameStartPoint)) as gameStartPoint;

		// An unset key reads as 0, so player 2 and player 3 stay locked until their flag is stored
		// as 1.
		if (PlayerPrefs.GetInt ("activeP2") == 1)
			Player2Btn.interactable = true;
		else
			Player2Btn.interactable = false;
		
		if (PlayerPrefs.GetInt ("activeP3") == 1)
			Player3Btn.interactable = true;
		else
			Player3Btn.interactable = false;
	}

	/// <summary>
	/// Sets the static purchase flag five seconds after starting.
	/// </summary>
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(5.0f);

		if (!purchase) 
		{
			purchase = true;
		}
	}

	public void Purchasedclose()
	{		
		
	}

	void Update()
	{
		// Fires in the frame that the back key is released.
		if (CF2Input.GetKeyUp(KeyCode.Escape))
			ExitWindow ();
	}

	public void play ()
	{
		Rate.SetActive (false);
		Exit.SetActive (false);
		MainPanel.SetActive (false);
		ChoosePlayerPnl.SetActive (true);
	}

	IEnumerator playTheGame()
	{
		yield return new WaitForSeconds (2f);
		SceneManager.LoadScene ("Loading");
	}

	////////////////////////////RATE///////////////////////////////
	public void rateUrl ()
	{
		// The progression event is tagged with the saved "currentLevel", for example "Level3".
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Rate, "Level" + PlayerPrefs.GetInt ("currentLevel"), "Rate", "Yes");
		Application.OpenURL ("https://store.example/apps/details?id=com.example.ridegame");
	}
	////////////////////MORE GAMES////////////////////
	public void moregames ()
	{
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.More, "More");
		Application.OpenURL ("https://store.example/apps/dev?id=0000000000000000000&hl=en");
	}

	/////////////////////////////exit/////////////////
	public void ExitWindow ()
	{
		Exit.SetActive (false);
		Rate.SetActive (true);
		MainPanel.SetActive (false);
	}
	public void Exityes ()
	{
		GameAnalytics.EndSession();
		Application.Quit ();
	}
	public void ExitNo ()
	{
		
		MainPanel.SetActive (true);
		Exit.SetActive (false);
	}
	public void RateNow ()
	{
	
		// Logs the same "Yes" rate event as rateUrl, then returns to the main panel after opening
		// the store page.
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Rate, "Level" + PlayerPrefs.GetInt ("currentLevel"), "Rate", "Yes");

	
		Application.OpenURL ("https://store.example/apps/details?id=com.example.ridegame");

		MainPanel.SetActive (true);
		Rate.SetActive (false);
		Exit.SetActive (false);
	}
	public void Ratelater ()
	{
		Rate.SetActive (false);
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Rate, "Level" + PlayerPrefs.GetInt ("currentLevel"), "Rate", "No");
		Exit.SetActive (true);
		MainPanel.SetActive (false);

		


	}
	/////sound on off
	public void triggerAudio() 
	{
		// Any volume above 0 counts as on, so 0.5 also mutes; volImg[0] is the muted icon and
		// volImg[1] the sound-on icon.
		if (AudioListener.volume > 0) 
		{
			AudioListener.volume = 0;
			volumeBtn.GetComponent<Image> ().sprite = volImg [0];
		} 
		else 
		{
			AudioListener.volume = 1;
			volumeBtn.GetComponent<Image> ().sprite = volImg [1];
		}
	}

	public void YesToBonus()
	{
		start.gotoInApp ();
		getBonusPnl.SetActive (false);
	}

	public void NoToBonus()
	{
		start.gotoInApp ();
		getBonusPnl.SetActive (false);
	}

	public void ExitPnl()
	{
		getBonusPnl.SetActive (false);
		MainPanel.SetActive (true);
	}

	public void ChoosePlayer1()
	{
		// The stored "Player" index 0 to 2 matches the playerImage slot shown on SelectGameBtn.
		PlayerPrefs.SetInt ("Player", 0);
		SelectGameBtn.GetComponent<Image> ().sprite = playerImage[0];
		ChoosePlayerPnl.SetActive (false);
		chooseGame.SetActive (true);
	}

	public void ChoosePlayer2()
	{
		PlayerPrefs.SetInt ("Player", 1);
		SelectGameBtn.GetComponent<Image> ().sprite = playerImage[1];
		ChoosePlayerPnl.SetActive (false);
		chooseGame.SetActive (true);
	}

	public void ChoosePlayer3()
	{
		PlayerPrefs.SetInt ("Player", 2);
		SelectGameBtn.GetComponent<Image> ().sprite = playerImage[2];
		ChoosePlayerPnl.SetActive (false);
		chooseGame.SetActive (true);
	}

	public void PlayGame()
	{
		start.gotoInApp ();
	}

	public void PlayFreeMode()
	{
		start.gotoInApp ();
	}

	public void playDemo()
	{
		// Demo mode forces player 0 and texture 0, then loads "Loading" directly without going
		// through gotoInApp.
		PlayerPrefs.SetInt ("demo", 1);
		PlayerPrefs.SetInt ("Player", 0);
		PlayerPrefs.SetInt ("setTexture", 0);
		SceneManager.LoadScene ("Loading");
	}

	public void ChangeName()
	{
		
		NamePnl.SetActive (true);
		// Prefills the saved name; GetString returns an empty string when none is stored.
		PlayerName.text = PlayerPrefs.GetString ("PlayerName");
	}

	public void SaveName()
	{
		string name = PlayerName.text;
		PlayerPrefs.SetString ("PlayerName", name);
		PlayerNameInApp.text = name;

		// Only the first save, while "Started" is 0, moves on to the shop; later saves just close
		// the panel.
		if (PlayerPrefs.GetInt ("Started") == 0) 
		{
			PlayerPrefs.SetInt ("Started", 1);
			NamePnl.SetActive (false);
			start.gotoInApp ();
		} 
		else
			NamePnl.SetActive (false);
	}


}//class
