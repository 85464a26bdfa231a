/*
 * Runs the nest upgrade ladder and the mate's happiness, keeping level, progress, health and
 * happiness in PlayerPrefs and spending the score held by QuestManager.ins. Start loads the saved
 * state, decides whether the mate is shown, and calls SetNest to show the current nest. Update
 * slowly drains nest health and mate happiness and raises alert animations when they run low.
 * addProgress leads to UpgradeNest, which calls SetNest again. Repairs, purchases and feeding
 * charge the score and open the watch-video panel when it is too low. The open and close methods
 * swap between the main canvas and camera and the in-app canvas.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class NestStatus : MonoBehaviour {

    [System.Serializable]
	public class Nests{
		public GameObject Nest;
		public int Health;
		public int PointsNeededForNext;
		public int RepairPrice;
		public int RepairValue;
		public int BuyingPrice;
		public Sprite NestImage;
	}
    public GameObject UpgradeParticles;
	/// <summary>
	/// The last index has no next level, so SetNest hides the progress bar and buy button there.
	/// </summary>
	public Nests[] nests = new Nests[5];
	public GameObject NestStatusPnl;
	public GameObject WatchVideoPnl;
    public GameObject NestCam;
	public Button BuyBtn;
	public Text BuyAmount;
	private int nestLevel;
	public float nestCurrentProgress;
	public float nestCurrentHealth;
    public Image NestImage;
    public Image NestProgressBar;
    public Image NestHealthBar;
    public Image NestHealthBarOnBtn;
	public Text NestRepairPrice;
	bool nestAlert;
	bool mateAlert;
	/// <summary>
	/// Set in Start, so it stays null until this component's Start has run.
	/// </summary>
	public static NestStatus ins;
    [Separator]
    public GameObject QuestGiverMate;
    public GameObject MateStatusPnl;
    public Image MateHappinessMeter;
	public float currentMateHappiness;
	public int MaxMateHappiness;
	public Text RemainingFoodItems;
	public Button MateStatusBtn;
	public Button MateStatusBtnOnPnl;
    [Separator]
    public GameObject MainCam;
    public GameObject MainCanvas;
    public GameObject InAppCanvas;
    public GameObject UpdateParticles;
    public GameObject LevelUpPopup;
    public Text CurrentScore;
	// Use this for initialization
	void Start () {
		ins = this;
		nestLevel = PlayerPrefs.GetInt ("NestLvl");
		ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoCompleted;

        // A value of 1 marks a newly found mate. It is moved to 2 and both happiness values are
        // seeded at 50, so later loads skip this seeding.
        if (PlayerPrefs.GetInt("MateFound") == 1)
        {
            PlayerPrefs.SetInt("MateFound", 2);
            PlayerPrefs.SetInt("MaxMateH", 50);
            PlayerPrefs.SetInt("MateH", 50);
        }
        
        if (PlayerPrefs.GetInt("MateFound") >=1)
        {
            QuestGiverMate.SetActive(false);
            QuestManager.ins.Mate.SetActive(true);
            MateStatusBtnOnPnl.interactable = true;
            MateStatusBtn.gameObject.SetActive(true);
        }else
        {
            MateStatusBtn.gameObject.SetActive(false);
            MateStatusBtnOnPnl.interactable = false;
        }
        // SetNest, called next, replaces currentMateHappiness with the saved MateH value, so this
        // full value lasts only until that call.
        MaxMateHappiness = PlayerPrefs.GetInt ("MaxMateH");
		currentMateHappiness = MaxMateHappiness;

        SetNest(nestLevel);
    }
    // Update is called once per frame
    void Update()
    {
        // Drains 0.007 per second. Going from a Health of 100 down to the 2.5 floor takes about
        // 13,900 seconds. The else covers only the alert below. The blocks after it run every
        // frame.
        if (NestHealthBarOnBtn && nestCurrentHealth > 2.5f)
        {
            nestCurrentHealth -= 0.007f * Time.deltaTime;
            NestHealthBarOnBtn.fillAmount = nestCurrentHealth / nests[nestLevel].Health;
        }else
            if (!nestAlert)
            {
                nestAlert = true;
                NestHealthBarOnBtn.transform.parent.GetComponent<Animator>().enabled = true;
            }
            if (PlayerPrefs.GetInt("MateFound") > 0 && !mateAlert)
            {
                // Drains 0.006 per second. From a maximum of 50 to a quarter (12.5) takes 6,250
                // seconds. The same ratio drives the mate animator's Health float.
                currentMateHappiness -= 0.006f * Time.deltaTime;
                MateHappinessMeter.fillAmount = currentMateHappiness / MaxMateHappiness;
                QuestManager.ins.Mate.GetComponent<Animator>().SetFloat("Health", MateHappinessMeter.fillAmount);
                // At a quarter full, draining stops and the button starts animating. Only
                // OpenMateStatus clears mateAlert.
                if (MateHappinessMeter.fillAmount <= 0.25f)
                {
                    mateAlert = true;
                    this.MateStatusBtn.GetComponent<Animator>().enabled = true;
                }
            }
            // Turns the repair button back on once the bar is below full.
            if (NestHealthBar.fillAmount < 1 && !this.NestRepairPrice.transform.parent.GetComponent<Button>().interactable)
            {
                this.NestRepairPrice.transform.parent.GetComponent<Button>().interactable = true;
            }
            if (InAppCanvas.activeSelf)
            {
                CurrentScore.text = QuestManager.ins.currentScore.ToString();
            }
    }
	public void UpgradeNest(bool buy=false){
		// Because && binds before ||, this means (buy and affordable) or not buy. An upgrade from
		// addProgress is always free. With a BuyingPrice of 300 and a score of 250, a purchase
		// opens the video panel.
		if(buy==true && QuestManager.ins.currentScore>=nests[nestLevel].BuyingPrice || buy==false){
			if(buy==true){
				QuestManager.ins.currentScore-=nests[nestLevel].BuyingPrice;
			}
			// The old nest is hidden and charged before the level goes up, so the price paid
			// belongs to the level being left.
			this.nests[nestLevel].Nest.SetActive (false);
			nestLevel += 1;
			// Saved before SetNest reads it back, so the new level starts with no progress.
			PlayerPrefs.SetFloat("NestProgress",0);
            if (InAppCanvas.activeSelf)
            {
                MainCanvas.SetActive(true);
                InAppCanvas.SetActive(false);
            }
			SetNest (nestLevel);
			// Each upgrade raises the maximum by 5 and refills happiness. After SetNest loads
			// MateH, this overwrites it: 50 becomes 55.
			MaxMateHappiness+=5;
			PlayerPrefs.SetInt("MaxMateH",MaxMateHappiness);
			currentMateHappiness= MaxMateHappiness;
			MateHappinessMeter.fillAmount=1;
            StartCoroutine(QuestManager.ins.UpdateExperience(50, 100));
            StartCoroutine(PopUpController(LevelUpPopup, 2));
            InAppCanvas.SetActive(false);
            MainCanvas.SetActive(true);
            MainCam.SetActive(true);
            // The nest camera sequence only runs while GamePlay's main camera is active.
            if (GamePlay.Ins.mainCam.activeSelf)
                StartCoroutine(NestCamera());
        }else
        if (buy == true)
        {
            WatchVideoPnl.SetActive(true);
        }
	}
	/// <summary>
	/// The saved NestHP is reset to the level's full Health and then read back, so every call,
	/// including the one from Start, restores full health. x and nestLevel are both used. Callers
	/// pass nestLevel, so they match.
	/// </summary>
	public void SetNest(int x){
		nestCurrentProgress = PlayerPrefs.GetFloat ("NestProgress");
		PlayerPrefs.SetInt ("NestLvl", x);
		PlayerPrefs.SetInt ("NestHP", this.nests [x].Health);
		currentMateHappiness = PlayerPrefs.GetInt ("MateH");
		this.nests[x].Nest.SetActive (true);
		nestCurrentHealth = PlayerPrefs.GetInt ("NestHP");
		this.NestImage.sprite = this.nests [nestLevel].NestImage;
		if (nestLevel >= nests.Length - 1) {
			this.NestProgressBar.gameObject.SetActive (false);
			this.BuyBtn.gameObject.SetActive (false);
		} else {
			// For example, 40 progress toward 100 fills the bar to 0.4.
			this.NestProgressBar.fillAmount = nestCurrentProgress / this.nests [x].PointsNeededForNext;
			this.NestRepairPrice.text = this.nests [nestLevel].RepairPrice.ToString ();
			this.BuyBtn.gameObject.SetActive (true);
			this.BuyAmount.text = this.nests [nestLevel].BuyingPrice.ToString ();
		}
	}
	public void repairNest(){
		// Too little score opens the video panel even when health is full. Enough score with a
		// full bar does nothing.
		if(QuestManager.ins.currentScore >= nests[nestLevel].RepairPrice){
			if(NestHealthBar.fillAmount < 1){
				QuestManager.ins.currentScore-=nests[nestLevel].RepairPrice;
				// With a Health of 100, a current value of 30 and a RepairValue of 50, one repair
				// gives 80 and a fill of 0.8. A second repair gives 130, which is capped to 100,
				// and the button is disabled.
				nestCurrentHealth+= nests[nestLevel].RepairValue;
				if(nestCurrentHealth>nests[nestLevel].Health){
					nestCurrentHealth = nests[nestLevel].Health;
				}
				nestAlert = false;
				NestHealthBarOnBtn.transform.parent.GetComponent<Animator>().enabled = false;
				NestHealthBar.fillAmount = nestCurrentHealth/nests[nestLevel].Health;
				if(NestHealthBar.fillAmount>=1){
					this.NestRepairPrice.transform.parent.GetComponent<Button>().interactable=false;
				}
                StartCoroutine(PopUpController(UpdateParticles, 1));
                print("Repair");
            }
		}else{
			WatchVideoPnl.SetActive(true);
		}

	}
	public void OpenNestStatus(){
        QuestManager.ins.mapPnl.SetActive (false);
        MainCam.SetActive(false);
        MainCanvas.SetActive(false);
        InAppCanvas.SetActive(true);

        this.MateStatusPnl.SetActive (false);
		this.NestStatusPnl.SetActive (true);
		// The panel bar copies the button bar, which Update keeps in step with the drained health.
		this.NestHealthBar.fillAmount = this.NestHealthBarOnBtn.fillAmount;
		this.NestProgressBar.fillAmount = nestCurrentProgress/nests [nestLevel].PointsNeededForNext;
		if(NestHealthBar.fillAmount>=1){
			this.NestRepairPrice.transform.parent.GetComponent<Button>().interactable=false;
		}
	}
	public void CloseNestStatus(){
        QuestManager.ins.mapPnl.SetActive(true);
        MainCam.SetActive(true);
        MainCanvas.SetActive(true);
        InAppCanvas.SetActive(false);

        this.NestStatusPnl.SetActive (false);
		// Re-enabled unconditionally. OpenNestStatus disables it again if health is full.
		this.NestRepairPrice.transform.parent.GetComponent<Button>().interactable=true;
	}
	public  void addProgress(int x){
		nestCurrentProgress += x;
		// Progress is saved before the threshold check. An upgrade then resets it to 0 and drops
		// any overflow: needing 100 with 90 + 30 gives 0, not 20. The last nest has no next one.
		PlayerPrefs.SetFloat ("NestProgress",nestCurrentProgress);
        // The particles show for 1.5 seconds on every call, including calls that end in an
        // upgrade.
        StartCoroutine(PopUpController(UpdateParticles, 1.5f));
		if(nestLevel < nests.Length - 1 && nestCurrentProgress >= nests[nestLevel].PointsNeededForNext){
			UpgradeNest (false);
		}
	}
	public void watchVideo(){
		// The reward arrives through onRewardedVideoCompleted, which Start subscribes.
		ConsoliAds.Instance.LoadRewarded (4);
		ConsoliAds.Instance.ShowRewardedVideo (4);

	}
	public void onRewardedVideoCompleted(){
		QuestManager.ins.currentScore += 100;
		WatchVideoPnl.SetActive (false);
	}
	/// <summary>
	/// Adds and caps at the maximum: at a maximum of 55, 50 plus 10 gives 55. The meter is redrawn
	/// by Update or OpenMateStatus.
	/// </summary>
	public void MakeMateHappy(int amount){
		currentMateHappiness += amount;
		if(currentMateHappiness > MaxMateHappiness){
			currentMateHappiness = MaxMateHappiness;
		}

	}
	public void MakeMateHappy(bool coin){
		// A coin feed costs 100 score for 10 happiness. A food feed uses one food item for 25.
		if(coin==true){
			if(QuestManager.ins.currentScore >=100){
				QuestManager.ins.currentScore -= 100;
				MakeMateHappy(10);
			}else{
				WatchVideoPnl.SetActive (true);
			}
		}else{
			if(GamePlay.Ins.FoodCount >=1){
				GamePlay.Ins.FoodCount--;
				MakeMateHappy(25);
				if(GamePlay.Ins.FoodCount<1){
					this.RemainingFoodItems.transform.parent.GetComponent<Button>().interactable=false;
				}
			}
			// Saved and shown even when there was no food to use.
			PlayerPrefs.SetInt("FoodCount",GamePlay.Ins.FoodCount);
			RemainingFoodItems.text = GamePlay.Ins.FoodCount.ToString();
		}

	}
	public void OpenMateStatus(){
        QuestManager.ins.mapPnl.SetActive(false);
        MainCam.SetActive(false);
        MainCanvas.SetActive(false);
        InAppCanvas.SetActive(true);

        this.NestStatusPnl.SetActive (false);
		this.MateStatusPnl.SetActive (true);
		// Feeding with food is only possible with at least one item.
		if(GamePlay.Ins.FoodCount>=1){
			this.RemainingFoodItems.transform.parent.GetComponent<Button>().interactable=true;
		}else{
			this.RemainingFoodItems.transform.parent.GetComponent<Button>().interactable=false;	
		}

		this.RemainingFoodItems.text = GamePlay.Ins.FoodCount.ToString();
		this.MateStatusBtn.gameObject.SetActive (false);
		// Update stops refreshing the meter while mateAlert is set, so it is refreshed here. Clearing
		// mateAlert resumes the drain in Update, but only once happiness is back above a quarter.
		MateHappinessMeter.fillAmount = currentMateHappiness / MaxMateHappiness;
		if(MateHappinessMeter.fillAmount > 0.25f && mateAlert){
			mateAlert=false;
			this.MateStatusBtn.GetComponent<Animator>().enabled=false;
		}
	}
	public void CloseMateStatus(){
        QuestManager.ins.mapPnl.SetActive(true);
        MainCam.SetActive(true);
        MainCanvas.SetActive(true);
        InAppCanvas.SetActive(false);

        this.MateStatusPnl.SetActive (false);
	}
    IEnumerator PopUpController(GameObject popUp, float sec)
    {
        popUp.SetActive(true);
        yield return new WaitForSeconds(sec);
        popUp.SetActive(false);
    }

    IEnumerator NestCamera()
    {
        GamePlay.Ins.mainCam.SetActive(false);
        QuestManager.ins.mapPnl.SetActive(false);
        QuestManager.ins.GameBtns.SetActive(false);
        NestCam.SetActive(true);
        if (UpgradeParticles)
            UpgradeParticles.SetActive(true);
        yield return new WaitForSeconds(10);
        GamePlay.Ins.mainCam.SetActive(true);
        NestCam.SetActive(false);
        if (UpgradeParticles)
            UpgradeParticles.SetActive(false);
        QuestManager.ins.mapPnl.SetActive(true);
        QuestManager.ins.GameBtns.SetActive(true);
    }
}
