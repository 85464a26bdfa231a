/*
 * Tests that drive the main menu and the in-app shop through the host's text commands, which click
 * buttons, press keys, type into fields and advance time. Each test seeds PlayerPrefs before
 * calling Menu(), since the base constructor has just cleared them and the host reads them when it
 * starts. Checks then go to the log lines written to the captured console, the active state of
 * panels, and the saved values that the menu and shop write back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
    /// <summary>
    /// Looks the shop object up again on every call, so each assertion reads the component's state
    /// after the commands that ran before it.
    /// </summary>
    static inappurchase Shop() { return Find("InApp").GetComponent<inappurchase>(); }

    [Fact]
    public void StartScreenShowsTheMenuWithRidersTwoAndThreeLocked()
    {
        Menu();
        Assert.Contains("analytics: session start", Output.ToString());
        Assert.True(MainMenu.instance.MainPanel.activeInHierarchy);
        Assert.False(Find("InApp").activeSelf);
        Assert.False(MainMenu.instance.Player2Btn.interactable);
        Assert.False(MainMenu.instance.Player3Btn.interactable);
    }

    [Fact]
    public void LockedRiderIsRefusedAndAnUnlockedOneIsChosen()
    {
        // Only rider two is unlocked, so choosing rider three is refused and leaves the chooser
        // open. Rider two is then stored as index 1, one below its button number.
        PlayerPrefs.SetInt("activeP2", 1);
        Menu();
        Run("click MainMenu.play", "click MainMenu.ChoosePlayer3");
        Assert.Contains("refused", Output.ToString());
        Assert.True(MainMenu.instance.ChoosePlayerPnl.activeSelf);
        Run("click MainMenu.ChoosePlayer2");
        Assert.Equal(1, PlayerPrefs.GetInt("Player"));
        Assert.Same(MainMenu.instance.playerImage[1], MainMenu.instance.SelectGameBtn.GetComponent<Image>().sprite);
        Assert.True(MainMenu.instance.chooseGame.activeSelf);
    }

    [Fact]
    public void MenuNavigationLeadsFromRiderToShopAndBack()
    {
        Menu();
        Run("click MainMenu.play", "click MainMenu.ChoosePlayer1");
        // The default of -1 makes the check fail if the key was never written, since an unwritten
        // key would otherwise also read as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Player", -1));
        Assert.False(MainMenu.instance.ChoosePlayerPnl.activeSelf);
        Run("click MainMenu.PlayGame");
        Assert.True(Find("InApp").activeSelf);
        Assert.False(Find("MenuCanvas").activeSelf);
        Run("click gameStartPoint.gotoMainMenu");
        Assert.True(Find("MenuCanvas").activeSelf);
        Assert.False(Find("InApp").activeSelf);
        Run("click MainMenu.ExitPnl");
        Assert.True(MainMenu.instance.MainPanel.activeSelf);
        Assert.False(MainMenu.instance.getBonusPnl.activeSelf);
    }

    [Fact]
    public void BackKeyOpensRateThenExitAndExitYesQuits()
    {
        Menu();
        // Back first offers the rating, and declining it leads on to the exit prompt. Choosing
        // "no" there returns to the main panel, and the final "yes" logs the session end and
        // quits.
        Run("key Escape");
        Assert.True(MainMenu.instance.Rate.activeSelf);
        Assert.False(MainMenu.instance.MainPanel.activeSelf);
        Run("click MainMenu.Ratelater");
        Assert.True(MainMenu.instance.Exit.activeSelf);
        Assert.Contains("analytics: Rate Level0 Rate No", Output.ToString());
        Run("click MainMenu.ExitNo");
        Assert.True(MainMenu.instance.MainPanel.activeSelf);
        Run("click MainMenu.Exityes");
        Assert.Contains("analytics: session end", Output.ToString());
        Assert.True(Host.Quit);
    }

    [Fact]
    public void RateAndMoreGamesOpenTheStore()
    {
        Menu();
        // The exit window also opens the rating panel. Rating now logs a "Yes" answer, and each
        // store button logs its analytics event before the open line. The rating panel is closed
        // again at the end.
        Run("click MainMenu.ExitWindow", "click MainMenu.RateNow", "click MainMenu.moregames");
        string output = Output.ToString();
        Assert.Contains("analytics: Rate Level0 Rate Yes", output);
        Assert.Contains("open https://store.example/apps/details?id=com.example.ridegame", output);
        Assert.Contains("analytics: More More", output);
        Assert.Contains("open https://store.example/apps/dev?id=0000000000000000000&hl=en", output);
        Assert.True(MainMenu.instance.MainPanel.activeSelf);
        Assert.False(MainMenu.instance.Rate.activeSelf);
    }

    [Fact]
    public void SoundTogglesMuteAndItsIcon()
    {
        Menu();
        Run("click MainMenu.triggerAudio");
        // The first toggle mutes and shows the first icon, and the second restores full volume
        // with the second icon, so each icon index goes with one volume state.
        Assert.Equal(0f, AudioListener.volume);
        Assert.Same(MainMenu.instance.volImg[0], MainMenu.instance.volumeBtn.GetComponent<Image>().sprite);
        Run("click MainMenu.triggerAudio");
        Assert.Equal(1f, AudioListener.volume);
        Assert.Same(MainMenu.instance.volImg[1], MainMenu.instance.volumeBtn.GetComponent<Image>().sprite);
    }

    [Fact]
    public void SavedNameShowsInTheShopWhichOpensOnlyTheFirstTime()
    {
        // The saved name fills the field when the name panel opens, and saving a new name stores
        // it, copies it to the shop's label and opens the shop.
        PlayerPrefs.SetString("PlayerName", "Old");
        Menu();
        Run("click MainMenu.ChangeName");
        Assert.Equal("Old", MainMenu.instance.PlayerName.text);
        Run("type PlayerName Bald Bob", "click MainMenu.SaveName");
        Assert.Equal("Bald Bob", PlayerPrefs.GetString("PlayerName"));
        Assert.Equal("Bald Bob", MainMenu.instance.PlayerNameInApp.text);
        Assert.True(Find("InApp").activeSelf);
        // On the second save the shop stays closed and the name panel closes instead, which is why
        // the shop opens only the first time.
        Run("click gameStartPoint.gotoMainMenu", "click MainMenu.ChangeName", "click MainMenu.SaveName");
        Assert.False(MainMenu.instance.NamePnl.activeSelf);
        Assert.False(Find("InApp").activeSelf);
    }

    [Fact]
    public void ShopBuysAHatWithEnoughScoreAndSelectsIt()
    {
        // Hat 1 shows a price of 300, so buying it with 700 leaves 400. The shop then marks the
        // hat as owned and selected and shows the play button. Buying it a second time is refused.
        PlayerPrefs.SetInt("Score", 700);
        Menu();
        Run("click MainMenu.PlayGame", "click inappurchase.OpenHatsPnl", "click inappurchase.ChooseHat 1");
        Assert.Equal("300", Shop().Playerprice.text);
        Assert.True(Shop().BuyBtn.activeSelf);
        Assert.True(Shop().playerData[0].playerHats[1].activeSelf);
        Assert.False(Shop().playerData[0].playerHats[0].activeSelf);
        Run("click inappurchase.checkToBuy");
        Assert.Equal(1, PlayerPrefs.GetInt("Hat1"));
        Assert.Equal(400, PlayerPrefs.GetInt("Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("setHat"));
        Assert.True(Shop().playbtn.activeSelf);
        Assert.Equal("400", Shop().scoretxt.text);
        Run("click inappurchase.checkToBuy");
        Assert.Contains("refused", Output.ToString());
    }

    [Fact]
    public void ShopRefusesABuyWithoutScoreAndAWatchedVideoPaysAThousand()
    {
        // A score of 100 is too little for shades 2, so the video offer appears and nothing is
        // bought. Watching the video adds 1000, giving 1100, and the buy then costs 400, leaving
        // 700.
        PlayerPrefs.SetInt("Score", 100);
        Menu();
        Run("click MainMenu.PlayGame", "click inappurchase.OpenShadesPnl", "click inappurchase.ChooseShades 2", "click inappurchase.checkToBuy");
        Assert.Equal(0, PlayerPrefs.GetInt("Shades2"));
        Assert.True(Shop().watchVideoPanel.activeSelf);
        Run("click inappurchase.NowatchVideo");
        Assert.False(Shop().watchVideoPanel.activeSelf);
        Assert.True(Shop().BuyBtn.activeSelf);
        Run("click inappurchase.getCoins", "click inappurchase.watchVideo");
        Assert.Equal(1100, PlayerPrefs.GetInt("Score"));
        Assert.False(Shop().watchVideoPanel.activeSelf);
        Run("click inappurchase.checkToBuy");
        Assert.Equal(1, PlayerPrefs.GetInt("Shades2"));
        Assert.Equal(700, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void ShopResetsScoreAndItemsAfterTheGameEnded()
    {
        // With the game-ended flag set, opening the shop sets the score to zero and clears the
        // bought and selected items. Hat 0 stays owned.
        PlayerPrefs.SetInt("gameEnd", 1);
        PlayerPrefs.SetInt("Score", 900);
        PlayerPrefs.SetInt("Hat1", 1);
        PlayerPrefs.SetInt("setHat", 1);
        Menu();
        Run("click MainMenu.PlayGame");
        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
        Assert.Equal(0, PlayerPrefs.GetInt("Hat1"));
        Assert.Equal(0, PlayerPrefs.GetInt("setHat"));
        Assert.Equal(1, PlayerPrefs.GetInt("Hat0"));
        Assert.Equal("0", Shop().scoretxt.text);
    }

    [Fact]
    public void ShopPlayLoadsTheGameASecondLaterWearingTheChosenLook()
    {
        // 2000 is enough to buy texture 1 and hat 2. The shop's play button waits about a second,
        // so the loading scene still shows at 0.9 s and gameplay has loaded by 1.1 s.
        PlayerPrefs.SetInt("Score", 2000);
        Menu();
        Run("click MainMenu.PlayGame", "click inappurchase.ChooseTexture 1", "click inappurchase.checkToBuy",
            "click inappurchase.OpenHatsPnl", "click inappurchase.ChooseHat 2", "click inappurchase.checkToBuy", "click inappurchase.play", "wait 0.9");
        Assert.Equal("Loading", Engine.sceneName);
        Run("wait 0.2");
        Assert.Equal("GamePlay", Engine.sceneName);
        // Texture 1 sets material 0 to the matching wings texture and material 1 to the body
        // texture. Shades fall back to item 0 because none was bought.
        Assert.Equal("Wings1", QuestManager.ins.rend.materials[0].mainTexture.name);
        Assert.Equal("Texture1", QuestManager.ins.rend.materials[1].mainTexture.name);
        Assert.True(QuestManager.ins.Hats[2].activeSelf);
        Assert.True(QuestManager.ins.Shades[0].activeSelf);
    }

    [Fact]
    public void DemoPlaysTheFirstRiderAndTextureAndShopHomeReloadsTheMenu()
    {
        // The saved texture choice is 2, yet the demo sets the demo flag and plays texture 0.
        PlayerPrefs.SetInt("setTexture", 2);
        Menu();
        // Home reloads the menu scene. Opening the shop again after that reload still works.
        Run("click MainMenu.PlayGame", "click inappurchase.GotoHome");
        Assert.Equal("MainMenu", Engine.sceneName);
        Run("click MainMenu.PlayGame");
        Assert.True(Find("InApp").activeInHierarchy);
        Run("click inappurchase.GotoHome");
        Run("click MainMenu.playDemo", "wait 1.1");
        Assert.Equal(1, PlayerPrefs.GetInt("demo"));
        Assert.Equal("Texture0", QuestManager.ins.rend.materials[1].mainTexture.name);
    }
}
