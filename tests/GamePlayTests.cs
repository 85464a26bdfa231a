using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test stores PlayerPrefs before Game() to pick the saved state the scene starts from. It
/// then drives the scene with Run commands and checks panels, stats, score and prefs.
/// </summary>
public class GamePlayTests : GameTest
{
    /// <summary>
    /// Quest progress is held on the QuestStatC of the object named Eagle and indexed by quest
    /// number.
    /// </summary>
    static QuestStatC Quests() { return Find("Eagle").GetComponent<QuestStatC>(); }

    [Fact]
    public void FirstSessionShowsTheTutorialAndSeedsTheStats()
    {
        // No Tutorial flag is stored, so the scene starts as a first session.
        Game();
        Assert.Contains("analytics: Start Gameplay", Output.ToString());
        Assert.Contains("ads: interstitial 1", Output.ToString());
        Assert.True(QuestManager.ins.TutorialPnl.activeSelf);
        Assert.Equal(100, PlayerPrefs.GetInt("HP_Price"));
        Assert.Equal(100, PlayerPrefs.GetInt("EatStat"));
        // At level 0 the experience bar needs 50.
        Assert.Equal("0 / 50", PlayerStatus.ins.currentExpText.text);
        Assert.True(NestStatus.ins.nests[0].Nest.activeSelf);
        Assert.False(QuestManager.ins.Mate.activeSelf);
    }

    [Fact]
    public void LaterSessionRestoresLevelPositionScoreNestAndMate()
    {
        PlayerPrefs.SetInt("Tutorial", 1);
        PlayerPrefs.SetInt("currentLevel", 1);
        PlayerPrefs.SetInt("Score", 500);
        PlayerPrefs.SetFloat("PlayerPositionX", 7f);
        PlayerPrefs.SetInt("NestLvl", 2);
        PlayerPrefs.SetInt("MateFound", 1);
        Game();
        // The first-session interstitial is not shown once the tutorial is done.
        Assert.DoesNotContain("ads: interstitial 1", Output.ToString());
        Assert.False(QuestManager.ins.TutorialPnl.activeSelf);
        Assert.Equal(500, QuestManager.ins.currentScore);
        // The level label shows the stored level plus one.
        Assert.Equal("2", QuestManager.ins.LevelNo.text);
        Assert.Equal(7f, QuestManager.ins.Player.transform.position.x);
        Assert.True(NestStatus.ins.nests[2].Nest.activeSelf);
        Assert.True(QuestManager.ins.Mate.activeSelf);
        Assert.False(NestStatus.ins.QuestGiverMate.activeSelf);
        // A stored 1 is rewritten to 2 once the mate is restored.
        Assert.Equal(2, PlayerPrefs.GetInt("MateFound"));
    }

    [Fact]
    public void EatingACarcassFillsTheBarThenFeedsAndScores()
    {
        Game();
        Run("land", "enter Carcass", "key E");
        Assert.True(GamePlay.Ins.EatCam.activeSelf);
        float hunger = PlayerStatus.ins.CurrentEatStatus;
        // The eat bar fills after more than 4 and at most 4.6 seconds, and the two waits bracket
        // that.
        Run("wait 4");
        Assert.Equal(0, GamePlay.Ins.EatCount);
        Run("wait 0.6");
        Assert.Equal(1, GamePlay.Ins.EatCount);
        Assert.True(PlayerStatus.ins.CurrentEatStatus > hunger + 4f);
        Run("wait 3");
        Assert.Null(Find("Carcass"));
        Assert.Equal(10f, QuestManager.ins.currentExp);
        // The eating score varies, so only its range is checked.
        Assert.InRange(QuestManager.ins.currentScore, 25, 49);
        Assert.True(GamePlay.Ins.mainCam.activeSelf);
    }

    [Fact]
    public void DrinkingFillsTheBarInThreeSecondsThenQuenchesAndScores()
    {
        Game();
        float thirst = PlayerStatus.ins.CurrentDrinkStatus;
        // Drinking takes about three seconds: the bar is still up at 2.8 and gone by 3.1.
        Run("enter Water", "key D", "wait 2.8");
        Assert.True(GamePlay.Ins.ActionBar.gameObject.activeSelf);
        Run("wait 0.3");
        Assert.False(GamePlay.Ins.ActionBar.gameObject.activeSelf);
        Assert.True(PlayerStatus.ins.CurrentDrinkStatus > thirst + 4.5f);
        Run("wait 2");
        Assert.Equal(5f, QuestManager.ins.currentExp);
        Assert.Equal(25, QuestManager.ins.currentScore);
    }

    [Fact]
    public void PickedStickRidesOnThePickPointAndADropOutsideTheNestFreesIt()
    {
        Game();
        GameObject stick = Find("Stick");
        Run("fly", "enter Stick");
        Assert.True(GamePlay.Ins.pickBtn.activeSelf);
        Run("key P");
        Assert.Same(BaldEagleCharacterScript.ins.PickPoint, stick.transform.parent);
        Assert.True(stick.GetComponent<Rigidbody>().isKinematic);
        Assert.False(stick.GetComponent<BoxCollider>().enabled);
        Assert.False(BaldEagleCharacterScript.ins.enabled);
        Run("wait 1.1");
        Assert.True(BaldEagleCharacterScript.ins.enabled);
        Assert.True(GamePlay.Ins.dropBtn.activeSelf);
        // The drop comes after leaving the stick, away from the nest, so the stick is freed rather
        // than built in.
        Run("exit Stick", "key F");
        Assert.Null(stick.transform.parent);
        Assert.False(stick.GetComponent<Rigidbody>().isKinematic);
        Assert.True(stick.GetComponent<BoxCollider>().enabled);
        Assert.True(stick.GetComponent<EnemyPickedCheck>().Dropped);
        Assert.False(BaldEagleCharacterScript.ins.Picked);
    }

    [Fact]
    public void StickDeliveredToTheNestBuildsIt()
    {
        Game();
        Deliver("Stick");
        Run("wait 3");
        Assert.False(BaldEagleCharacterScript.ins.Picked);
        Assert.False(Find("Stick").GetComponent<BoxCollider>().enabled);
        // A delivered stick gives 25 nest progress, 20 experience and 50 score.
        Assert.Equal(25f, NestStatus.ins.nestCurrentProgress);
        Assert.Equal(20f, QuestManager.ins.currentExp);
        Assert.Equal(50, QuestManager.ins.currentScore);
    }

    [Fact]
    public void CarcassDeliveredToTheNestIsStoredAsFoodAndCheersTheMate()
    {
        PlayerPrefs.SetInt("MateFound", 1);
        Game();
        NestStatus.ins.currentMateHappiness = 20f;
        Deliver("Carcass");
        Assert.Equal(1, PlayerPrefs.GetInt("FoodCount"));
        // Happiness keeps draining, so 20 plus the carcass's 10 is checked as a range.
        Assert.InRange(NestStatus.ins.currentMateHappiness, 29.9f, 30f);
        Assert.Equal(5f, NestStatus.ins.nestCurrentProgress);
    }

    [Fact]
    public void DeliveredQuestItemsCountForTheirFindAndBringQuest()
    {
        Game();
        foreach (string item in new[] { "Necklace", "Ring" })
        {
            Deliver(item);
            // Between deliveries, wait out the time that control stays off after a pick, then
            // leave the nest.
            Run("wait 1.1", "exit Nest");
        }
        Assert.Equal(2, Quests().questProgress[5]);
        Assert.Equal(2, Quests().questProgress[8]);
    }

    [Fact]
    public void TouchingQuestItemsRaisesTheirQuestAndRemovesTheMarker()
    {
        Game();
        // Fireworks and Herbs are each touched twice, yet each counts once.
        Run("enter Fireworks", "enter Herbs", "exit Herbs", "enter Herbs", "enter Mother", "enter Fireworks");
        Assert.Equal(1, Quests().questProgress[1]);
        Assert.False(Find("Fireworks").activeSelf);
        Assert.Equal(1, Quests().questProgress[9]);
        Assert.Null(Find("HerbsMarker"));
        Assert.True(Find("Herbs").activeSelf);
        // Touching Mother here changes neither its quest nor its marker.
        Assert.Equal(0, Quests().questProgress[7]);
        Assert.NotNull(Find("MotherMarker"));
        Run("wait 5");
        Assert.Null(Find("Fireworks"));
    }

    [Fact]
    public void StaminaDrainsInFlightAndComesBackOnTheGround()
    {
        Game();
        Run("fly", "wait 2");
        float flown = PlayerStatus.ins.currentStamina;
        Assert.True(flown < PlayerStatus.ins.Stamina);
        Run("land", "wait 1");
        Assert.True(PlayerStatus.ins.currentStamina > flown);
    }

    [Fact]
    public void RunningOutOfFoodFailsTheQuestOnceAndFreezesTime()
    {
        Game();
        PlayerStatus.ins.CurrentEatStatus = -10f;
        Run("wait 3");
        Assert.True(QuestManager.ins.FailurePanel.activeSelf);
        Assert.False(QuestManager.ins.pauseBtn.interactable);
        Assert.Equal(0f, Time.timeScale);
        // The failure is reported once, though it holds over three seconds of frames.
        Assert.Single(Regex.Matches(Output.ToString(), "analytics: Fail"));
    }

    [Fact]
    public void StatusPricesClimbTheLadderUntilTheBarIsFullThenRefuse()
    {
        Game();
        Run("click PlayerStatus.openPlayerStatusPnl");
        Assert.False(NestStatus.ins.MainCanvas.activeSelf);
        // 3200 pays the five prices, 3100 in all, and leaves 100 for the sixth buy, which must be
        // refused.
        QuestManager.ins.currentScore = 3200;
        foreach (int price in new[] { 100, 200, 400, 800, 1600 })
        {
            int before = QuestManager.ins.currentScore;
            Run("click PlayerStatus.addStatus HP");
            Assert.Equal(before - price, QuestManager.ins.currentScore);
        }
        Assert.Equal(1f, PlayerStatus.ins.HealthBarOnStatus.fillAmount);
        // After 1600 the next price shown is 2500, not double.
        Assert.Equal("2500", PlayerStatus.ins.PriceForHP.text);
        Assert.Equal(110, PlayerPrefs.GetInt("HP"));
        Assert.Equal(110, Find("Eagle").GetComponent<PlayerHealth>().currentHealth);
        Run("click PlayerStatus.addStatus HP");
        // The refused buy charges nothing and offers the video instead.
        Assert.Equal(100, QuestManager.ins.currentScore);
        Assert.True(PlayerStatus.ins.WatchVideoPnl.activeSelf);
        Run("click PlayerStatus.closePlayerStatusPnl");
        Assert.True(NestStatus.ins.MainCanvas.activeSelf);
    }

    [Fact]
    public void StatusBuyWithoutScoreOpensTheVideoWhichPays()
    {
        Game();
        Run("click PlayerStatus.openPlayerStatusPnl", "click PlayerStatus.addStatus Eat");
        Assert.True(PlayerStatus.ins.WatchVideoPnl.activeSelf);
        Assert.Equal(100f, PlayerStatus.ins.EatStatus);
        Run("click PlayerStatus.WatchVideo");
        Assert.Equal(100, PlayerPrefs.GetInt("Score"));
        Assert.False(PlayerStatus.ins.WatchVideoPnl.activeSelf);
        // The 100 from the video pays the first Drink price, so the stat rises by one and its
        // price becomes 200.
        Run("click PlayerStatus.addStatus Drink");
        Assert.Equal(101f, PlayerStatus.ins.DrinkStatus);
        Assert.Equal(200, PlayerPrefs.GetInt("D_Price"));
    }

    [Fact]
    public void FullExperienceBarRaisesTheLevelAndDropsTheExcess()
    {
        // The 40 stored plus the stick's 20 passes the 50 needed at level 0.
        PlayerPrefs.SetInt("LevelExp", 40);
        Game();
        Deliver("Stick");
        Run("wait 1.5");
        Assert.Equal(1, QuestManager.ins.PlayerLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
        Assert.Contains("analytics: Complete Levels Level1", Output.ToString());
        Assert.Contains("ads: interstitial 2", Output.ToString());
        Assert.Equal(120f, PlayerStatus.ins.EatStatus);
        Assert.True(QuestManager.ins.LevelUpPrefab.activeSelf);
        Run("wait 3");
        // The 10 above the bar is dropped, not carried into level 1.
        Assert.Equal(0f, QuestManager.ins.currentExp);
        Assert.Equal("0 / 100", PlayerStatus.ins.currentExpText.text);
        Assert.Equal("2", QuestManager.ins.LevelNo.text);
        Assert.True(GamePlay.Ins.mainCam.activeSelf);
    }

    [Fact]
    public void FillingTheLastLevelEndsTheQuestWithTheScore()
    {
        // Level 4 is the last, and its label reads 5.
        PlayerPrefs.SetInt("currentLevel", 4);
        // 245 plus the 5 experience of one drink fills the last bar.
        PlayerPrefs.SetInt("LevelExp", 245);
        Game();
        Run("enter Water", "key D", "wait 7");
        Assert.Equal(4, QuestManager.ins.PlayerLevel);
        Assert.Equal("5", QuestManager.ins.LevelNo.text);
        Assert.True(QuestManager.ins.QuestEndPanel.activeSelf);
        Assert.Equal("25", QuestManager.ins.GameEndScore.text);
        // Leaving and re-entering the water allows a second drink, and the end panel's score
        // follows the new total.
        Run("exit Water", "enter Water", "key D", "wait 7");
        Assert.Equal("50", QuestManager.ins.GameEndScore.text);
        Run("click QuestManager.RetryQuest", "wait 3");
        Assert.False(QuestManager.ins.FailurePanel.activeSelf);
    }

    [Fact]
    public void PauseFreezesTimeAfterASecondAndResumeRestartsIt()
    {
        Game();
        Run("click QuestManager.Pause");
        Assert.True(QuestManager.ins.pausePanel.activeSelf);
        // Time keeps running for a second after the pause panel opens.
        Assert.Equal(1f, Time.timeScale);
        Run("wait 1");
        Assert.Equal(0f, Time.timeScale);
        Run("click QuestManager.Pause");
        Assert.Contains("refused", Output.ToString());
        Run("click QuestManager.Resume", "wait 1.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(QuestManager.ins.pausePanel.activeSelf);
        Assert.True(QuestManager.ins.pauseBtn.interactable);
        Assert.True(QuestManager.ins.GameBtns.activeSelf);
    }

    [Fact]
    public void RetrySavesAndReloadsTheGameAndHomeLoadsTheMenu()
    {
        Game();
        QuestManager first = QuestManager.ins;
        first.currentScore = 40;
        Run("click QuestManager.RetryQuest");
        Assert.Contains("analytics: Restart Restart Levels Level0", Output.ToString());
        Assert.Contains("ads: interstitial 3", Output.ToString());
        // Retry saves the score before the scene reloads.
        Assert.Equal(40, PlayerPrefs.GetInt("Score"));
        Assert.NotSame(first, QuestManager.ins);
        Assert.Equal("GamePlay", Engine.sceneName);
        Run("click QuestManager.GotoHome");
        Assert.Equal("MainMenu", Engine.sceneName);
    }

    [Fact]
    public void NestRepairIsRefusedWithoutScoreAndOtherwiseClampsAtFullHealth()
    {
        Game();
        NestStatus.ins.nestCurrentHealth = 80f;
        Run("click NestStatus.OpenNestStatus", "click NestStatus.repairNest");
        Assert.True(NestStatus.ins.WatchVideoPnl.activeSelf);
        QuestManager.ins.currentScore = 120;
        Run("click NestStatus.repairNest");
        // A repair costs 50 and stops at full health.
        Assert.Equal(70, QuestManager.ins.currentScore);
        Assert.InRange(NestStatus.ins.nestCurrentHealth, 99.9f, 100f);
        Assert.Equal(1f, NestStatus.ins.NestHealthBar.fillAmount);
        Run("click NestStatus.repairNest", "click NestStatus.CloseNestStatus");
        // A repair at full health charges nothing.
        Assert.Equal(70, QuestManager.ins.currentScore);
        Assert.True(NestStatus.ins.MainCanvas.activeSelf);
    }

    [Fact]
    public void NestUpgradeIsRefusedWithoutScoreAndBoughtWithIt()
    {
        Game();
        Run("click NestStatus.OpenNestStatus", "click NestStatus.UpgradeNest true");
        Assert.True(NestStatus.ins.WatchVideoPnl.activeSelf);
        Run("click NestStatus.watchVideo");
        // The nest and the status shop both pay for a watched video.
        Assert.Equal(200, QuestManager.ins.currentScore);
        Assert.False(NestStatus.ins.WatchVideoPnl.activeSelf);
        QuestManager.ins.currentScore = 600;
        Run("click NestStatus.UpgradeNest true");
        // The upgrade costs 500.
        Assert.Equal(100, QuestManager.ins.currentScore);
        Assert.Equal(1, PlayerPrefs.GetInt("NestLvl"));
        Assert.True(NestStatus.ins.nests[1].Nest.activeSelf);
        Assert.False(NestStatus.ins.nests[0].Nest.activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("MaxMateH"));
        Assert.True(NestStatus.ins.NestCam.activeSelf);
    }

    [Fact]
    public void NestProgressReachingTheThresholdUpgradesForFree()
    {
        PlayerPrefs.SetFloat("NestProgress", 80f);
        PlayerPrefs.SetInt("currentLevel", 1);
        Game();
        // The 80 stored plus the stick's 25 reaches the threshold, so the nest upgrades and its
        // progress resets.
        Deliver("Stick");
        Assert.Equal(1, PlayerPrefs.GetInt("NestLvl"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("NestProgress"));
        Assert.True(NestStatus.ins.NestCam.activeSelf);
        // The nest camera shows the upgrade for about 10 seconds, then the map opens.
        Run("wait 10.1");
        Assert.False(NestStatus.ins.NestCam.activeSelf);
        Assert.True(QuestManager.ins.mapPnl.activeSelf);
        // The upgrade's and the stick's gains overlap, and both count in full.
        Assert.Equal(150, QuestManager.ins.currentScore);
        // The stick's 50 score and 20 experience leave 100 and 50 from the upgrade.
        Assert.Equal(70f, QuestManager.ins.currentExp);
        // The last nest has no next one to upgrade to.
        PlayerPrefs.SetInt("NestLvl", 4);
        PlayerPrefs.SetFloat("NestProgress", 80f);
        Run("click QuestManager.RetryQuest", "wait 1.1");
        Deliver("Stick");
        Assert.Equal(4, PlayerPrefs.GetInt("NestLvl"));
        Assert.True(NestStatus.ins.nests[4].Nest.activeSelf);
    }

    [Fact]
    public void FoundMateLosesHappinessUntilTheButtonAlertsAtAQuarter()
    {
        PlayerPrefs.SetInt("MateFound", 1);
        PlayerPrefs.SetInt("FoodCount", 1);
        Game();
        Assert.True(NestStatus.ins.MateStatusBtn.gameObject.activeSelf);
        Assert.Equal(50, NestStatus.ins.MaxMateHappiness);
        // A quarter of the maximum of 50 is 12.5. 12.51 sits just above it, and two seconds of
        // draining take it below.
        NestStatus.ins.currentMateHappiness = 12.51f;
        Run("wait 2");
        Assert.True(NestStatus.ins.MateStatusBtn.GetComponent<Animator>().enabled);
        float happiness = NestStatus.ins.currentMateHappiness;
        Run("wait 1", "click NestStatus.OpenMateStatus");
        Assert.Equal(happiness, NestStatus.ins.currentMateHappiness);
        Assert.True(NestStatus.ins.MateStatusPnl.activeSelf);
        // Fed back above a quarter, the next visit stops the alert.
        Run("click NestStatus.MakeMateHappy false", "click NestStatus.CloseMateStatus", "click NestStatus.OpenNestStatus", "click NestStatus.OpenMateStatus");
        Assert.False(NestStatus.ins.MateStatusBtn.GetComponent<Animator>().enabled);
        Run("click NestStatus.CloseMateStatus");
        Assert.False(NestStatus.ins.MateStatusPnl.activeSelf);
    }

    [Fact]
    public void MateIsCheeredForCoinsOrWithStoredFood()
    {
        PlayerPrefs.SetInt("MateFound", 1);
        PlayerPrefs.SetInt("FoodCount", 1);
        Game();
        NestStatus.ins.currentMateHappiness = 10f;
        Run("click NestStatus.OpenMateStatus", "click NestStatus.MakeMateHappy true");
        // Cheering for coins without score offers the video instead.
        Assert.True(NestStatus.ins.WatchVideoPnl.activeSelf);
        QuestManager.ins.currentScore = 150;
        Run("click NestStatus.MakeMateHappy true");
        // Coins cost 100 and give about 10, while stored food gives about 25 and is used up.
        Assert.Equal(50, QuestManager.ins.currentScore);
        Assert.InRange(NestStatus.ins.currentMateHappiness, 19.9f, 20f);
        Run("click NestStatus.MakeMateHappy false");
        Assert.InRange(NestStatus.ins.currentMateHappiness, 44.9f, 45f);
        Assert.Equal(0, PlayerPrefs.GetInt("FoodCount"));
        Assert.Equal("0", NestStatus.ins.RemainingFoodItems.text);
        Run("click NestStatus.MakeMateHappy false");
        // With no stored food left, cheering with food is refused.
        Assert.Contains("refused", Output.ToString());
    }

    [Fact]
    public void SpecialAttackSwoopsAtATouchedTargetAndKillsIt()
    {
        Game();
        GameObject deer = Find("Deer");
        // No targets are shown while the eagle is on the ground.
        Run("click PlayerSpecialAttack.Activate_Deacivate_Targets");
        Assert.False(deer.GetComponent<EnemyTarget>().Target.activeSelf);
        // The wait lets a clone spawn, and the later toggle must hide its target as well.
        Run("fly", "click PlayerSpecialAttack.Activate_Deacivate_Targets", "wait 6", "click PlayerSpecialAttack.Activate_Deacivate_Targets");
        Assert.NotNull(Find("Deer(Clone)"));
        Assert.All(Object.FindObjectsOfType(typeof(EnemyTarget)), t => Assert.False(((EnemyTarget)t).Target.activeSelf));
        Run("click PlayerSpecialAttack.Activate_Deacivate_Targets");
        Assert.True(deer.GetComponent<EnemyTarget>().Target.activeSelf);
        Run("touch Deer");
        Assert.True(Find("AttackCam").activeSelf);
        Assert.False(deer.GetComponent<EnemyTarget>().Target.activeSelf);
        Run("wait 9");
        Assert.Equal("Dead", deer.tag);
        Assert.Equal(0, deer.GetComponent<Emerald_AI>().CurrentHealth);
        Assert.True(GamePlay.Ins.mainCam.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(BaldEagleCharacterScript.ins.enabled);
    }

    [Fact]
    public void SpawnerKeepsTheLevelsNumberOfCreaturesAlive()
    {
        Game();
        Run("wait 20");
        GameObject[] spawned = Engine.LiveObjects().Where(g => g.name == "Deer(Clone)").ToArray();
        // Level 0 keeps two clones alive, and level 1 raises the count to four.
        Assert.Equal(2, spawned.Length);
        Assert.True(spawned[0].activeSelf);
        spawned[0].tag = "Dead";
        QuestManager.ins.PlayerLevel = 1;
        // The level is changed directly, so the spawner is refreshed by hand.
        SpawnSystem.ins.UpdateValues();
        Run("wait 15");
        Assert.Equal(4, Engine.LiveObjects().Count(g => g.name == "Deer(Clone)"));
    }

    [Fact]
    public void SmallPartsZoomPanelsQuestTrayOrbitPopupAndIdle()
    {
        Game();
        Assert.Contains("Let's fly!", GUI.labels);
        Run("click GamePlay.zoomInOut true");
        Assert.False(BaldEagleCharacterScript.ins.enabled);
        Run("click GamePlay.zoomInOut false");
        Assert.True(BaldEagleCharacterScript.ins.enabled);
        Run("click GamePlay.shutPanals");
        Assert.False(QuestManager.ins.GameBtns.activeSelf);
        Assert.False(QuestManager.ins.mapPnl.activeSelf);
        questOpenClose tray = Find("QuestTray").GetComponent<questOpenClose>();
        float orbit = Find("NestCam").transform.position.x;
        // The wait lets the tray animation and the nest camera's orbit run.
        Run("click questOpenClose.OpenClose", "wait 1.6");
        Assert.Equal("QuestSlide", tray.GetComponent<Animator>().state);
        Assert.Same(tray.questTray[1], tray.openCloseBtn.GetComponent<Image>().sprite);
        Assert.NotEqual(orbit, Find("NestCam").transform.position.x);
        Assert.Null(Find("GainPopup"));
        Assert.Equal("Rex|Stand1B1", Find("Rex").GetComponent<Animator>().state);
    }
}
