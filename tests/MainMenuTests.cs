// The main menu's jobs (JOBS.md 2 to 12), pressed as the host presses them on the MainMenu scene as it composes it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Mode = MainMenuNew;

/// <summary>
/// Each test calls Menu, which starts a fresh game on its own prefs file, so coins start at 5000.
/// </summary>
public class MainMenuTests
{
    // The main menu of a fresh game, with remote config values served by the fetch where given.
    static void Menu(string config = null)
    {
        string file = Path.GetTempFileName();
        // Wraps the pairs in braces as one JSON object, e.g. "\"X\": 1" gives {"X": 1}; a null
        // config concatenates to "{}".
        File.WriteAllText(file, "{" + config + "}");
        Environment.SetEnvironmentVariable("CHASE_REMOTE_CONFIG_FILE", file);
        // The finally clears the variable even when the start fails, so later tests do not read
        // this file.
        try { Game.ToMainMenu(); Scenes.Run(0.1f); }
        finally { Environment.SetEnvironmentVariable("CHASE_REMOTE_CONFIG_FILE", null); }
    }

    // Runs host commands; each must reach its target cleanly. Returns what the game printed.
    static string Do(params string[] commands)
    {
        // The game prints such lines as "OpenURL …" to the console; capturing it lets tests check
        // them, and the finally restores the real output.
        var output = new StringWriter();
        TextWriter stdout = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (string c in commands)
            {
                string r = Commands.Execute(c);
                // Each result must begin with one of the four success words and must not contain
                // "exception"; the failure message names the command and its result.
                Assert.True(new[] { "pressed", "waited", "open", "close" }.Any(r.StartsWith) && !r.Contains("exception"), c + ": " + r);
            }
        }
        finally { Console.SetOut(stdout); }
        return output.ToString();
    }

    // The object of that name, an active one first.
    static GameObject Obj(string name) { return Engine.AllObjects().Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).First(); }
    static string Text(string name) { return Obj(name).GetComponent<Text>().text; }
    static int Coins { get { return GeneralManager.instance.GetTotalCoins(); } }
    /// <summary>
    /// Joins the three static modes so one string compare checks all of them.
    /// </summary>
    static string Modes { get { return Mode.currentMainGameMode + " " + Mode.currentSubGameMode + " " + Mode.currentHuntMode; } }

    [Fact]
    public void PlayThenCityLoadsIngameInEndlessDeathMode()
    {
        Menu();
        Do("MainMenuNew.PlayButtonClicked", "wait 0.5", "MainMenuNew.CityLevelClicked", "wait 0.5");
        Assert.Equal("DEATH_MODE ENDLESS_HUNT_MODE_DEATH_MODE POLICE_AS_PLAYER", Modes);
        Assert.Equal(LevelManager.Level.LEVEL_CITY, LevelManager.instance.currentLevel);
        Assert.True(Obj("loadingPanel").activeSelf);
        // Half a second after the click the loading panel reads 50%.
        Assert.Equal("50%", Text("loadingPercentage"));
        Assert.Empty(Engine.Exceptions);
        Game.RunUntil(() => Application.loadedLevelName == "Ingame", 1f, "the Ingame scene");
    }

    [Fact]
    public void LevelsBoughtWithCoinsOrAVideoStayUnlocked()
    {
        // Sets the dessert level's cost to 3000 for this run.
        Menu("\"Dessert_Level_Unlock_Cost\": 3000");
        Do("MainMenuNew.PlayButtonClicked", "wait 0.5", "MainMenuNew.SnowLevelClicked", "wait 0.5");
        Assert.True(Obj("freeCoinsPanel").activeSelf);
        Assert.False(Obj("buyLevelPopup").activeSelf);
        Do("MainMenuNew.ContinueOnFreeCoinsButtonClicked", "wait 0.5", "MainMenuNew.DessertLevelClicked", "MainMenuNew.BuyPopupBuy", "wait 0.5", "MainMenuNew.HighwayLevelClicked", "wait 0.1");
        Assert.Equal(2000, Coins); // charged the remote cost that was checked
        Assert.Equal("Highway level unlocked.", Text("levelSelectionPanelNotificationText"));
        Assert.Empty(Engine.Exceptions);

        Engine.Reset(); // a restart of the host on the same PlayerPrefs file
        PlayerPrefs.Reload();
        Scenes.Start();
        // Twelve seconds let the restarted host get through launch to the menu.
        Scenes.Run(12f);
        // After the restart, dessert and highway load without a purchase, so the unlocks persisted
        // in prefs.
        Do("MainMenuNew.PlayButtonClicked", "wait 0.5", "MainMenuNew.DessertLevelClicked");
        Assert.Equal(LevelManager.Level.LEVEL_DESSERT, LevelManager.instance.currentLevel);
        Assert.True(Obj("loadingPanel").activeSelf);
        Do("wait 0.5", "MainMenuNew.HighwayLevelClicked");
        Assert.Equal(LevelManager.Level.LEVEL_HIGHWAY, LevelManager.instance.currentLevel);
    }

    [Fact]
    public void DashModeChallengeAndEndlessHuntSetTheModes()
    {
        Menu();
        // 1200 coins cover the 1000 bet but not the 1500 one.
        GeneralManager.instance.SetTotalCoins(1200);
        Do("close mainMenuPanel", "open dashModeSubSelectionPanel", "MainMenuNew.ChallengeModeSelection_DASH_MODE", "wait 0.5", "BetSelectionChallengeMode.StartMultiplayerWith1500Bet");
        Assert.Equal("No enough coins", Text("notificationText"));
        Do("BetSelectionChallengeMode.StartMultiplayerWith1000Bet", "wait 0.5", "MainMenuNew.SelectPlayerAsRobber", "wait 0.5");
        Assert.Equal(GeneralManager.BET_AMOUNT.BET_AMOUNT_1000, GeneralManager.instance.currentBetAmount);
        Assert.Equal("DASH_MODE CHALLENGE_MODE_DASH_MODE TAXI_AS_PLAYER", Modes);
        Assert.True(Obj("levelSelectionPanel").activeSelf);

        // Set to DEATH_MODE first, so the next check shows the endless selection sets DASH_MODE
        // itself.
        Mode.currentMainGameMode = Mode.MainGameMode.DEATH_MODE;
        Do("MainMenuNew.BackFromLevelSelection", "open dashModeSubSelectionPanel", "MainMenuNew.EndlessHuntModeSelection_DASH_MODE", "wait 0.5", "MainMenuNew.SelectPlayerAsPolice");
        Assert.Equal("DASH_MODE ENDLESS_HUNT_MODE_DASH_MODE POLICE_AS_PLAYER", Modes);
        Do("wait 0.5", "MainMenuNew.BackFromLevelSelection", "MainMenuNew.DoubleAttackDeathModeSelected");
        // Only the main and sub modes are checked; the hunt mode is left out.
        Assert.StartsWith("DEATH_MODE DOUBLE_ATTACK_DEATH_MODE", Modes);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SettingsToggleValuesLabelsAndMusic()
    {
        Menu();
        Do("MainMenuNew.ShowSettingsScreen");
        // Settings stay closed until the tutorial is done.
        Assert.Equal("Please finish tutorial first.", Text("mainMenuPanelNotificationText"));
        GeneralManager.instance.SetCurrentTutorialStep(TutorialManager.TUTORIAL_STEPS.TUTORIAL_DONE);
        Do("MainMenuNew.ShowSettingsScreen", "wait 0.5", "SettingsManager.AccelerationButtonPressed", "SettingsManager.SteeringButtonPressed", "SettingsManager.SoundTogglePressed", "SettingsManager.MusicTogglePressed");
        // One press each switches acceleration to MANUAL (stored 0) and steering to TOUCH (stored
        // 1); sound and music store 1.
        Assert.Equal(("MANUAL", "TOUCH"), (Text("acclerationButtonText"), Text("steeringButtonText")));
        // The default of −1 tells an unset key apart from a stored 0.
        Assert.Equal(new[] { 0, 1, 1, 1 }, new[] { "ACCELERATION_MODE", "STEERING_MODE", "SOUND_ON", "MUSIC_ON" }.Select(k => PlayerPrefs.GetInt(k, -1)));
        Assert.False(GeneralManager.instance.isAutoAcceleration);
        Assert.True(Obj("soundTick").GetComponent<Image>().enabled);
        AudioSource music = MainMenuBGMusic.instance.bgMusic;
        Assert.True(music.isPlaying);
        // The second music press turns the music off, and the privacy link is read from the
        // printed output.
        Assert.Contains("OpenURL https://policy.example/privacypolicy", Do("SettingsManager.MusicTogglePressed", "SettingsManager.ShowPrivacyPolicy"));
        Assert.False(music.isPlaying);
        Assert.False(Obj("musicTick").GetComponent<Image>().enabled);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DailyBonusPaysTheDayAndTheBooster()
    {
        // Turns the daily booster on at 25%.
        Menu("\"Enable_DailyReward_Booster\": 1, \"DailyReward_Booster_Percent\": 25");
        Do("close mainMenuPanel", "open dailyBonusPanel", "wait 0.1");
        Assert.Equal(("Day 1", "2000", "Day 4", "5000"), (Text("dayNumberA"), Text("rewardTextA"), Text("dayNumberD"), Text("rewardTextD")));
        // Just after opening, the next day's timer reads 23:59 and some fifties of seconds.
        Assert.Matches(@"^23:59:5\d$", Text("timerTextB"));
        Assert.Equal("Watch to get 25% bonus coins free!", Text("boosterVideoText"));
        Do("DailyBonusManager.VideoAdButtonPressed", "wait 0.1");
        // The booster pays 25% of the day's 2000, i.e. 500: 5000 + 500 = 5500.
        Assert.Equal((5500, "500 coins awarded as extra bonus"), (Coins, Text("notificationText")));
        Do("DailyBonusManager.GetItButtonPressed");
        // Claiming day 1 adds 2000, 5500 + 2000 = 7500, and stores day 1 as rewarded.
        Assert.Equal((7500, 1), (Coins, PlayerPrefs.GetInt("LAST_BONUS_REWARDED_DAY_NUMBER")));
        Assert.True(Obj("doneText").activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void StreakGoesOnOrStartsAgain()
    {
        Menu();
        // Each case is days since launch, days claimed, limit-over flag and the expected first day
        // shown: two days with two claimed goes on to Day 3; the other two start again at Day 1.
        foreach (var (days, claimed, limitOver, expected) in new[] { (2, 2, 0, "Day 3"), (10, 10, 1, "Day 1"), (3, 1, 0, "Day 1") })
        {
            // The launch date is moved back by the days plus an hour; the timer pattern allows 22
            // or 23 hours left.
            PlayerPrefs.SetString("LaunchDateAndTime", DateTime.Now.AddDays(-days).AddHours(-1).ToString());
            PlayerPrefs.SetInt("LAST_BONUS_REWARDED_DAY_NUMBER", claimed);
            PlayerPrefs.SetInt("DAY_NUM", claimed);
            PlayerPrefs.SetInt("IS_DAILY_BONUS_LIMIT_OVER", limitOver);
            Do("open dailyBonusPanel", "wait 0.1");
            Assert.Equal(expected, Text("dayNumberA"));
            Assert.Matches(@"^2[23]:59:5\d$", Text("timerTextB"));
            Do("close dailyBonusPanel");
        }
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void FreeCoinsVideoPaysCoinPacksDoNot()
    {
        Menu();
        // Cleared first so only events from these presses are checked.
        GameAnalytics.designEvents.Clear();
        Do("MainMenuNew.FreeCoinsButtonPressed", "wait 0.5", "FreeCoinsPanelScript.ShowVideo", "wait 0.1");
        // The free-coins video pays 1000: 5000 + 1000.
        Assert.Equal((6000, "1000 coins awarded"), (Coins, Text("notificationText")));
        Do("MainMenuNew.ShowCoinAwardedNotification 500");
        Assert.Equal("500 coins awarded", Text("notificationText"));
        Assert.Equal(("40000 Coins Pack", "$1.99"), (Text("IAP_Desc2"), Text("IAP_price2")));
        string printed = Do("FreeCoinsPanelScript.IAP_CoinPack2_Pressed", "wait 0.1", "FreeCoinsPanelScript.TwitterShare", "FreeCoinsPanelScript.ShowFacebookShare", "FreeCoinsPanelScript.FBInvite", "wait 0.1");
        // The coin-pack press records an event but leaves coins at 6000.
        Assert.Equal(6000, Coins);
        Assert.Contains("OpenURL https://twitter.com/intent/tweet", printed);
        Assert.Contains("IAPPressed:com.zarnaagames.coinspack40000", GameAnalytics.designEvents);
        Assert.Contains("FacebookShare:Cancelled", GameAnalytics.designEvents);
        Assert.Contains("FacebookInvite:Cancelled", GameAnalytics.designEvents);
        Assert.Empty(Engine.Exceptions);
    }

    // Offline, the video and the refill ad are used up and not reloaded; the third reward comes through the launch ad's interstitial.
    [Fact]
    public void FreeCoinsThroughTheLaunchInterstitialStayInTheMenu()
    {
        // Shows the launch ad from the first launch on.
        Menu("\"EnableLaunchAdFromLaunchNumber\": 1");
        // Offline is set only around the presses and cleared in the finally.
        Environment.SetEnvironmentVariable("CHASE_OFFLINE", "1");
        try { Do("MainMenuNew.FreeCoinsButtonPressed", "wait 0.5", "FreeCoinsPanelScript.ShowVideo", "wait 0.1", "FreeCoinsPanelScript.ShowVideo", "wait 0.1", "FreeCoinsPanelScript.ShowVideo", "wait 0.1"); }
        finally { Environment.SetEnvironmentVariable("CHASE_OFFLINE", null); }
        // Three rewards of 1000 each: 5000 + 3000 = 8000.
        Assert.Equal(8000, Coins);
        Assert.True(Obj("freeCoinsPanel").activeInHierarchy);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RateUsAndSuggestions()
    {
        Menu();
        string printed = Do("MainMenuNew.RateUsButtonClick", "wait 1", "RateUsPanel.RateUsNow", "RateUsPanel.SendSuggestions", "RateUsPanel.RateUsPanelBackPressed", "wait 0.5",
            "open SuggestionsPanel", "SuggestionsPanel.SendSuggestions", "SuggestionsPanel.RateUsPanelBackPressed", "wait 0.5");
        Assert.Contains("OpenURL https://apps.example/details?id=com.example.racing", printed);
        Assert.Contains("OpenURL mailto:feedback@studio.example?subject=PoliceChaseDeathRace - Suggestion(Android)", printed);
        // Rating stores IS_RATED as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("IS_RATED"));
        Assert.False(Obj("rateUsPanel").activeSelf || Obj("SuggestionsPanel").activeSelf);
        Assert.True(Obj("mainMenuPanel").activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ExitPopupAfterTheTutorial()
    {
        Menu();
        // Before the tutorial is done, escape opens no exit popup.
        Do("key escape", "wait 0.5");
        Assert.False(Obj("exitPopupPanel").activeSelf);
        GeneralManager.instance.SetCurrentTutorialStep(TutorialManager.TUTORIAL_STEPS.TUTORIAL_DONE);
        Do("key escape", "wait 0.5", "MainMenuNew.ExitPopupNoButton", "wait 0.5");
        Assert.False(Obj("exitPopupPanel").activeSelf);
        int ads = PlayerPrefs.GetInt("InterstitialAdCounter");
        Do("key escape", "wait 0.5", "MainMenuNew.ExitPopupGetAFreeGame", "wait 1");
        // The free-game button adds exactly one to the interstitial counter.
        Assert.Equal(ads + 1, PlayerPrefs.GetInt("InterstitialAdCounter"));
        Do("MainMenuNew.ExitPopupYesButton");
        Assert.True(Application.QuitRequested);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CrossPromotionAdFromLoopback()
    {
        // Binding port 0 takes a free port from the system; the listener is stopped so
        // HttpListener can serve on that port.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
        free.Stop();
        var http = new HttpListener();
        http.Prefixes.Add(url);
        http.Start();
        // Only one BeginGetContext is made, so the server answers one request with these four
        // bytes and then closes it.
        http.BeginGetContext(r => { var c = http.EndGetContext(r); c.Response.OutputStream.Write(new byte[] { 137, 80, 78, 71 }); c.Response.Close(); }, null);
        // MoreGamesData is a JSON string inside the config, so its quotes are escaped twice; only
        // the Game2 image and link are given.
        Menu("\"MyGameSmallAd_Icon_Link\": \"\", \"MoreGamesData\": \"{\\\"Game2_Image\\\": \\\"" + url + "g.png\\\", \\\"Game2_Link\\\": \\\"https://apps.example/g2\\\"}\"");
        // Each frame sleeps 20 ms of real time so the download can finish within the 10 game
        // seconds.
        Game.RunUntil(() => { System.Threading.Thread.Sleep(20); return MyCustomAdManager.instance.IsMyAdReady(); }, 10f, "the more-games image");
        http.Stop();
        // No Game1 image was given, so its slot stays null.
        Assert.Null(GeneralManager.instance.MoreGamesImage1);
        Do("MainMenuNew.MoreGamesClicked");
        Assert.True(Obj("AdViewPanel").GetComponent<Image>().enabled && Obj("AdScreen").activeSelf);
        Assert.Contains("OpenURL https://apps.example/g2", Do("MyAdViewPanel.MyAdClicked"));
        Assert.False(Obj("AdScreen").activeSelf);
        Do("MainMenuNew.MoreGamesClicked", "key escape");
        // Escape closes the ad view and hides its screen.
        Assert.False(Obj("AdViewPanel").GetComponent<Image>().enabled || Obj("AdScreen").activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LootBoxesUnlockCountDownAndClaim()
    {
        Menu();
        // A gold box with a 60 s timer costing 5 keys goes in slot 0, a silver one with 30 s in
        // slot 1.
        LootBoxManager.instance.AddNewLootBox(new LootBoxManager.LootBoxInfo(LootBoxManager.LOOT_BOX_TYPE.LOOT_BOX_GOLD, 60, 5), 0);
        LootBoxManager.instance.AddNewLootBox(new LootBoxManager.LootBoxInfo(LootBoxManager.LOOT_BOX_TYPE.LOOT_BOX_SILVER, 30, 3), 1);
        GeneralManager.instance.SetTotalKeys(5); // exactly the cost of the first box
        Do("close mainMenuPanel", "open LootBoxesPanel", "wait 2");
        LootBox[] boxes = UnityEngine.Object.FindObjectsOfType<LootBox>();
        int left = int.Parse(boxes[0].timerText.text);
        // After the 2 s wait the gold timer reads 58 or 59.
        Assert.InRange(left, 58, 59);
        // The silver timer runs 30 below the gold one, e.g. 59 and 29.
        Assert.Equal(("5 Keys", (left - 30).ToString()), (boxes[0].costInKeys.text, boxes[1].timerText.text));
        Assert.True(boxes[2].emptySlotText.gameObject.activeSelf);
        Do("LootBox.LootBox_UnlockWithKeysPressed");
        // Unlocking with keys spends all 5 keys and unlocks the first box.
        Assert.Equal((0, LootBoxManager.LOOT_BOX_STATE.UNLOCKED), (GeneralManager.instance.GetTotalKeys(), boxes[0].state));
        Assert.True(boxes[0].claimButton.activeSelf);
        boxes[1].LootBox_UnlockWithVideoPressed();
        Do("wait 0.1");
        Assert.Equal(LootBoxManager.LOOT_BOX_STATE.UNLOCKED, boxes[1].state);
        // A claimed box returns to NONE within 2.1 s and hides its claim button.
        Do("LootBox.ClaimButtonPressed", "wait 2.1");
        Assert.Equal(LootBoxManager.LOOT_BOX_STATE.NONE, boxes[0].state);
        Assert.False(boxes[0].claimButton.activeSelf);
        Do("LootBoxesPanel.BackFromLootBoxesScreen", "wait 0.5");
        Assert.True(Obj("mainMenuPanel").activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CareerMissionsCompleteFromCounters()
    {
        Menu();
        // Twenty hay bundles meet the 20 target; 7 cones leave 20 − 7 = 13 to go.
        DataManager.instance.SetNumberOfHaybundlesRemoved(20);
        DataManager.instance.SetNumberOfConesHit(7);
        Do("close mainMenuPanel", "open CareerModePanel");
        Assert.Equal(("Level : 1", "Remove 20 hay bundles. 0 to go.", "Hit 20 cones. 13 to go."), (Text("levelText"), Text("activeMissionDes2"), Text("activeMissionDes1")));
        Assert.False(Obj("mission2Tick").activeSelf);
        // StartTimer checks the missions: the hay mission is ticked and its counter reset to 0.
        Do("close CareerModePanel", "MissionManager.StartTimer", "wait 0.1", "open CareerModePanel");
        Assert.True(Obj("mission2Tick").activeSelf);
        Assert.False(Obj("mission1Tick").activeSelf);
        Assert.Equal(0, DataManager.instance.GetNumberOfHaybundlesRemoved());
        DataManager.instance.SetNumberOfConesHit(20);
        DataManager.instance.SetNumberOfDrumsHit(30);
        Do("wait 0.1", "close CareerModePanel", "open CareerModePanel");
        // Twenty cones finish mission 1 and raise the level to 2; the next cone mission needs 30
        // and shows all 30 to go, so the counter starts again.
        Assert.Equal(("Level : 2", "Hit 30 cones. 30 to go."), (Text("levelText"), Text("activeMissionDes1")));
        Assert.Empty(Engine.Exceptions);
    }
}
