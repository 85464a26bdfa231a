/*
 * Runs the player's survival stats and the status shop. It keeps stamina, food and drink in step
 * with their UI bars, and saves upgrades and prices in PlayerPrefs. Start seeds PlayerPrefs on
 * first run, then setStatus loads the maximum values from them. Update drains or refills the
 * current values every frame and fails the quest when food or drink runs out. addStatus spends
 * score to raise a maximum, using changePrice to step the price ladder. A finished rewarded video
 * adds 100 to the score. It reads QuestManager.ins and NestStatus.ins, so both must be set before
 * Start and Update run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;
using System;

/// <summary>
/// Player status.
/// </summary>
public class PlayerStatus : MonoBehaviour
{
	/// <summary>
	/// Maximum values; setStatus overwrites whatever the inspector holds with the HP, MP, food and
	/// drink values saved in PlayerPrefs.
	/// </summary>
	public float Stamina;
	public float EatStatus;
	public float DrinkStatus;

	public Image StaminaBar, EatStatusBar, DrinkStatusBar, ExperienceBar;
	public Text currentExpText;

	/// <summary>
	/// The current values below drain and refill at runtime, and Update divides each one by its
	/// maximum to get the bar fill.
	/// </summary>
	[HideInInspector]
	public float currentStamina;

	[HideInInspector]
	public float CurrentEatStatus;

	[HideInInspector]
	public float CurrentDrinkStatus;


	/// <summary>
	/// Assigned in Start, so other scripts that read it before this Start has run get null.
	/// </summary>
	public static PlayerStatus ins;

	void Start()
	{
		ins = this;
		ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoCompleted;
		// The "Start" flag makes this seeding run only once per install. All four prices begin at
		// 100, the bottom of the ladder in changePrice.
		if (PlayerPrefs.GetInt ("Start") != 1) {
			PlayerPrefs.SetInt ("Start", 1);
			PlayerPrefs.SetInt ("HP_Price", 100);
			PlayerPrefs.SetInt ("MP_Price", 100);
			PlayerPrefs.SetInt ("E_Price", 100);
			PlayerPrefs.SetInt ("D_Price", 100);
			PlayerPrefs.SetInt ("HP", QuestManager.ins.Levels[0].PlayerHP);
			PlayerPrefs.SetInt("MP", QuestManager.ins.Levels[0].PlayerMP);
			PlayerPrefs.SetInt("EatStat", QuestManager.ins.Levels[0].PlayerEatValue);
			PlayerPrefs.SetInt("DrinkStat", QuestManager.ins.Levels[0].PlayerDrinkValue);
		}
		// setStatus indexes Levels by PlayerLevel, so this check keeps that index inside the
		// array.
		if (QuestManager.ins.PlayerLevel < QuestManager.ins.Levels.Length) {
			setStatus ();
		}
	}

	/// <summary>
	/// Update this instance and change status bar.
	/// </summary>
	void Update()
	{
        if (QuestManager.ins.Player.activeSelf)
        {
            // Flying drains 0.15 per second and stops at 0. Otherwise stamina refills at 0.25 per
            // second while it is at or below the maximum.
            if (BaldEagleCharacterScript.ins.isFlying && currentStamina > 0)
            {
                currentStamina -= 0.15f * Time.deltaTime;
            }
            else if (currentStamina <= Stamina)
            {
                currentStamina += 0.25f * Time.deltaTime;
            }
            // The test uses the shown bar, which lags the real value because of the Lerp, so
            // failure comes a little after the value reaches zero. Checking FailurePanel keeps
            // QuestFail from being called again each frame.
            if ((EatStatusBar.fillAmount <= 0 || DrinkStatusBar.fillAmount <= 0) && !QuestManager.ins.FailurePanel.activeSelf)
            {
                QuestManager.ins.pos = gameObject.transform.position;
                QuestManager.ins.QuestFail();
            }
            else
            {
                // Food falls 0.12 and drink 0.07 per second. With EatStatus 10, a full food bar
                // empties in about 83 seconds.
                CurrentEatStatus -= 0.12f * Time.deltaTime;
                CurrentDrinkStatus -= 0.07f * Time.deltaTime;
            }
            // The bar moves 2.5 × deltaTime of the gap per frame; at 0.02 that is 5%.
            StaminaBar.fillAmount = Mathf.Lerp(StaminaBar.fillAmount, currentStamina / Stamina, 2.5f * Time.deltaTime);
            EatStatusBar.fillAmount = Mathf.Lerp(EatStatusBar.fillAmount, CurrentEatStatus / EatStatus, 2.5f * Time.deltaTime);
            DrinkStatusBar.fillAmount = Mathf.Lerp(DrinkStatusBar.fillAmount, CurrentDrinkStatus / DrinkStatus, 2.5f * Time.deltaTime);
        }
        // While the shop canvas is open, the score label follows every score change, including
        // purchases and ad rewards.
        if (NestStatus.ins.InAppCanvas.activeSelf)
        {
            NestStatus.ins.CurrentScore.text = QuestManager.ins.currentScore.ToString();
        }
	}

	/// <summary>
	/// Loads the stats for the current PlayerLevel into PlayerPrefs, then refills everything to the
	/// new maximums.
	/// </summary>
	public void UpgradeStatus()
	{
		PlayerPrefs.SetInt ("HP", QuestManager.ins.Levels[QuestManager.ins.PlayerLevel].PlayerHP);
		PlayerPrefs.SetInt ("MP", QuestManager.ins.Levels[QuestManager.ins.PlayerLevel].PlayerMP);
		PlayerPrefs.SetInt("EatStat" , QuestManager.ins.Levels[QuestManager.ins.PlayerLevel].PlayerEatValue);
		PlayerPrefs.SetInt("DrinkStat" , QuestManager.ins.Levels[QuestManager.ins.PlayerLevel].PlayerDrinkValue);
		setStatus ();
	}

	public GameObject PlayerStatusPnl;
	public Text PriceForHP;
	public Image HealthBarOnStatus;

	public Text PriceForMP;
	public Image StaminaBarOnStatus;

	public Text PriceForEat;
	public Image EatBarOnStatus;

	public Text PriceForDrink;
	public Image DrinkBarOnStatus;

	public GameObject UpdateStatParticles;

	public GameObject WatchVideoPnl;

	/// <summary>
	/// Val selects the stat: "HP", "MP", "Eat" or "Drink". If the score covers the price and the
	/// bar is not full, the method charges the price, moves the price up one step and raises both
	/// the saved maximum and the current value. It adds 2 for HP and MP and 1 for food and drink.
	/// Otherwise it shows the watch-video panel.
	/// </summary>
	public void addStatus(string Val)
	{
		WatchVideoPnl.SetActive (false);
		if (Val == "HP")
		{
			if (QuestManager.ins.currentScore >= PlayerPrefs.GetInt ("HP_Price") && HealthBarOnStatus.fillAmount < 1) {
				QuestManager.ins.currentScore -= PlayerPrefs.GetInt ("HP_Price");
				PlayerPrefs.SetInt ("HP_Price", changePrice (PriceForHP, PlayerPrefs.GetInt ("HP_Price"), HealthBarOnStatus, true));
				PlayerPrefs.SetInt ("HP", PlayerPrefs.GetInt ("HP") + 2);
				GetComponent<PlayerHealth> ().currentHealth += 2;
				StartCoroutine (PopUpController(UpdateStatParticles, 1f));
			} else {
				WatchVideoPnl.SetActive (true);
			}
		}
		else if (Val == "MP")
		{
			if (QuestManager.ins.currentScore >= PlayerPrefs.GetInt ("MP_Price") && StaminaBarOnStatus.fillAmount < 1) {
				QuestManager.ins.currentScore -= PlayerPrefs.GetInt ("MP_Price");
				PlayerPrefs.SetInt ("MP_Price", changePrice (PriceForMP, PlayerPrefs.GetInt ("MP_Price"), StaminaBarOnStatus, true));
				PlayerPrefs.SetInt ("MP", PlayerPrefs.GetInt ("MP") + 2);
				StartCoroutine (PopUpController(UpdateStatParticles, 1f));
				currentStamina+=2;
			} else {
				WatchVideoPnl.SetActive (true);
			}
		}
		else if (Val == "Eat")
		{
			if (QuestManager.ins.currentScore >= PlayerPrefs.GetInt ("E_Price") && EatBarOnStatus.fillAmount < 1) {
				QuestManager.ins.currentScore -= PlayerPrefs.GetInt ("E_Price");
				PlayerPrefs.SetInt ("E_Price", changePrice (PriceForEat, PlayerPrefs.GetInt ("E_Price"), EatBarOnStatus, true));
				PlayerPrefs.SetInt ("EatStat", PlayerPrefs.GetInt ("EatStat") + 1);
				StartCoroutine (PopUpController(UpdateStatParticles, 1f));
				EatStatus+=1;
			} else {
				WatchVideoPnl.SetActive (true);
			}
		}
		else if (Val == "Drink")
		{
			if (QuestManager.ins.currentScore >= PlayerPrefs.GetInt ("D_Price") && DrinkBarOnStatus.fillAmount < 1) {
				QuestManager.ins.currentScore -= PlayerPrefs.GetInt ("D_Price");
				PlayerPrefs.SetInt ("D_Price", changePrice (PriceForDrink, PlayerPrefs.GetInt ("D_Price"), DrinkBarOnStatus, true));
				PlayerPrefs.SetInt ("DrinkStat", PlayerPrefs.GetInt ("DrinkStat") + 1);
				StartCoroutine (PopUpController(UpdateStatParticles, 1f));
				DrinkStatus+=1;
			} else {
				WatchVideoPnl.SetActive (true);
			}
		}
		// Saves the score after every call. setStatus(true) then reloads the maximums from
		// PlayerPrefs but keeps the current values, so the bars show the new ratio.
		PlayerPrefs.SetInt ("Score", QuestManager.ins.currentScore);
		setStatus (true);
	}

	/// <summary>
	/// Prices climb the ladder 100, 200, 400, 800, 1600, 2500, and each step maps to a bar fill of
	/// 0, 0.2, 0.4, 0.6, 0.8 or 1. When buy is false, only the bar is redrawn for the stored price.
	/// When buy is true, the price moves up one step: 400 becomes 800 and the bar goes to 0.6. A
	/// price of 2500 or any value off the ladder is returned unchanged.
	/// </summary>
	int changePrice(Text priceBox, int price, Image bar, bool buy = false)
	{
		int newPrice = price;
		if (!buy) {
			switch (price) {
			case 100:
				{bar.fillAmount = 0f; break;}
			case 200:
				{bar.fillAmount = 0.2f; break;}
			case 400:
				{bar.fillAmount = 0.4f; break;}
			case 800:
				{bar.fillAmount = 0.6f; break;}
			case 1600:
				{bar.fillAmount = 0.8f; break;}
			case 2500:
				{bar.fillAmount = 1f; break;}
			}
		}
		else if (buy) {
			switch (price) {
			case 100:
				{newPrice = 200; bar.fillAmount = 0.2f; break;}
			case 200:
				{newPrice = 400; bar.fillAmount = 0.4f; break;}
			case 400:
				{newPrice = 800; bar.fillAmount = 0.6f; break;}
			case 800:
				{newPrice = 1600; bar.fillAmount = 0.8f; break;}
			case 1600:
				{newPrice = 2500; bar.fillAmount = 1f; break;}
			}
		}
		priceBox.text = newPrice.ToString ();
		return newPrice;
	}
	/// <summary>
	/// With keepCurrent false, the current health, stamina, food and drink are refilled to their
	/// maximums and the shop prices are redrawn. With true, only the maximums change.
	/// </summary>
	void setStatus(bool keepCurrent = false)
	{
		GetComponent<PlayerHealth>().startingHealth = PlayerPrefs.GetInt("HP");
		Stamina = PlayerPrefs.GetInt("MP");
		EatStatus = PlayerPrefs.GetInt("EatStat");
		DrinkStatus =   PlayerPrefs.GetInt("DrinkStat");
		if (!keepCurrent) {
			GetComponent<PlayerHealth> ().currentHealth = GetComponent<PlayerHealth> ().startingHealth;
			currentStamina = Stamina;
			CurrentDrinkStatus = DrinkStatus;
			CurrentEatStatus = EatStatus;
			SetPrices ();
		}
		StaminaBar.fillAmount = currentStamina / Stamina;
		DrinkStatusBar.fillAmount = CurrentDrinkStatus / DrinkStatus;
		EatStatusBar.fillAmount = CurrentEatStatus / EatStatus;
		ExperienceBar.fillAmount = QuestManager.ins.currentExp / QuestManager.ins.Levels[QuestManager.ins.PlayerLevel].ExperienceToGain;
		currentExpText.text = QuestManager.ins.currentExp.ToString()+ " / "+QuestManager.ins.Levels[QuestManager.ins.PlayerLevel].ExperienceToGain.ToString();

	}

	/// <summary>
	/// Writes back the same prices it reads, so this only refreshes the labels and bars in the
	/// shop.
	/// </summary>
	void SetPrices()
	{
		PlayerPrefs.SetInt ("HP_Price", changePrice (PriceForHP, PlayerPrefs.GetInt ("HP_Price"), HealthBarOnStatus, false));
		PlayerPrefs.SetInt ("MP_Price", changePrice (PriceForMP, PlayerPrefs.GetInt ("MP_Price"), StaminaBarOnStatus, false));
		PlayerPrefs.SetInt ("E_Price", changePrice (PriceForEat, PlayerPrefs.GetInt ("E_Price"), EatBarOnStatus, false));
		PlayerPrefs.SetInt ("D_Price", changePrice (PriceForDrink, PlayerPrefs.GetInt ("D_Price"), DrinkBarOnStatus, false));

	}

	/// <summary>
	/// Hides the map, main camera and main canvas and shows the shop canvas. closePlayerStatusPnl
	/// reverses each of these steps.
	/// </summary>
	public void openPlayerStatusPnl()
	{
		QuestManager.ins.mapPnl.SetActive (false);
		NestStatus.ins.MainCam.SetActive (false);
		NestStatus.ins.MainCanvas.SetActive (false);
		NestStatus.ins.InAppCanvas.SetActive (true);
		PlayerStatusPnl.SetActive(true);
		SetPrices ();

	}

	public void closePlayerStatusPnl()
	{
		QuestManager.ins.mapPnl.SetActive (true);
		NestStatus.ins.MainCam.SetActive (true);
		NestStatus.ins.MainCanvas.SetActive (true);
		NestStatus.ins.InAppCanvas.SetActive (false);
		PlayerStatusPnl.SetActive(false);
		WatchVideoPnl.SetActive (false);
	}

	public void WatchVideo()
	{
		ConsoliAds.Instance.LoadRewarded(4);
		ConsoliAds.Instance.ShowRewardedVideo(4);
	}

	/// <summary>
	/// Adds to the score saved in PlayerPrefs, not the one in memory, and then copies that value
	/// back into currentScore.
	/// </summary>
	public void onRewardedVideoCompleted()
	{
		PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score") + 100);
		QuestManager.ins.currentScore = PlayerPrefs.GetInt ("Score");
		WatchVideoPnl.SetActive (false);
		print (QuestManager.ins.currentScore);
	}

	/// <summary>
	/// Shows popUp for sec seconds of scaled time, then hides it.
	/// </summary>
	IEnumerator PopUpController(GameObject popUp, float sec)
	{
		popUp.SetActive (true);
		yield return new WaitForSeconds (sec);
		popUp.SetActive (false);
	}
}
/// <summary>
/// Serializable, so Unity can show and save these per-level values in the inspector.
/// </summary>
[Serializable]
public class LevelProperties
{
	public GameObject[] Enemies;

	public int MaxEnemies = 10;

	public int ExperienceToGain;

	public int PlayerHP;

	public int PlayerMP;

	public int PlayerEatValue;

	public int PlayerDrinkValue;




}
