/*
 * Runs the in-game quest loop for the player character. Awake reads saved cosmetics, level and
 * experience from PlayerPrefs and starts loadQuest, which dresses the player and then either shows
 * the tutorial or restores the saved position and score. Gains arrive through UpdateExperience,
 * which counts experience and score up point by point and raises the level when the current cap is
 * reached, switching cameras for the level-up display. Pause, Resume and QuestFail freeze or
 * restore Time.timeScale after short delays so panel animations can play first. saveData writes
 * progress and position back to PlayerPrefs before each scene change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestManager : MonoBehaviour
{
    public GameObject Player;
    public SkinnedMeshRenderer rend;
    public Texture[] PlayerTextures; public Texture[] WingsTextures; public GameObject[] Hats; public GameObject[] Shades;
    public GameObject Home;
    public GameObject GainPrefab;
    public GameObject Mate;
    public GameObject mapPnl, QuestEndPanel;
    public GameObject QuestPanel; public GameObject TutorialPnl, pausePanel, FailurePanel;
    /// <summary>
    /// One entry per level, indexed by PlayerLevel; its Length is the level count UpdateExperience
    /// checks to end the quest.
    /// </summary>
    public LevelProperties[] Levels = new LevelProperties[5];
    public GameObject GameBtns, WinParticles, LevelUpPrefab;
    public GameObject ExpPopUp, CoinsPopUp;
    public Animator panelAnim;
    public Text LevelNo, scoreOnFail, GameEndScore;
    public Text CurrentScoreText;
    public Button pauseBtn, resumeBtn, nextLevelBtn;
    public AudioSource sound;
    /// <summary>
    /// PlayerLevel is a zero-based index; LevelNo shows PlayerLevel + 1, so index 0 appears as 1.
    /// </summary>
    public int PlayerLevel, currentScore;
    public float currentExp;
    public int textureValue, HatValue, ShadesValue;
    bool Active;
    /// <summary>
    /// Set in Awake to the latest instance so other scripts can reach it statically.
    /// </summary>
    public static QuestManager ins;
    public Vector3 pos;
    void Awake()
    {
        ins = this;

        sound = GetComponent<AudioSource>();
        //load data 
        textureValue = PlayerPrefs.GetInt("setTexture");
        HatValue = PlayerPrefs.GetInt("setHat");
        ShadesValue = PlayerPrefs.GetInt("setShades");
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "Gameplay");
        PlayerLevel = PlayerPrefs.GetInt("currentLevel");
        currentExp = PlayerPrefs.GetInt("LevelExp");
        //set initial values
        QuestEndPanel.SetActive(false);
        StartCoroutine(loadQuest());

    }
    void Update()
    {
        if (CurrentScoreText)
        {
            CurrentScoreText.text = currentScore.ToString();
        }
    }
    public void RetryQuest()
    {
        saveData();
        // Time.timeScale is global and survives a scene load, so it is reset here in case the
        // retry comes from a paused or failed state.
        Time.timeScale = 1f;
        ConsoliAds.Instance.ShowInterstitial(3);
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Restart, "Restart", "Levels", "Level" + PlayerLevel);
        UnityEngine.SceneManagement.SceneManager.LoadScene("GamePlay");

    }
    IEnumerator loadQuest()
    {
        QuestPanel.SetActive(false);
        Player.SetActive(true);
        // One textureValue picks both the wings texture on material slot 0 and the body texture on
        // slot 1, so both arrays need an entry at that index.
        rend.materials[0].mainTexture = WingsTextures[textureValue];
        rend.materials[1].mainTexture = PlayerTextures[textureValue];
        Hats[HatValue].SetActive(true);
        Shades[ShadesValue].SetActive(true);

        // Level indices 0, 3, 6 and so on show an interstitial ad at load.
        if (PlayerLevel % 3 == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(1);
        }
        // Until the tutorial is marked done, the tutorial panel shows and SetData is skipped, so
        // the player keeps its placement from the scene.
        if (PlayerPrefs.GetInt("Tutorial") != 1)
        {
            TutorialPnl.SetActive(true);
        }
        else
        {
            SetData();
        }
        Time.timeScale = 1f;
        yield return new WaitForSeconds(0.1f);
        
    }
    public void saveData()
    {
        // The fallback position used when the player object is gone matches the defaults SetData
        // reads when no position was ever saved.
        if (Player)
        { pos = Player.transform.position; }
        else { pos = new Vector3(237.57f, 2.774f, 359.43f); }
        PlayerPrefs.SetInt("currentLevel", PlayerLevel);
        PlayerPrefs.SetInt("LevelExp", Mathf.FloorToInt(currentExp));
        PlayerPrefs.SetInt("Score", currentScore);
        PlayerPrefs.SetInt("FoodCount", GamePlay.Ins.FoodCount);
        PlayerPrefs.SetFloat("PlayerPositionX", pos.x);
        PlayerPrefs.SetFloat("PlayerPositionY", pos.y);
        PlayerPrefs.SetFloat("PlayerPositionZ", pos.z);
    }
    public void SetData()
    {
        // Each axis is read separately, and a default applies only to an axis that was never
        // saved.
        Vector3 position = new Vector3(PlayerPrefs.GetFloat("PlayerPositionX", 237.57f), PlayerPrefs.GetFloat("PlayerPositionY", 2.774f), PlayerPrefs.GetFloat("PlayerPositionZ", 359.43f));
        Player.transform.position = position;
        PlayerLevel = PlayerPrefs.GetInt("currentLevel");
        currentExp = PlayerPrefs.GetInt("LevelExp");
        currentScore = PlayerPrefs.GetInt("Score");
        LevelNo.text = (PlayerLevel + 1).ToString();
    }
    public void GotoHome()
    {
        Time.timeScale = 1f;
        saveData();
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
    }
    public void Pause()
    {
        // The resume button stays disabled until waitForAnimation has waited one second, so the
        // pause panel can animate in before time is frozen.
        pausePanel.SetActive(true);
        GameBtns.SetActive(false);
        pauseBtn.interactable = false;
        resumeBtn.interactable = false;
        StartCoroutine(waitForAnimation(1f));
        
    }
    public void Resume()
    {

        // Time must run again before pauseToResume starts, because WaitForSeconds uses scaled time
        // and would never finish at a time scale of zero.
        Time.timeScale = 1f;
        panelAnim.Play("popupAnim1");
        GameBtns.SetActive(true);
        StartCoroutine(pauseToResume());
    }
    IEnumerator waitForAnimation(float x)
    {
        yield return new WaitForSeconds(x);
        // Time is frozen only while the pause panel is still shown.
        if (pausePanel.activeSelf)
        {
            resumeBtn.interactable = true;
            Time.timeScale = 0f;
        }
    }
    IEnumerator stay()
    {
        yield return new WaitForSeconds(1f);
        // The failure panel gets one second at normal speed before everything stops; RetryQuest
        // and GotoHome set the time scale back to 1.
        Time.timeScale = 0f;
    }
    IEnumerator pauseToResume()
    {
        // Waits for the closing animation before hiding the panel and enabling pause again.
        yield return new WaitForSeconds(1.5f);
        pauseBtn.interactable = true;
        pausePanel.SetActive(false);
    }
    public void QuestFail()
    {
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, "Levels", "Level" + PlayerLevel, currentScore);
        FailurePanel.SetActive(true);
        pauseBtn.interactable = false; GameBtns.SetActive(false); mapPnl.SetActive(false);
        StartCoroutine(stay());

    }
    /// <summary>
    /// AnimateScore is started but not awaited, so the score counts up while the experience pop-up
    /// shows for a second. Example: exp 40 with currentExp 100 and a cap of 120 adds 20 points,
    /// stops at 120 and takes the level-up path.
    /// </summary>
    public IEnumerator UpdateExperience(int exp, int score)
    {
        if (score > 0)
            StartCoroutine(AnimateScore(score));
        if (exp > 0) { ExpPopUp.SetActive(true); ExpPopUp.GetComponent<Text>().text = exp.ToString(); yield return new WaitForSeconds(1f); ExpPopUp.SetActive(false); }
        // Adds this gain one point per step, so gains that overlap all count, and stops at the
        // current level's cap, so the check below sees the cap reached.
        for (int gained = 0; gained < exp; gained++)
        {
            currentExp++;
            PlayerStatus.ins.currentExpText.text = currentExp.ToString() + "/" + Levels[PlayerLevel].ExperienceToGain.ToString();
            // currentExp is a float, so the division is fractional; 30 of a 120 cap fills a
            // quarter of the bar.
            PlayerStatus.ins.ExperienceBar.fillAmount = currentExp / Levels[PlayerLevel].ExperienceToGain;
            if (currentExp >= Levels[PlayerLevel].ExperienceToGain)
            { break; }
            yield return new WaitForSeconds(0.00001f);

        }

        // Progress is saved even when no level is gained.
        PlayerPrefs.SetInt("LevelExp", Mathf.FloorToInt(currentExp));
        if (currentExp >= Levels[PlayerLevel].ExperienceToGain)
        {

            // PlayerLevel is raised before the bounds check, so it already indexes the next level.
            // With 5 levels, filling the cap of index 4 gives 5 and ends the quest, which then stays
            // on the last level.
            PlayerLevel++;
            PlayerPrefs.SetInt("Score", currentScore);
            // Whichever of the main or nest camera is active is swapped for the eat camera during
            // the level-up display; only the main camera is turned back on afterwards.
            if (GamePlay.Ins.mainCam.activeSelf)
            {
                GamePlay.Ins.mainCam.SetActive(false);
                GamePlay.Ins.EatCam.SetActive(true);

            }
            else if (NestStatus.ins.NestCam.activeSelf)
            {
                NestStatus.ins.NestCam.SetActive(false);
                GamePlay.Ins.EatCam.SetActive(true);
            }
            mapPnl.SetActive(false);
            GameBtns.SetActive(false);

            if (PlayerLevel < Levels.Length)
            {
                PlayerPrefs.SetInt("currentLevel", PlayerLevel);
                PlayerStatus.ins.UpgradeStatus();
                LevelUpPrefab.SetActive(true);
                GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "Levels", "Level" + PlayerLevel, currentScore);
                ConsoliAds.Instance.ShowInterstitial(2);
                // The particle effect is destroyed 2.5 seconds after spawning, inside the 3-second
                // level-up wait.
                Destroy(Instantiate(NestStatus.ins.UpdateParticles, Player.transform.position, Quaternion.identity), 2.5f);
                yield return new WaitForSeconds(3f);
                LevelUpPrefab.SetActive(false);
                SpawnSystem.ins.UpdateValues();

                // Experience restarts at zero for the new level, and the bar and text now use the
                // new level's cap.
                PlayerPrefs.SetInt("LevelExp", 0);
                currentExp = PlayerPrefs.GetInt("LevelExp");
                PlayerStatus.ins.currentExpText.text = currentExp.ToString() + " / " + Levels[PlayerLevel].ExperienceToGain.ToString();
                PlayerStatus.ins.ExperienceBar.fillAmount = currentExp / Levels[PlayerLevel].ExperienceToGain;
                GamePlay.Ins.mainCam.SetActive(true);
                GamePlay.Ins.EatCam.SetActive(false);
                GameBtns.SetActive(true);
                mapPnl.SetActive(true);

            }
            else
            {
                // Clamps back to the last valid index so Levels[PlayerLevel] and LevelNo stay in
                // range after the final level.
                PlayerLevel = Levels.Length - 1;
                GameBtns.SetActive(false);
                LevelUpPrefab.SetActive(true);
                yield return new WaitForSeconds(2.5f);
                QuestEndPanel.SetActive(true);
                // Shows the Score value in PlayerPrefs, not currentScore.
                GameEndScore.text = PlayerPrefs.GetInt("Score").ToString();

            }


        }
        // Runs after every gain, so the shown level tracks PlayerLevel with or without a level-up.
        LevelNo.text = (PlayerLevel + 1).ToString();
    }
    IEnumerator AnimateScore(int score)
    {

        // The coin pop-up shows the whole gain for one second before the counting starts.
        CoinsPopUp.SetActive(true); CoinsPopUp.GetComponent<Text>().text = score.ToString(); yield return new WaitForSeconds(1f); CoinsPopUp.SetActive(false);
        // Each point takes about one frame, so a gain of 50 counts up over roughly 50 frames. It
        // counts this gain alone, so gains that overlap all add up.
        for (int added = 0; added < score; added++)
        {
            currentScore++;
            CurrentScoreText.text = currentScore.ToString();
            yield return new WaitForSeconds(0.000005f);
        }
        // Saved once, after the whole gain has been counted.
        PlayerPrefs.SetInt("Score", currentScore);
    }
}
