/*
 * Runs the end-of-game screen. When enabled, it records play counters and analytics, adds the
 * game's score and coins to the saved totals, fills in the result texts for the current mode, and
 * subscribes to ad reward events. The end-screen buttons then pass through optional rate-us and
 * interstitial ad steps before loading the Ingame or MainMenu scene. The coin-boost and video
 * buttons show rewarded ads, and their rewards arrive through the subscribed handlers. OnDisable
 * removes those handlers and stops the fireworks, while Update keeps the ad indicators in step
 * with ad availability every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Firebase.RemoteConfig;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverScreenPanel : MonoBehaviour
{
    public GameObject genericGameOver;
    public GameObject gameOverForDashModeChallenge;
    public Image inPlayAdGOHidden;
    public GameObject videoButtonIndicator;
    public GameObject rateUsMenu;
    public Text earnedCoinsText;
    public Text levelScore;
    float coins;

    public Text suspectsEliminatedText;

    public GamePlayController gameController;

    public Text notificationText;

    public Text calculationText;
    public Text challengeRewardAmountText;
    public Text challengeTitleText;

    public GameObject blackPanel;

    public GameObject videoAdBooster;
    public GameObject videoAdBootsterVideoIndicator;
    public Text videoAdBoosterText;
    /// <summary>
    /// Coins computed for a non-challenge result; the bonus-coin handler derives its award from
    /// this value. It is only set in the non-challenge branch and otherwise keeps whatever value it
    /// held before.
    /// </summary>
    int earnedCoinsInThisGame;

    void OnEnable()
    {
        GoogleAnalyticsV4.instance.LogScreen("GameOver");
        // Forces a full garbage collection each time the panel is shown.
        GC.Collect();

        if (GeneralManager.instance.textureForIcon != null)
        {
            // Builds a sprite covering the whole texture, with its pivot at the bottom-left corner
            // given by Vector2.zero.
            Sprite sprite = Sprite.Create(GeneralManager.instance.textureForIcon, new Rect(0f, 0f, GeneralManager.instance.textureForIcon.width, GeneralManager.instance.textureForIcon.height), Vector2.zero);
            inPlayAdGOHidden.sprite = sprite;
        }

        // The indicators show when either a rewarded video or the fallback interstitial is ready,
        // matching the two ad paths the video buttons try.
        if (AdMob.instance.IsRewardedVideoLoaded() || AdMob.instance.IsInterstitialLoaded_ToRefillRewardedAds())
        {
            videoButtonIndicator.SetActive(true);
            videoAdBootsterVideoIndicator.SetActive(true);
        }
        else
        {
            videoButtonIndicator.SetActive(false);
            videoAdBootsterVideoIndicator.SetActive(false);
        }


        //-- INCREMENT GAMES COUNTER (SESSION COUNTER)
        PlayerPrefs.SetInt("EndOfSessionCounter", PlayerPrefs.GetInt("EndOfSessionCounter", 0) + 1);
        // D4 pads the counter to four digits, so the 7th game logs Game0007; values above 9999
        // print in full.
        GoogleAnalyticsV4.instance.LogEvent("GamePlayedCounter:Game" + PlayerPrefs.GetInt("EndOfSessionCounter", 0).ToString("D4"));

        // Must run after the increment above, since it reads the updated counter.
        LogFirebaseEvent_1st10Games();

        rateUsMenu.SetActive(false);

        earnedCoinsText.text = "0";
        SoundController.Static.BgSoundsObj.SetActive(false);
        SoundController.Static.BgSoundsObjPoliceChase.SetActive(false);

        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DASH_MODE)
        {
            PlayerPrefs.SetInt("GameCounter_DashMode", PlayerPrefs.GetInt("GameCounter_DashMode", 0) + 1);
            // Each event appends the mode's own game number and the suspects eliminated, both
            // padded to four digits, for example Game0012:0003.
            GoogleAnalyticsV4.instance.LogEvent("SuspectsRemovedInCurrentGame_DashMode:Game" + PlayerPrefs.GetInt("GameCounter_DashMode", 0).ToString("D4") + ":" + gameController.numOfSuspectsEliminated.ToString("D4"));

            if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE)
            {
                genericGameOver.SetActive(false);
                gameOverForDashModeChallenge.SetActive(true);
            }
            else
            {
                genericGameOver.SetActive(true);
                gameOverForDashModeChallenge.SetActive(false);
            }

        }
        else if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE)
        {
            genericGameOver.SetActive(true);
            gameOverForDashModeChallenge.SetActive(false);

            PlayerPrefs.SetInt("GameCounter_DeathMode", PlayerPrefs.GetInt("GameCounter_DeathMode", 0) + 1);
            GoogleAnalyticsV4.instance.LogEvent("SuspectsRemovedInCurrentGame_DeathMode:Game" + PlayerPrefs.GetInt("GameCounter_DeathMode", 0).ToString("D4") + ":" + gameController.numOfSuspectsEliminated.ToString("D4"));

        }

        // Any mode other than story mode takes the hunt-mode score path, dash and death modes
        // included.
        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.STORY_MODE)
        {
            if (MainMenuNew.currentWayMode == MainMenuNew.WAY.TWO_WAY)
            {
                // Two-way roads earn 1.5 times the base of distance/10; 1200 distance gives 180
                // instead of 120, and the int casts below drop any fraction.
                GeneralManager.instance.scoreAddition = (GamePlayController.distanceTravelled / 10f) * 1.5f;
            }
            else
            {
                GeneralManager.instance.scoreAddition = (GamePlayController.distanceTravelled / 10f) * 1f;
            }
            // PlayerPrefs.GetInt without a default returns 0 on first use, so the total starts
            // from zero.
            PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore") + (int)GeneralManager.instance.scoreAddition);

            levelScore.text = "LEVEL SCORE:" + ((int)GeneralManager.instance.scoreAddition).ToString();
        }
        else
        {
            PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore") + GamePlayController.levelScore_HUNTMODE);
            levelScore.text = "LEVEL SCORE:" + GamePlayController.levelScore_HUNTMODE.ToString();

            // The best score is kept separately for each hunt player type and only rises, because
            // it is replaced only when the new score is strictly greater.
            if (MainMenuNew.currentHuntMode == MainMenuNew.HuntModeType.POLICE_AS_PLAYER)
            {
                if (PlayerPrefs.GetInt("HuntModeBestScore_POLICE_AS_PLAYER", 0) < GamePlayController.levelScore_HUNTMODE)
                {
                    PlayerPrefs.SetInt("HuntModeBestScore_POLICE_AS_PLAYER", GamePlayController.levelScore_HUNTMODE);
                }
            }
            else if (MainMenuNew.currentHuntMode == MainMenuNew.HuntModeType.TAXI_AS_PLAYER)
            {
                if (PlayerPrefs.GetInt("HuntModeBestScore_TAXI_AS_PLAYER", 0) < GamePlayController.levelScore_HUNTMODE)
                {
                    PlayerPrefs.SetInt("HuntModeBestScore_TAXI_AS_PLAYER", GamePlayController.levelScore_HUNTMODE);
                }
            }
        }

        // Challenge games show only a win or fail title and a fixed reward label for the bet size;
        // this block adds no coins to the balance.
        if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE)
        {
            if (!gameController.isGameWon)
            {
                challengeRewardAmountText.text = "0000";
                challengeTitleText.text = "Challenge Failed";
            }
            else
            {
                challengeTitleText.text = "Challenge Complete";

                // The displayed reward doubles the bet, so the 1500 bet shows 3000; a bet outside
                // these three leaves the label's previous text.
                if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_1000)
                {
                    challengeRewardAmountText.text = "2000";
                }
                else if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_1500)
                {
                    challengeRewardAmountText.text = "3000";
                }
                else if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_2000)
                {
                    challengeRewardAmountText.text = "4,000";
                }


                // Range(1, 1000) with ints returns 1 to 999, so the first confetti plays on 499 of
                // the 999 values and the second on the other 500.
                if (UnityEngine.Random.Range(1, 1000) > 500)
                {
                    EpicVictoryEffectsManager.instance.EnableConfetti1Animation();
                }
                else
                {
                    EpicVictoryEffectsManager.instance.EnableConfetti2Animation();
                }
            }

        }
        else
        {
            // The label shows the formula using this game's count, for example 3 X 3 X 50 + 3 x
            // 100.
            suspectsEliminatedText.text = "SUSPECTS ELIMINATED:" + gameController.enemiesEliminatedCount.ToString();

            calculationText.text = gameController.enemiesEliminatedCount.ToString() + " X " + gameController.enemiesEliminatedCount.ToString() + " X 50 + " + gameController.enemiesEliminatedCount + " x 100";

            // Coins grow with the square of kills, n*n*50 + n*100; 3 eliminations give 450 + 300 =
            // 750, and 0 give 0.
            earnedCoinsInThisGame = gameController.enemiesEliminatedCount * gameController.enemiesEliminatedCount * 50 + gameController.enemiesEliminatedCount * 100;
            earnedCoinsText.text = earnedCoinsInThisGame.ToString();

            //Add all earned coins to main balance
            GeneralManager.instance.SetTotalCoins(GeneralManager.instance.GetTotalCoins() + earnedCoinsInThisGame);

            // With 0 coins, no resource event is logged and the booster button is not touched, so
            // it keeps its current active state.
            if (earnedCoinsInThisGame > 0)
            {
                if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE)
                {
                    GoogleAnalyticsV4.instance.LogResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Earn", "EndlessDeathModeGameOver", "Coins", earnedCoinsInThisGame);
                }
                else if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DASH_MODE)
                {
                    GoogleAnalyticsV4.instance.LogResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Earn", "EndlessDashModeGameOver", "Coins", earnedCoinsInThisGame);
                }


                // The button appears only when the remote flag equals 1, and its label shows the
                // remote bonus percentage.
                if (earnedCoinsInThisGame > 0 && FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("Enable_GameOver_BonusCoins_VideoButton") == 1)
                {
                    videoAdBooster.SetActive(true);
                    videoAdBoosterText.text = "Watch to earn " + (int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("GameOver_BonusCoins_Percent") + "% bonus extra";
                }
                else
                {
                    videoAdBooster.SetActive(false);
                }
            }



            // Fireworks play if at least one enemy or one police unit was eliminated, using the
            // same near-even random split as the confetti.
            if ((gameController.enemiesEliminatedCount > 0) || (gameController.numOfPoliceEliminated > 0))
            {
                if (UnityEngine.Random.Range(1, 1000) > 500)
                {
                    EpicVictoryEffectsManager.instance.EnableFireworks1Animation();
                }
                else
                {
                    EpicVictoryEffectsManager.instance.EnableFireworks2Animation();
                }
            }
        }

        // Score posting runs for every mode, after the saved totals above have been updated.
        GeneralManager.instance.PostScoreToGPGS();

        notificationText.gameObject.SetActive(false);


        // Paired with the removals in OnDisable; without them, each re-enable would add another
        // handler and the reward messages would run more than once.
        AdMob.CoinAwarded += CoinAwardNow;
        AdMob.AwardGameOverCoinBooster += AwardGameOverCoinBooster;

        // Marks that at least one game has ended; this line only ever sets the value to 1.
        PlayerPrefs.SetInt("IsAtLeastOneGameOver", 1);
    }

    public void ShowAdForCoinBoost()
    {
        // The rewarded video is tried first, then the interstitial used to refill rewarded ads;
        // the coins themselves are added in AwardGameOverCoinBooster, not here. When neither ad is
        // ready, only the reason is logged, split by network reachability.
        if (AdMob.instance.IsRewardedVideoLoaded())
        {
            AdMob.instance.ShowRewardBasedVideo(AdMob.REWARD_TYPE.GAME_OVER_COIN_BOOST);

            GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:Playing:Internet Available");
            GoogleAnalyticsV4.instance.LogEvent("RewardedAdShownAtPlacement:VideoButtonOnEndMenu");
        }
        else if (AdMob.instance.IsInterstitialLoaded_ToRefillRewardedAds())
        {
            AdMob.instance.ShowInterstitial_ToRefillRewardedAds(AdMob.REWARD_TYPE.GAME_OVER_COIN_BOOST);

            GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:Playing:Internet Available");
            GoogleAnalyticsV4.instance.LogEvent("InterstitialAd_For_Reward_ShownAtPlacement:VideoButtonOnEndMenu");
        }
        else if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:NotAvailable:Internet not Available");
        }
        else
        {
            GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:NotAvailable:Internet Available");
        }

        SoundController.Static.PlayClickSound();
    }

    public void SendInviteAsync()
    {
        GeneralManager.instance.ShowGenericShare();
    }

    void LogFirebaseEvent_1st10Games()
    {
        // Logs a distinct event for each of the first ten games only; a counter of 0 or above 10
        // logs nothing.
        int sessionCounter = PlayerPrefs.GetInt("EndOfSessionCounter", 0);

        if (sessionCounter == 1)
        {
            GoogleAnalyticsV4.instance.LogFirebaseEvent("GamePlayedCounter_1");
        }
        else if (sessionCounter == 2)
        {
            GoogleAnalyticsV4.instance.LogFirebaseEvent("GamePlayedCounter_2");
        }
        else if (sessionCounter == 3)
        {
            GoogleAnalyticsV4.instance.LogFirebaseEvent("GamePlayedCounter_3");
        }
        else if (sessionCounter == 4)
        {
            GoogleAnalyticsV4.instance.LogFirebaseEvent("GamePlayedCounter_4");
        }
        else if (sessionCounter == 5)
        {
            GoogleAnalyticsV4.instance.LogFirebaseEvent("GamePlayedCounter_5");
        }
        else if (sessionCounter == 6)
        {
            GoogleAnalyticsV4.instance.LogFirebaseEvent("GamePlayedCounter_6");
        }
        else if (sessionCounter == 7)
        {
            GoogleAnalyticsV4.instance.LogFirebaseEvent("GamePlayedCounter_7");
        }
        else if (sessionCounter == 8)
        {
            GoogleAnalyticsV4.instance.LogFirebaseEvent("GamePlayedCounter_8");
        }
        else if (sessionCounter == 9)
        {
            GoogleAnalyticsV4.instance.LogFirebaseEvent("GamePlayedCounter_9");
        }
        else if (sessionCounter == 10)
        {
            GoogleAnalyticsV4.instance.LogFirebaseEvent("GamePlayedCounter_10");
        }
    }

    private void changeCoinText(float newValue)
    {
        // Mathf.RoundToInt rounds to the nearest whole number, sending halves to the even
        // neighbour, so 2.5 shows 2.
        earnedCoinsText.text = string.Empty + Mathf.RoundToInt(newValue);
        SoundController.Static.playCoinHit();
    }

    void OnDisable()
    {
        // Removing the same handlers added in OnEnable keeps exactly one subscription for each
        // period the panel is enabled.
        AdMob.CoinAwarded -= CoinAwardNow;
        AdMob.AwardGameOverCoinBooster -= AwardGameOverCoinBooster;

        EpicVictoryEffectsManager.instance.DisableFireworks1Animation();
        EpicVictoryEffectsManager.instance.DisableFireworks2Animation();
    }

    IEnumerator RestartOnEndMenuPressed()
    {
        // Unlike the main menu path, restarting forces a garbage collection first.
        GC.Collect();

        // An interstitial is attempted only when the remote switch equals 1, the remote start
        // count is at most the number of games played, and an ad is loaded; with a start count of
        // 3, the second game loads the scene directly. Every path turns on the black panel first.
        if (FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("Enable_GameOver_InterstitialAds") == 1)
        {
            if (FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("EnableGameOverInterstitialAdsFromGameCounter") <= PlayerPrefs.GetInt("EndOfSessionCounter", 0))
            {
                if (GeneralManager.instance.IsInterstitialLoaded())
                {
                    blackPanel.SetActive(true);

                    GoogleAnalyticsV4.instance.LogEvent("InterstitialAdShownAtPlacement:RestartButtonOnEndMenu");
                    GeneralManager.instance.ShowInterstitial(AdMob.NEXT_STATE_AFTER_INTERSTITIAL.INGAME_SCENE);
                }
                else
                {
                    blackPanel.SetActive(true);
                    SceneManager.LoadScene("Ingame");
                }
            }
            else
            {
                blackPanel.SetActive(true);
                SceneManager.LoadScene("Ingame");
            }
        }
        else
        {
            blackPanel.SetActive(true);
            SceneManager.LoadScene("Ingame");
        }

        SoundController.Static.PlayClickSound();

        // StartCoroutine runs the body up to this yield at once, so the scene load or ad starts in
        // the same frame as the button press.
        yield return null;
    }

    IEnumerator MainMenuOnEndMenuPressed()
    {
        if (FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("Enable_GameOver_InterstitialAds") == 1)
        {
            if (FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("EnableGameOverInterstitialAdsFromGameCounter") <= PlayerPrefs.GetInt("EndOfSessionCounter", 0))
            {
                if (GeneralManager.instance.IsInterstitialLoaded())
                {
                    blackPanel.SetActive(true);

                    GoogleAnalyticsV4.instance.LogEvent("InterstitialAdShownAtPlacement:MainMenuButtonOnEndMenu");
                    GeneralManager.instance.ShowInterstitial(AdMob.NEXT_STATE_AFTER_INTERSTITIAL.MAIN_MENU_SCENE);
                }
                else if (MyCustomAdManager.instance.IsMyAdReady())
                {
                    blackPanel.SetActive(true);
                    MyCustomAdManager.instance.ShowMyAd(MyCustomAdManager.AD_PLACEMENT.GAME_OVER);
                }
                else
                {
                    blackPanel.SetActive(true);
                    SceneManager.LoadScene("MainMenu");
                }
            }
            else
            {
                blackPanel.SetActive(true);
                SceneManager.LoadScene("MainMenu");
            }
        }
        else
        {
            blackPanel.SetActive(true);
            SceneManager.LoadScene("MainMenu");
        }

        SoundController.Static.PlayClickSound();

        yield return null;
    }

    public void PlayRemoveAnim()
    {
        // Both end-screen buttons call this before choosing their next step, so the exit animation
        // plays even when rate-us is shown.
        StartCoroutine(StartRemovePanel());
    }

    IEnumerator StartRemovePanel()
    {
        genericGameOver.GetComponent<TweensUI>().PlayRemoveAnim();

        // Deactivation after 0.3 seconds of scaled time triggers OnDisable, and coroutines running
        // on this object stop with it.
        yield return new WaitForSeconds(0.3f);
        gameObject.SetActive(false);
    }

    public void TwitterShare()
    {
        GeneralManager.instance.ShareOnTwitter();

        GoogleAnalyticsV4.instance.LogEvent("EndGame_UI_CLICK:TwitterShare");
    }

    public void ShowFacebookShare()
    {
        GeneralManager.instance.ShowFacebookShare(null);
        GoogleAnalyticsV4.instance.LogEvent("EndGame_UI_CLICK:ShowFacebookShare");
        SoundController.Static.PlayClickSound();

    }

    public void MainMenuButtonPressed()
    {
        // Stores 1 for the main menu button; the restart button stores 2 under the same key.
        PlayerPrefs.SetInt("ButtonPressed1", 1);
        GoogleAnalyticsV4.instance.LogEvent("EndGame_UI_CLICK:MainMenu");

        PlayRemoveAnim();


        if (Application.internetReachability != NetworkReachability.NotReachable)
        {

            // Rate-us replaces the scene change when the device is online, the game count is a
            // multiple of 4 (4, 8, 12 and so on), the player has not rated, and total kills reach
            // the remote threshold.
            if ((PlayerPrefs.GetInt("EndOfSessionCounter", 0) % 4 == 0) && PlayerPrefs.GetInt("IS_RATED", 0) == 0 && ((PlayerPrefs.GetInt("TotalSuspectsEliminated", 0)) >= FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("Rate_Us_Shown_After_Kills")))
            {
                // In this branch neither coroutine is started, so this method loads no scene.
                rateUsMenu.SetActive(true);
            }
            else
            {
                StartCoroutine(MainMenuOnEndMenuPressed());
            }

        }
        else
        {
            StartCoroutine(MainMenuOnEndMenuPressed());
        }

        SoundController.Static.PlayClickSound();
    }

    public void RestartButtonPressed()
    {
        Debug.LogError("RestartButtonPressed 1:" + PlayerPrefs.GetInt("EndOfSessionCounter", 0));
        PlayerPrefs.SetInt("ButtonPressed1", 2);
        GoogleAnalyticsV4.instance.LogEvent("EndGame_UI_CLICK:Restart");

        PlayRemoveAnim();


        if (Application.internetReachability != NetworkReachability.NotReachable)
        {

            // Same rate-us test as the main menu button; when it fails or the device is offline,
            // the restart coroutine runs instead.
            if ((PlayerPrefs.GetInt("EndOfSessionCounter", 0) % 4 == 0) && (PlayerPrefs.GetInt("IS_RATED", 0) == 0) && (PlayerPrefs.GetInt("TotalSuspectsEliminated", 0)) >= FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("Rate_Us_Shown_After_Kills"))
            {
                rateUsMenu.SetActive(true);
            }
            else
            {
                StartCoroutine(RestartOnEndMenuPressed());
            }

        }
        else
        {
            StartCoroutine(RestartOnEndMenuPressed());
        }

        SoundController.Static.PlayClickSound();
    }

    private void AwardGameOverCoinBooster(object obj, EventArgs args)
    {
        // The bonus is a truncated percentage of this game's coins; 750 coins at 50 percent gives
        // 375, and 0 earned coins give 0.
        int percentOfCoins = (int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("GameOver_BonusCoins_Percent");
        int awardedCoins = (int)((float)earnedCoinsInThisGame * (((float)percentOfCoins) / 100f));

        GeneralManager.instance.SetTotalCoins(GeneralManager.instance.GetTotalCoins() + awardedCoins);
        EpicVictoryEffectsManager.instance.StartCoinFallingAnimation();

        notificationText.gameObject.SetActive(true);
        notificationText.text = awardedCoins.ToString() + " bonus coins awarded";

        // Hiding the booster button after the award means it cannot be pressed again until a later
        // enable shows it.
        videoAdBooster.SetActive(false);

        GoogleAnalyticsV4.instance.LogFirebaseEvent("GameOver_BonusCoins_Availed");
    }

    private void CoinAwardNow(object obj, EventArgs args)
    {
        notificationText.gameObject.SetActive(true);
        // The message text comes from the event sender's ToString, not from the EventArgs.
        notificationText.text = obj.ToString() + " coins awarded";
    }

    public void MyGameClicked()
    {
        SoundController.Static.PlayClickSound();
        // The destination link is read from remote config at click time.
        Application.OpenURL(FirebaseRemoteConfigManager.instance.GetRemoteConfigStringVal("MyGameSmallAd_Click_Link"));
        GoogleAnalyticsV4.instance.LogEvent("EndGame_UI_CLICK:MyGame");
    }

    public void VideoAdButtonPressed()
    {
        if (AdMob.instance.IsRewardedVideoLoaded())
        {
            // Same ad order as ShowAdForCoinBoost but with the COINS reward type, and a click
            // event is logged whatever the outcome.
            AdMob.instance.ShowRewardBasedVideo(AdMob.REWARD_TYPE.COINS);

            GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:Playing:Internet Available");
            GoogleAnalyticsV4.instance.LogEvent("RewardedAdShownAtPlacement:VideoButtonOnEndMenu");
        }
        else if (AdMob.instance.IsInterstitialLoaded_ToRefillRewardedAds())
        {
            AdMob.instance.ShowInterstitial_ToRefillRewardedAds(AdMob.REWARD_TYPE.COINS);

            GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:Playing:Internet Available");
            GoogleAnalyticsV4.instance.LogEvent("InterstitialAd_For_Reward_ShownAtPlacement:VideoButtonOnEndMenu");
        }
        else if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:NotAvailable:Internet not Available");
        }
        else
        {
            GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:NotAvailable:Internet Available");
        }

        GoogleAnalyticsV4.instance.LogEvent("EndGame_UI_CLICK:VideoPressed");
        SoundController.Static.PlayClickSound();
    }

    void Update()
    {
        // PingPong moves from 0 to 0.15 and back at 0.25 per second, so the scale swings between 1
        // and 1.15 over a 1.2 second cycle.
        float scaleWH = 1f + Mathf.PingPong(Time.time * 0.25f, 0.15f);
        inPlayAdGOHidden.transform.localScale = new Vector3(scaleWH, scaleWH, scaleWH);

        // Rechecked every frame so the indicators appear once an ad finishes loading after the
        // panel opened.
        if (AdMob.instance.IsRewardedVideoLoaded() || AdMob.instance.IsInterstitialLoaded_ToRefillRewardedAds())
        {
            videoButtonIndicator.SetActive(true);
            videoAdBootsterVideoIndicator.SetActive(true);
        }
        else
        {
            videoButtonIndicator.SetActive(false);
            videoAdBootsterVideoIndicator.SetActive(false);
        }
    }
}
