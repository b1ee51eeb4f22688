// Jobs 13, 14, 17, 18 and 19: dash-mode runs in the Ingame scene as the host composes it, from the countdown to game over.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Hunt = MainMenuNew.HuntModeType;
using Sub = MainMenuNew.SubGameMode;

/// <summary>
/// Every test rebuilds the game through Play, so static modes, prefs and gpc left by an earlier run
/// are overwritten before they are read.
/// </summary>
public class IngameTests
{
    /// <summary>
    /// Holds the controller of the latest Play; a second Play in one test replaces it, so later
    /// asserts read the new run.
    /// </summary>
    static GamePlayController gpc;

    // Leaves the modes as the menu's dash buttons do and loads Ingame; the countdown has begun on return.
    static void Play(Hunt hunt, Sub sub = Sub.ENDLESS_HUNT_MODE_DASH_MODE, Action setup = null, string remote = "{}", bool tutorialDone = true)
    {
        // The remote config text goes to a temporary file named by an environment variable before
        // the game starts, so the launch fetch reads it; the default "{}" overrides nothing.
        string file = System.IO.Path.GetTempFileName();
        System.IO.File.WriteAllText(file, remote);
        Environment.SetEnvironmentVariable("CHASE_REMOTE_CONFIG_FILE", file);
        Game.ToMainMenu();
        // Cleared once the menu is up, so a later start in the same process does not read this
        // file.
        Environment.SetEnvironmentVariable("CHASE_REMOTE_CONFIG_FILE", null);
        // Seeding after the menu means the Ingame scene draws the same random sequence on every
        // run.
        UnityEngine.Random.InitState(4);
        // Only ReviveIsFreeWhileTheTutorialRuns passes false, to keep the tutorial running.
        if (tutorialDone) GeneralManager.instance.SetCurrentTutorialStep(TutorialManager.TUTORIAL_STEPS.TUTORIAL_DONE);
        // Runs after the menu exists but before the modes are set and Ingame loads, so prefs and
        // bets set here are in place when the scene reads them.
        setup?.Invoke();
        MainMenuNew.currentMainGameMode = MainMenuNew.MainGameMode.DASH_MODE;
        MainMenuNew.currentSubGameMode = sub;
        MainMenuNew.currentHuntMode = hunt;
        // A few frames after the load let the scene build its objects before the controller is
        // read from GeneralManager.
        Engine.Run(() => SceneManager.LoadScene("Ingame"));
        Scenes.Run(0.04f);
        gpc = GeneralManager.instance.gamePlayController;
    }

    /// <summary>
    /// Gives the countdown at most 5 game seconds to clear its flag.
    /// </summary>
    static void Go() { Game.RunUntil(() => !UIControl.isCountdownGoingOn, 5f, "GO"); }
    static string Press(string command) { return Commands.Execute(command); }
    /// <summary>
    /// Joins names from the root down with slashes, so a Notification under PausePanel ends in
    /// "PausePanel/Notification"; Shown and Text match such suffixes.
    /// </summary>
    static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }
    /// <summary>
    /// FindObjectsOfType skips inactive objects by default, so this is true only for an active
    /// object.
    /// </summary>
    static bool Shown(string path) { return UnityEngine.Object.FindObjectsOfType<GameObject>().Any(g => Path(g.transform).EndsWith(path)); }
    /// <summary>
    /// First throws when no active Text matches, which fails the calling test.
    /// </summary>
    static string Text(string path) { return UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>().First(t => Path(t.transform).EndsWith(path)).text; }
    static Transform Car { get { return GameObject.Find("PlayerCar").transform; } }
    static PoliceAsPlayer Police { get { return Car.GetComponent<PoliceAsPlayer>(); } }
    /// <summary>
    /// Coins read GeneralManager's total; a fresh game starts with 5000, as the challenge, revive
    /// and game-over numbers below show.
    /// </summary>
    static int Coins { get { return GeneralManager.instance.GetTotalCoins(); } }

    // Steers at the taxi by tilting, or out of its way and brakes when ahead of it, as a player chasing it does, until the condition holds.
    static void Chase(Func<bool> until, string what)
    {
        // Both transforms are captured once, so the loop follows the same taxi for the whole
        // chase.
        Transform me = Car, taxi = UnityEngine.Object.FindObjectOfType<TaxiAsOpponent>().transform;
        Game.RunUntil(() =>
        {
            // The taxi's z is below the car's, so the police car has passed it.
            bool ahead = taxi.position.z < me.position.z;
            // Behind, the car aims at the taxi's x; ahead, it aims 12 to the other side of 0, e.g.
            // a taxi at x 3 gives a target of -9.
            float x = taxi.position.x + (ahead ? (taxi.position.x > 0f ? -12f : 12f) : 0f);
            // The tilt is the x gap over 10, clamped to ±0.1: a gap of 4 tilts 0.04, a gap of 30
            // tilts 0.1.
            Input.acceleration = new Vector3(Mathf.Clamp((x - me.position.x) / 10f, -0.1f, 0.1f), 0f, 0f);
            // The brake command is sent only when its state differs from ahead, so presses happen
            // when the car passes or falls behind.
            if (UIControl.isBrakesOn != ahead) Press((ahead ? "down" : "up") + " BrakePointerListener");
            return until();
        }, 60f, what);
        // Releasing the brake afterwards keeps the next steps from starting with it held.
        Press("up BrakePointerListener");
    }

    static void Die()
    {
        // With one point of health left, the run is expected to end within 3 game seconds; 0.1 s
        // more lets the end screens appear.
        Police.health = 1f;
        Game.RunUntil(() => GamePlayController.isGameEnded, 3f, "the end");
        Scenes.Run(0.1f);
    }

    [Fact]
    public void RunCountsDownThenDrivesWithTrafficScoreHelicopterAndChaseBadge()
    {
        Play(Hunt.POLICE_AS_PLAYER, setup: () => PlayerPrefs.SetInt("HuntModeBestScore_POLICE_AS_PLAYER", 300));
        Assert.True(Shown("CountDown_3") && UIControl.isCountdownGoingOn && !Shown("IngameMenu"));
        // After 1.1 s the countdown has moved from 3 to 2.
        Scenes.Run(1.1f);
        Assert.True(Shown("CountDown_2") && !Shown("CountDown_3"));
        Go();
        Assert.True(Shown("IngameMenu"));
        Assert.Equal("You", gpc.chaseUserName.text);
        // Holding a tilt of 0.1 for 3.5 s takes the car past x 20 at a shown speed of 210.
        Press("tilt 0.1");
        Scenes.Run(3.5f);
        Assert.Equal("210", gpc.speedText.text);
        Assert.True(Car.position.x > 20f);
        // The score is distance over 10 truncated, e.g. 735 units shows "73".
        Assert.Equal(((int)(GamePlayController.distanceTravelled / 10f)).ToString(), gpc.scoreText.text);
        Assert.Equal((300 - GamePlayController.levelScore_HUNTMODE).ToString(), gpc.chaseUserScore.text);
        Assert.Contains(gpc.trafficCars, t => t.activeSelf);
        Assert.Equal(UnityEngine.Object.FindObjectOfType<TaxiAsOpponent>().transform.position.z, gpc.helicoptor.transform.position.z);
        // The chase badge hides once the level score passes the stored best.
        Game.RunUntil(() => !gpc.chaseObject.activeSelf, 5f, "the best score passed");
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ManualAccelerationNeedsNitroAndBrakeAndArrowsSteer()
    {
        // Acceleration mode 0 is manual (the settings test labels it MANUAL) and steering mode 1
        // is the arrow buttons, so the car stands still until nitro is held.
        Play(Hunt.POLICE_AS_PLAYER, setup: () => { PlayerPrefs.SetInt("ACCELERATION_MODE", 0); PlayerPrefs.SetInt("STEERING_MODE", 1); });
        Go();
        Scenes.Run(1f);
        Assert.Equal("0", gpc.speedText.text);
        Assert.DoesNotContain(gpc.trafficCars, t => t.activeSelf);
        Press("down NitrousPointerListener");
        Scenes.Run(3.5f);
        Assert.Equal("210", gpc.speedText.text);
        Assert.Contains(gpc.trafficCars, t => t.activeSelf);
        Press("down BrakePointerListener");
        Scenes.Run(1f);
        // One second of braking takes 210 down to 21.
        Assert.Equal("21", gpc.speedText.text);
        Press("up BrakePointerListener");
        Press("down RightArrowInput");
        Scenes.Run(0.5f);
        Press("up RightArrowInput");
        float x = Car.position.x;
        Assert.True(x > 5f);
        // Left is driven through UIControl's methods, right through the pointer listener, so both
        // input paths are exercised.
        Press("UIControl.LeftArrowButtonPressed");
        Scenes.Run(0.3f);
        Press("UIControl.LeftArrowButtonRelesed");
        Assert.True(Car.position.x < x);
        Press("up NitrousPointerListener");
        // With nitro released the car coasts back to 0 within 3 s.
        Scenes.Run(3f);
        Assert.Equal("0", gpc.speedText.text);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PoliceRamsTheTaxiUntilItIsEliminatedHealedAndRespawned()
    {
        Play(Hunt.POLICE_AS_PLAYER);
        Go();
        Chase(() => TaxiAsOpponent.health < 100f, "a ram");
        // One ram costs the taxi 15, leaving 85 and a "-15" popup.
        Assert.Equal(85f, TaxiAsOpponent.health);
        Assert.Equal("-15", gpc.taxiHealthReducedTextList[0].text);
        // At 15 the next ram takes the taxi to 0.
        TaxiAsOpponent.health = 15f;
        float before = 0f;
        // Police health is recorded on each frame before the elimination, so before holds the
        // value just ahead of the heal.
        Chase(() => { if (gpc.enemiesEliminatedCount > 0) return true; before = Police.health; return false; }, "the elimination");
        // The heal is 20 capped at 100: 90 becomes 100, 70 becomes 90.
        Assert.Equal(Math.Min(before + 20f, 100f), Police.health);
        Assert.Equal(1, gpc.numOfSuspectsEliminated);
        Assert.Equal("1", gpc.enemiesEliminatedText.text);
        Assert.True(Shown("SuspectEliminatedPanel"));
        // The eliminated taxi is moved past z 2000 and back to 100 health 0.1 s later.
        Assert.True(UnityEngine.Object.FindObjectOfType<TaxiAsOpponent>().transform.position.z > 2000f);
        Scenes.Run(0.1f);
        Assert.Equal(100f, TaxiAsOpponent.health);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PoliceSteeringIntoAConeOnTheRoadCountsItForTheMissions()
    {
        Play(Hunt.POLICE_AS_PLAYER);
        Go();
        // Waits up to 45 s for a spawned cone, found by its clone name.
        Game.RunUntil(() => GameObject.Find("Cone(Clone)") != null, 45f, "a cone");
        Transform cone = GameObject.Find("Cone(Clone)").transform;
        Game.RunUntil(() =>
        {
            // Same clamped tilt as Chase, aimed at the cone's x; the fresh prefs start the cone
            // counter at 0, so 1 means this hit.
            Input.acceleration = new Vector3(Mathf.Clamp((cone.position.x - Car.position.x) / 10f, -0.1f, 0.1f), 0f, 0f);
            return DataManager.instance.GetNumberOfConesHit() == 1;
        }, 10f, "the cone hit");
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TaxiFleeingPoliceCountsOnePoliceEliminationAndHeals()
    {
        Play(Hunt.TAXI_AS_PLAYER);
        Go();
        TaxiAsPlayer taxi = Car.GetComponent<TaxiAsPlayer>();
        Game.RunUntil(() => taxi.health < 100f, 60f, "a crash or a ram");
        // Health after the first damage, to check the +20 heal capped at 100.
        float health = taxi.health;
        PoliceAsOpponent.health = 1f;
        Game.RunUntil(() => gpc.numOfPoliceEliminated > 0, 3f, "the police eliminated");
        Scenes.Run(1f);
        Assert.Equal(1, gpc.numOfPoliceEliminated);
        Assert.Equal("1", gpc.enemiesEliminatedText.text);
        Assert.Equal(Math.Min(health + 20f, 100f), taxi.health);
        // Above 90 means the police came back near full after elimination.
        Assert.True(PoliceAsOpponent.health > 90f);
        Assert.True(Shown("PoliceEliminatedPanel"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ChallengeTakesTheStakeAndPaysTwiceItOnAWinOrFails()
    {
        // A 1000 bet is taken on entry: 5000 − 1000 = 4000.
        Play(Hunt.POLICE_AS_PLAYER, Sub.CHALLENGE_MODE_DASH_MODE, () => GeneralManager.instance.currentBetAmount = GeneralManager.BET_AMOUNT.BET_AMOUNT_1000);
        Assert.Equal(4000, Coins);
        Go();
        // Ten health is less than one ram's 15, so the first hit wins.
        TaxiAsOpponent.health = 10f;
        Chase(() => GamePlayController.isGameEnded, "the win");
        Assert.Equal("Challenge Completed", gpc.challengeModeResultText.text);
        // A win pays twice the stake: 4000 + 2000 = 6000.
        Assert.Equal(6000, Coins);
        Scenes.Run(3.5f);
        Assert.Equal("Challenge Complete", Text("ChallengeTitle"));
        Assert.Equal("2000", Text("ChallengeReward"));
        Assert.False(Shown("RevivePanel"));

        // Play restarts the game on a new prefs file, so coins start at 5000 again: 5000 − 2000 =
        // 3000.
        Play(Hunt.POLICE_AS_PLAYER, Sub.CHALLENGE_MODE_DASH_MODE, () => GeneralManager.instance.currentBetAmount = GeneralManager.BET_AMOUNT.BET_AMOUNT_2000);
        Assert.Equal(3000, Coins);
        Go();
        Die();
        Assert.Equal("Challenge Failed", gpc.challengeModeResultText.text);
        Assert.Equal("Reward - 0", gpc.challengeModeRewardText.text);
        Scenes.Run(3.5f);
        Assert.Equal("Challenge Failed", Text("ChallengeTitle"));
        // A failed challenge pays nothing; coins stay at 3000.
        Assert.Equal(3000, Coins);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PauseResumesWithCountdownGivesCoinsForVideoOpensSettingsAndLeavesThroughAnInterstitial()
    {
        // A zero gap between interstitials lets leaving through the pause menu show one.
        Play(Hunt.POLICE_AS_PLAYER, remote: "{\"TimeDiffInTwoInterstitialAds\": 0}");
        Go();
        Press("key escape");
        Scenes.Run(0.5f);
        Assert.True(UIControl.isGamePaused && Shown("PausePanel") && !UIControl.isCountdownGoingOn);
        float distance = GamePlayController.distanceTravelled;
        Press("PausePanelScript.ShowVideoOnPauseMenu");
        Scenes.Run(0.5f);
        // The pause video pays 1000: 5000 + 1000.
        Assert.Equal(6000, Coins);
        Assert.Equal("1000 coins awarded", Text("PausePanel/Notification"));
        Press("PausePanelScript.SettingsClicked");
        Scenes.Run(0.5f);
        Assert.True(Shown("SettingsPanel") && !Shown("PausePanel"));
        Press("SettingsManager.SettingsBackPressed");
        Scenes.Run(0.5f);
        // Distance does not grow while paused, even through the settings screen.
        Assert.Equal(distance, GamePlayController.distanceTravelled);
        Press("UIControl.ResumeAfterPause");
        Scenes.Run(0.5f);
        // Resuming goes through the countdown again instead of starting at once.
        Assert.True(Shown("CountDown_3") && !Shown("PausePanel"));
        Go();
        Assert.False(UIControl.isGamePaused);
        Scenes.Run(1f);
        Assert.True(GamePlayController.distanceTravelled > distance);
        Press("UIControl.PauseGame");
        Scenes.Run(0.1f);
        int score = GamePlayController.levelScore_HUNTMODE;
        Press("UIControl.MainMenuAfterPause");
        Assert.True(Shown("BlackPanel"));
        Game.RunUntil(() => Application.loadedLevelName == "MainMenu", 2f, "the main menu");
        // Fresh prefs start best and total score at 0, so both equal this run's score.
        Assert.Equal(score, PlayerPrefs.GetInt("HuntModeBestScore_POLICE_AS_PLAYER"));
        Assert.Equal(score, PlayerPrefs.GetInt("TotalScore"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ReviveForRisingCoinsOrAVideoElseNoCoinsAndTheStore()
    {
        Play(Hunt.POLICE_AS_PLAYER);
        Go();
        Die();
        Assert.True(Shown("RevivePanel"));
        // Revive prices rise by 1000 per revive: 1000, then 2000, then 3000.
        Assert.Equal("1000", Text("RevivePanel/Bg/ReviveAmount"));
        Press("RevivePanel.ContinueForCoinsPressed");
        // Paying 1000 leaves 5000 − 1000 = 4000.
        Assert.Equal(4000, Coins);
        Scenes.Run(2f);
        // The game stays ended until its countdown finishes.
        Assert.True(Shown("CountDown_2") && GamePlayController.isGameEnded);
        Go();
        Assert.False(GamePlayController.isGameEnded);
        Assert.Equal(100f, Police.health);
        Die();
        Assert.Equal("2000", Text("RevivePanel/Bg/ReviveAmount"));
        // A video revive costs nothing, so coins stay 4000.
        Press("RevivePanel.WatchVideoAndContinue");
        Scenes.Run(0.5f);
        Go();
        Assert.False(GamePlayController.isGameEnded);
        Assert.Equal(4000, Coins);
        // A hundred coins cannot pay 3000, so the coin revive shows a notification.
        GeneralManager.instance.SetTotalCoins(100);
        Die();
        Assert.Equal("3000", Text("RevivePanel/Bg/ReviveAmount"));
        Press("RevivePanel.ContinueForCoinsPressed");
        Assert.Equal("No enough coins", Text("RevivePanel/Notification"));
        Press("RevivePanel.StoreButtonPressed");
        Scenes.Run(0.5f);
        Assert.True(Shown("FreeCoinsPanel") && GamePlayController.isGameEnded);
        Press("UIControl.BackFromGetCashScreen");
        Press("RevivePanel.CancelRevivePressed");
        Scenes.Run(0.5f);
        Press("GameOverScreenPanel.MainMenuButtonPressed");
        Game.RunUntil(() => Application.loadedLevelName == "MainMenu", 2f, "the main menu");
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ReviveIsFreeWhileTheTutorialRuns()
    {
        // With the tutorial still running, the revive panel shows its free variant.
        Play(Hunt.POLICE_AS_PLAYER, tutorialDone: false);
        Go();
        Die();
        Assert.True(Shown("RevivePanel/BgIfTutorialNotDone") && !Shown("RevivePanel/Bg"));
        Press("RevivePanel.ReviveIfTutorialIsNotDone");
        Go();
        Assert.False(GamePlayController.isGameEnded);
        // The free revive takes no coins and keeps the revive price at 1000.
        Assert.Equal(5000, Coins);
        Assert.Equal(1000, GeneralManager.instance.reviveAmount);
        Die();
        Press("RevivePanel.CancelRevivePressed");
        Scenes.Run(0.5f);
        GamePlayController ended = gpc;
        Press("GameOverScreenPanel.RestartButtonPressed");
        // A restart is seen as a different controller instance with its countdown running.
        Game.RunUntil(() => GeneralManager.instance.gamePlayController != ended && UIControl.isCountdownGoingOn, 2f, "the restart");
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void GameOverCreditsCoinsKeepsScoresPaysTheBonusVideoSharesAndAsksToRateEveryFourthGame()
    {
        Play(Hunt.POLICE_AS_PLAYER, setup: () => { PlayerPrefs.SetInt("EndOfSessionCounter", 3); PlayerPrefs.SetInt("TotalSuspectsEliminated", 5); PlayerPrefs.SetInt("TotalScore", 1000); },
            remote: "{\"Enable_GameOver_BonusCoins_VideoButton\": 1}");
        Go();
        TaxiAsOpponent.health = 15f;
        Chase(() => gpc.enemiesEliminatedCount > 0, "the elimination");
        Die();
        int score = GamePlayController.levelScore_HUNTMODE;
        Press("RevivePanel.CancelRevivePressed");
        Scenes.Run(0.5f);
        Assert.False(Shown("RevivePanel"));
        Assert.Equal("LEVEL SCORE:" + score, Text("LevelScore"));
        Assert.Equal("SUSPECTS ELIMINATED:1", Text("GenericGameOver/SuspectsEliminated"));
        // One elimination earns 150: 5000 + 150 = 5150.
        Assert.Equal("150", Text("EarnedCoins"));
        Assert.Equal(5150, Coins);
        Assert.Equal(score, PlayerPrefs.GetInt("HuntModeBestScore_POLICE_AS_PLAYER"));
        Assert.Equal(1000 + score, PlayerPrefs.GetInt("TotalScore"));
        Assert.Equal("Watch to earn 50% bonus extra", Text("BoosterText"));
        Press("GameOverScreenPanel.ShowAdForCoinBoost");
        Scenes.Run(0.5f);
        // The bonus video pays 50% of 150, i.e. 75: 5150 + 75 = 5225.
        Assert.Equal(5225, Coins);
        Assert.Equal("75 bonus coins awarded", Text("GameOverPanel/Notification"));
        Assert.False(Shown("VideoAdBooster"));
        Press("GameOverScreenPanel.TwitterShare");
        Press("GameOverScreenPanel.ShowFacebookShare");
        Press("GameOverScreenPanel.RestartButtonPressed");
        Scenes.Run(0.5f);
        Assert.True(Shown("RateUsPanel") && !Shown("GameOverPanel"));
        // The rate panel appears in place of a restart, so the scene stays Ingame.
        Assert.Equal("Ingame", Application.loadedLevelName);
        Assert.Empty(Engine.Exceptions);
    }
}
