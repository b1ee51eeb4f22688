/*
 * Runs the game's main menu scene: it opens and closes the menu panels, stores the chosen game
 * mode in static fields, unlocks levels, and loads the "Ingame" scene. The Play button goes
 * through EndlessHuntModeSelection_DEATH_MODE and SelectPlayerAsPolice to the level selection
 * panel. A level click then calls StartLoading, which starts an async load that is held back from
 * activating. Update fills a time-driven progress bar and then calls GoButtonOnLoadingPressed,
 * which lets the scene switch. Snow and Dessert are bought with coins through the buy popup, and
 * Highway is unlocked through a rewarded ad event from AdMob; unlock states are kept in
 * PlayerPrefs.
 */
using GameAnalyticsSDK;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Escape key handling is done by polling in Update, not by the panels themselves.
/// </summary>
public class MainMenuNew : MonoBehaviour
{
    // this is used to display ad on main menu without sound
    public GameObject myGameToPromote;

    // loading progress bar
    private bool showLoading;
    /// <summary>
    /// Update advances its fillAmount by elapsed time while showLoading is set; it is not tied to
    /// the async operation's progress.
    /// </summary>
    public Image myLoadingProgressBar;

    // panels
    public GameObject mainMenuPanel, dashModeSubSelectionPanel,
        levelSelectionPanel, loadingPanel, freeCoinsPanel, buyLevelPopup, dailyBonusPanel;

    /// <summary>
    /// Static fields belong to the type, not to this instance, so these values stay readable after
    /// the Ingame scene replaces the menu.
    /// </summary>
    public static MainGameMode currentMainGameMode; // this is for quick race mode
    public static WAY currentWayMode; // this is fo quick race mode
    /// <summary>
    /// Starts as NONE; StartLoading tests it to decide whether to show the hunt mode intro on the
    /// loading panel.
    /// </summary>
    public static SubGameMode currentSubGameMode = SubGameMode.NONE;
    public static HuntModeType currentHuntMode = HuntModeType.NONE;


    /// <summary>
    /// Both endless hunt selections set ONE_WAY; nothing in this class sets TWO_WAY.
    /// </summary>
    public enum WAY
    {
        ONE_WAY, TWO_WAY
    }


    /// <summary>
    /// SelectPlayerAsRobber sets TAXI_AS_PLAYER and SelectPlayerAsPolice sets POLICE_AS_PLAYER.
    /// </summary>
    public enum HuntModeType
    {
        POLICE_AS_PLAYER, TAXI_AS_PLAYER, NONE
    }

    public enum SubGameMode
    {
        /// <summary>
        /// The DASH_MODE entries are paired with MainGameMode.DASH_MODE and the DEATH_MODE entries
        /// with MainGameMode.DEATH_MODE by the selection handlers below.
        /// </summary>
        CHALLENGE_MODE_DASH_MODE, ENDLESS_HUNT_MODE_DASH_MODE, MULTIPLAYER,
        CHALLENGE_MODE_DEATH_MODE, ENDLESS_HUNT_MODE_DEATH_MODE, DOUBLE_ATTACK_DEATH_MODE, MULTIPLAYER_DEATH_MODE, NONE,
        // Modes of other versions of the game that scripts still test for; nothing here selects them.
        NORMAL, ENDLESS_HUNT_MODE_COINS, ENDLESS_CHASE_MODE_RACE_MODE, OPEN_WORLD_MODE
    }

    public enum MainGameMode
    {
        QUICK_RACE, DASH_MODE, DEATH_MODE,
        // Modes of other versions of the game that scripts still test for; nothing here selects them.
        ESCAPE_MODE, STORY_MODE, TIME_TRIAL_MODE, COIN_MODE, CHALLENGE_MODE
    }


    // this is exit popup panel
    public GameObject exitPopupPanel, exitBG;

    // betselection panle for challange mode
    public GameObject betSelectionPanelForChallengeMode;

    // settings panel
    public GameObject settingsPanel;

    //rate us panel
    public GameObject rateUsPanel;

    /// <summary>
    /// Puts the menu in its opening state. Unity calls OnEnable before the first Start, so these
    /// panel states are applied after the event subscriptions.
    /// </summary>
    private void Start()
    {
        // to be on risk side
        // initialise
        showLoading = false;
        // Update adds to this value, so it must begin at zero for the bar and percentage to start
        // empty.
        myLoadingProgressBar.fillAmount = 0;
        mainMenuPanel.SetActive(true);
        levelSelectionPanel.SetActive(false);
        loadingPanel.SetActive(false);
        freeCoinsPanel.SetActive(false);

    }

    /// <summary>
    /// Forwards the awarded coin count to the free coins panel without this class knowing which
    /// component shows it.
    /// </summary>
    public void ShowCoinAwardedNotification(int coins)
    {
        // The message goes to every component on the free coins panel and its children that has a
        // method with this name.
        freeCoinsPanel.BroadcastMessage("ShowCoinAwardedNotification", coins);
    }

    /// <summary>
    /// Subscribes to three static AdMob events each time the menu is enabled; OnDisable removes the
    /// same three, so re-enabling adds no second copy and a disabled menu gets no callbacks.
    /// </summary>
    void OnEnable()
    {
        //for ads
        AdMob.ShowBGForAd += ShowBGImageForAd;
        AdMob.RemoveBGForAd += RemoveBGImageForAd;
        AdMob.UnlockHighwayLevel += UnlockHighwayLevel; 

        // This component must sit on a UI object with a RectTransform; its rect size is stored in
        // GeneralManager for other code to read.
        RectTransform myRecT = this.GetComponent<RectTransform>();
        GeneralManager.instance.canvasUIRectWidth = myRecT.rect.width;
        GeneralManager.instance.canvasUIRectHeight = myRecT.rect.height;

        if (GeneralManager.instance.textureForIcon != null)
        {
            // The rect covers the whole texture and the pivot (0,0) is its bottom-left corner; for
            // example, a 512x256 texture gives a sprite rect of (0,0,512,256).
            Sprite mySprite = Sprite.Create(GeneralManager.instance.textureForIcon,
                new Rect(0.0f, 0.0f, GeneralManager.instance.textureForIcon.width, GeneralManager.instance.textureForIcon.height), new Vector2(0, 0));
            myGameToPromote.GetComponent<Image>().sprite = mySprite;

            PlayerPrefs.SetInt("IsThisInPlay", 0);

        }

        // The banner is requested every time the menu is enabled, including on return from the
        // game scene.
        AdMob.instance.ShowBanner();

        // sessionCounter stays 0 and "D4" pads it to four digits, so the event is
        // GamePlayedCounter:Game0000, logged only while EndOfSessionCounter is 0 or unset.
        int sessionCounter = 0;
        if (PlayerPrefs.GetInt("EndOfSessionCounter", 0) == 0)
        {
            
            GoogleAnalyticsV4.instance.LogEvent("GamePlayedCounter:Game" + sessionCounter.ToString("D4"));
        }
    }

    /// <summary>
    /// Settings open only after the whole tutorial is done; otherwise a notice is shown and the
    /// method returns before the click sound.
    /// </summary>
    public void ShowSettingsScreen()
    {
        if (!GeneralManager.instance.IsEntireTutorialDone())
        {
            mainMenuPanelNotificationText.gameObject.SetActive(true);
            mainMenuPanelNotificationText.text = "Please finish tutorial first.";

            return;
        }

        // The main panel leaves through its own animation while the settings panel is switched on.
        mainMenuPanel.GetComponent<MainMenuPanel>().PlayRemoveAnim();

        settingsPanel.SetActive(true);

        SoundController.Static.PlayClickSound();
    }

   


    public void ShowShopScreen()
    { 
      
    }

    /// <summary>
    /// Shown by GoButtonOnLoadingPressed once the scene is allowed to activate.
    /// </summary>
    public GameObject levelLoadingText;
    /// <summary>
    /// Switched on and off by the AdMob ShowBGForAd and RemoveBGForAd events.
    /// </summary>
    public GameObject bgForAd;
    public Text mainMenuPanelNotificationText, levelSelectionPanelNotificationText;
    /// <summary>
    /// UnlockHighway recolours this button and hides its child objects.
    /// </summary>
    public GameObject highwayLevelButton;
    public GameObject goButtonFignerClickGO;

   

    /// <summary>
    /// The city level has no unlock check and always starts loading.
    /// </summary>
    public void CityLevelClicked()
    {
        LevelManager.instance.currentLevel = LevelManager.Level.LEVEL_CITY;

        // The PlayerPrefs flag is written after logging and persists between sessions, so both
        // first-launch events are sent only on the first press ever.
        if (PlayerPrefs.GetInt("FirstLaunch_CityLevelPressed", 0) == 0)
        {
            GoogleAnalyticsV4.instance.LogFirebaseEvent("FirstLaunch_CityLevelPressed");
            GoogleAnalyticsV4.instance.LogEvent("FirstLaunch_CityLevelPressed");
            PlayerPrefs.SetInt("FirstLaunch_CityLevelPressed", 1);

        }

        StartLoading();
    }


    /// <summary>
    /// Sets the button image to white and hides every child of the button; it changes only the
    /// visuals and stores nothing.
    /// </summary>
    public void UnlockHighway()
    {
        highwayLevelButton.GetComponent<Image>().color = Color.white;
        // Runs over childCount at call time, so it hides whatever children exist, including none.
        for (int i = 0; i < highwayLevelButton.transform.childCount; i++)
        {
            highwayLevelButton.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Handler for AdMob.UnlockHighwayLevel, raised after the rewarded flow requested in
    /// HighwayLevelClicked. It stores the flag that HighwayLevelClicked checks and tells the player
    /// on the level selection panel.
    /// </summary>
    private void UnlockHighwayLevel(object obj, EventArgs args)
    {
        UnlockHighway();

        PlayerPrefs.SetInt("HighWayLevelUnlocked", 1);

        GoogleAnalyticsV4.instance.LogEvent("HighwayLevelUnlocked");

        levelSelectionPanelNotificationText.text = "Highway level unlocked.";
        levelSelectionPanelNotificationText.gameObject.SetActive(true);
    }

    /// <summary>
    /// If Highway is already unlocked, it loads; if not, it tries a rewarded video, then an
    /// interstitial that stands in for it, and otherwise shows "No Video Available". This method
    /// never sets the unlock flag itself; that happens later through UnlockHighwayLevel.
    /// </summary>
    public void HighwayLevelClicked()
    {
        if (PlayerPrefs.GetInt("HighWayLevelUnlocked", 0) == 1)
        {
            LevelManager.instance.currentLevel = (LevelManager.Level)LevelManager.Level.LEVEL_HIGHWAY;

            GoogleAnalyticsV4.instance.LogEvent("LevelSelection:HighwayPressed");

            StartLoading();
        }
        else
        {
            // The reward type tells AdMob which reward to grant when the video ends.
            if (AdMob.instance.IsRewardedVideoLoaded())
            {
                // ad for reward
                AdMob.instance.ShowRewardBasedVideo(AdMob.REWARD_TYPE.UNLOCK_HIGHWAY_LEVEL);

                // analytics
                GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:Playing:Internet Available");
                GoogleAnalyticsV4.instance.LogEvent("RewardedAdShownAtPlacement:UnlockHighwayLevel");
            }
            else if (AdMob.instance.IsInterstitialLoaded_ToRefillRewardedAds())
            {
                // ad to refill rewarded ad
                AdMob.instance.ShowInterstitial_ToRefillRewardedAds(AdMob.REWARD_TYPE.UNLOCK_HIGHWAY_LEVEL);

                // analytics
                GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:Playing:Internet Available");
                GoogleAnalyticsV4.instance.LogEvent("InterstitialAd_For_Reward_ShownAtPlacement:UnlockHighwayLevel");
            }
            else
            {
                levelSelectionPanelNotificationText.text = "No Video Available";
                levelSelectionPanelNotificationText.gameObject.SetActive(true);

                // Reachability only picks which analytics event records the failure; the player
                // sees the same message either way.
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:NotAvailable:Internet not Available");
                }
                else
                {
                    GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:NotAvailable:Internet Available");
                }
            }
        }
    }

    /// <summary>
    /// These flags record which locked level opened the buy popup, and BuyPopupBuy reads them. Each
    /// click handler clears both and then sets at most one, so only the last clicked level can be
    /// bought.
    /// </summary>
    private bool snowLevelClicked = false, dessertLevelClicked = false;
    /// <summary>
    /// If Snow is unlocked, it loads. If not, the buy popup opens when the coins cover the remote
    /// config cost, and the free coins panel opens when they do not. For example, with a cost of
    /// 500 and 450 coins, the free coins panel opens.
    /// </summary>
    public void SnowLevelClicked()
    {
        snowLevelClicked = false;
        dessertLevelClicked = false;

        if (PlayerPrefs.GetInt("SnowLevelUnlocked", 0) == 1)
        {
            LevelManager.instance.currentLevel = LevelManager.Level.LEVEL_SNOW;

            GoogleAnalyticsV4.instance.LogEvent("LevelSelection:SnowLevelPressed");

            StartLoading();
        }
        else
        {
            // The cost is read from remote config on each click, not cached.
            if (GeneralManager.instance.GetTotalCoins() >= FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("Snow_Level_Unlock_Cost"))
            {
                buyLevelPopup.SetActive(true);

                snowLevelClicked = true;
            }
            else
            {
                FreeCoinsButtonPressed();
            }

        }
    }

    /// <summary>
    /// Same flow as SnowLevelClicked, with the Dessert PlayerPrefs key and cost key.
    /// </summary>
    public void DessertLevelClicked()
    {
        snowLevelClicked = false;
        dessertLevelClicked = false;

        if (PlayerPrefs.GetInt("DessertLevelUnlocked", 0) == 1)
        {
            LevelManager.instance.currentLevel = LevelManager.Level.LEVEL_DESSERT;

            GoogleAnalyticsV4.instance.LogEvent("LevelSelection:DessertLevelPressed");

            StartLoading();
        }
        else
        {
            if (GeneralManager.instance.GetTotalCoins() >= FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("Dessert_Level_Unlock_Cost"))
            {
                buyLevelPopup.SetActive(true);

                dessertLevelClicked = true;
            }
            else
            {
                FreeCoinsButtonPressed();
            }
        }
    }


    /// <summary>
    /// Closes the popup without buying; the snow/dessert flags are left set until the next level
    /// click clears them.
    /// </summary>
    public void BuyPopupBack()
    {
        buyLevelPopup.GetComponent<BuyLevelPopupPanel>().PlayRemoveAnim();

        levelSelectionPanel.SetActive(true);
    }

    /// <summary>
    /// Deducts the remote config cost from the coin total, stores the unlock flag, updates the
    /// popup's level art, and logs a coin sink event. For example, with 1200 coins and a cost of
    /// 800, 400 coins remain. Only one of the two blocks can run, because at most one flag is true.
    /// </summary>
    public void BuyPopupBuy()
    {
        buyLevelPopup.GetComponent<BuyLevelPopupPanel>().PlayRemoveAnim();

        if (dessertLevelClicked)
        {
            GeneralManager.instance.SetTotalCoins(GeneralManager.instance.GetTotalCoins() - (int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("Dessert_Level_Unlock_Cost"));
            PlayerPrefs.SetInt("DessertLevelUnlocked", 1);

            GoogleAnalyticsV4.instance.LogEvent("LevelBought:Dessert");

            buyLevelPopup.GetComponent<BuyLevelPopupPanel>().UnlockDessert();

            GoogleAnalyticsV4.instance.LogResourceEvent(GAResourceFlowType.Sink, "UnlockLevel", "Dessert", "Coins", (int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("Dessert_Level_Unlock_Cost"));

        }

        if (snowLevelClicked)
        {
            GeneralManager.instance.SetTotalCoins(GeneralManager.instance.GetTotalCoins() - (int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("Snow_Level_Unlock_Cost"));
            PlayerPrefs.SetInt("SnowLevelUnlocked", 1);

            GoogleAnalyticsV4.instance.LogEvent("LevelBought:Snow");

            buyLevelPopup.GetComponent<BuyLevelPopupPanel>().UnlockSnow();

            GoogleAnalyticsV4.instance.LogResourceEvent(GAResourceFlowType.Sink, "UnlockLevel", "Snow", "Coins", (int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("Snow_Level_Unlock_Cost"));
        }

        levelSelectionPanel.SetActive(true);

    }

    /// <summary>
    /// Removes exactly the handlers added in OnEnable.
    /// </summary>
    void OnDisable()
    {
        AdMob.ShowBGForAd -= ShowBGImageForAd;
        AdMob.RemoveBGForAd -= RemoveBGImageForAd;
        AdMob.UnlockHighwayLevel -= UnlockHighwayLevel;
    }

    /// <summary>
    /// Covers the menu while an ad is on screen.
    /// </summary>
    private void ShowBGImageForAd(object obj, EventArgs args)
    {
        bgForAd.SetActive(true);
    }

    private void RemoveBGImageForAd(object obj, EventArgs args)
    {
        bgForAd.SetActive(false);
    }

    public GameObject sliderGO, percentageText;
    public Text loadingPercentage;

    public GameObject huntModeIntroOnLoading;
    public GameObject selectPlayerPanel;
    /// <summary>
    /// Holds the scene load between StartLoading, which creates it, and GoButtonOnLoadingPressed,
    /// which lets it activate.
    /// </summary>
    AsyncOperation asyn;//for async loading
    public GameObject goButtonOnLoading;
    public Image myCustonAdViewImage;




    //----------------start loading when tap on level 1 or level 2
    public void StartLoading()
    {
        // Swaps the level selection panel for the loading panel: the Go button is hidden and the
        // slider and percentage are shown.
        levelSelectionPanel.GetComponent<LevelSelectionPanelScript>().RemovePanel();

        //display panel
        loadingPanel.SetActive(true);

        //disable go button and enbale slider
        goButtonOnLoading.SetActive(false);
        sliderGO.SetActive(true);
        percentageText.SetActive(true);

        // The intro is shown for these four modes only. ENDLESS_HUNT_MODE_DEATH_MODE, set by the
        // Play button, shows it; CHALLENGE_MODE_DEATH_MODE, MULTIPLAYER and MULTIPLAYER_DEATH_MODE
        // do not.
        if (currentSubGameMode == SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE || currentSubGameMode == SubGameMode.CHALLENGE_MODE_DASH_MODE ||
            currentSubGameMode == SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE || currentSubGameMode == SubGameMode.DOUBLE_ATTACK_DEATH_MODE)
        {
            huntModeIntroOnLoading.SetActive(true);
        }
        else
        {
            huntModeIntroOnLoading.SetActive(false);
        }

        //start loading
        showLoading = true;

        // collect all garbage so far
        System.GC.Collect();

        // With allowSceneActivation false, Unity loads the scene in the background but holds it at
        // 0.9 progress and does not switch scenes until it is set true.
        asyn = SceneManager.LoadSceneAsync("Ingame");  // load level in background
        asyn.allowSceneActivation = false;
    }

    /// <summary>
    /// Opens the rate panel over the main menu, whose remove animation starts at the same time.
    /// </summary>
    public void RateUsButtonClick()
    {
        rateUsPanel.SetActive(true);

        mainMenuPanel.GetComponent<MainMenuPanel>().PlayRemoveAnim();

        GoogleAnalyticsV4.instance.LogEvent("MainMenu_UI_CLICK:RateUsPressed");

        SoundController.Static.PlayClickSound();
    }

    /// <summary>
    /// Writes a debug log line and an analytics event.
    /// </summary>
    public void BuyFortumoCoins()
    {
        Debug.Log("BuyFortumoCoins");
        GoogleAnalyticsV4.instance.LogEvent("LevelSelection:FortumoCoinsPressed");
    }

    /// <summary>
    /// Also reached from SnowLevelClicked and DessertLevelClicked when coins fall short, so this
    /// event is logged on those paths as well.
    /// </summary>
    public void FreeCoinsButtonPressed()
    {
        GoogleAnalyticsV4.instance.LogEvent("LevelSelection:FreeCoinsPressed");

        freeCoinsPanel.SetActive(true);
    }

    /// <summary>
    /// Closes the free coins panel through its own animation; Escape in Update uses the same path.
    /// </summary>
    public void ContinueOnFreeCoinsButtonClicked()
    {
        freeCoinsPanel.GetComponent<FreeCoinsPanelScript>().PlayRemoveAnim();
    }

    /// <summary>
    /// The custom ad is shown only when it reports ready; otherwise the click only logs the event
    /// and plays the sound.
    /// </summary>
    public void MoreGamesClicked()
    {
        GoogleAnalyticsV4.instance.LogEvent("MainMenu_UI_CLICK:MoreGamesPressed");
        //  calls fro promotes my app's game
        if (MyCustomAdManager.instance.IsMyAdReady())
        {
            MyCustomAdManager.instance.ShowMyAd(MyCustomAdManager.AD_PLACEMENT.OTHER);
        }

        SoundController.Static.PlayClickSound();
    }

    // fb invite friends
    public void InviteFriends()
    {
        GeneralManager.instance.FBInvite();

        SoundController.Static.PlayClickSound();
    }

    public void FBButtonClicked()
    {
        // Opens the share flow through GeneralManager, then logs the click.
        GeneralManager.instance.ShowFacebookShare(null);

        GoogleAnalyticsV4.instance.LogEvent("MainMenu_UI_CLICK:FBPressed");

        SoundController.Static.PlayClickSound();
    }


    /// <summary>
    /// Uses the same rewarded-then-interstitial fallback as HighwayLevelClicked but with the COINS
    /// reward. When neither ad is ready, only an analytics event is logged and nothing is shown to
    /// the player.
    /// </summary>
    public void ShowVideo()
    {
        SoundController.Static.PlayClickSound();

        if (AdMob.instance.IsRewardedVideoLoaded())
        {
            // ad for reward
            AdMob.instance.ShowRewardBasedVideo(AdMob.REWARD_TYPE.COINS);

            // analytics
            GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:Playing:Internet Available");
            GoogleAnalyticsV4.instance.LogEvent("RewardedAdShownAtPlacement:ShowVideo");
        }
        else if (AdMob.instance.IsInterstitialLoaded_ToRefillRewardedAds())
        {
            // ad to refill rewarded ad
            AdMob.instance.ShowInterstitial_ToRefillRewardedAds(AdMob.REWARD_TYPE.COINS);

            // analytics
            GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:Playing:Internet Available");
            GoogleAnalyticsV4.instance.LogEvent("InterstitialAd_For_Reward_ShownAtPlacement:ShowVideo");
        }
        else if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:NotAvailable:Internet not Available");
        }
        else
        {
            GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:NotAvailable:Internet Available");
        }
    }

    /// <summary>
    /// Play skips mode and player choice: it goes to death-mode endless hunt with the police role
    /// and opens level selection.
    /// </summary>
    public void PlayButtonClicked()
    {
        SoundController.Static.PlayClickSound();

        mainMenuPanel.GetComponent<MainMenuPanel>().PlayRemoveAnim();

        // Persistent first-press flag, as in CityLevelClicked.
        if (PlayerPrefs.GetInt("FirstLaunch_PlayButtonPressed", 0) == 0)
        {
            GoogleAnalyticsV4.instance.LogFirebaseEvent("FirstLaunch_PlayButtonPressed");
            GoogleAnalyticsV4.instance.LogEvent("FirstLaunch_PlayButtonPressed");
            PlayerPrefs.SetInt("FirstLaunch_PlayButtonPressed", 1);

        }

        // don't start straigth, take user to player selection panel

        // directly start endless hunt mode
        EndlessHuntModeSelection_DEATH_MODE();

        // collect all garbage so far
        System.GC.Collect();
    }

    /// <summary>
    /// Returns from level selection to the main menu; Escape in Update also calls this.
    /// </summary>
    public void BackFromLevelSelection()
    {
        mainMenuPanel.SetActive(true);
        levelSelectionPanel.GetComponent<LevelSelectionPanelScript>().RemovePanel();

        SoundController.Static.PlayClickSound();
    }

    // challenge mode selection-------------
    public void ChallengeModeSelection_DASH_MODE()
    {
        // Sets both mode fields, then replaces the dash sub-selection panel with the bet selection
        // panel.
        SoundController.Static.PlayClickSound();

        currentSubGameMode = SubGameMode.CHALLENGE_MODE_DASH_MODE;
        currentMainGameMode = MainGameMode.DASH_MODE;

        //remove dash mode subselction panel from screen
        dashModeSubSelectionPanel.GetComponent<DashModeSubSelectionPanel>().RemovePanel();

        //now show bet selection
        betSelectionPanelForChallengeMode.SetActive(true);
    }


    // endless hunt mode selection ---------
    public void SelectPlayerAsRobber()
    {
        // Calls RemovePanel without checking, because this role is chosen only from the player
        // selection panel, which must be open.
        SoundController.Static.PlayClickSound();

        currentHuntMode = HuntModeType.TAXI_AS_PLAYER;

        //start the level selection
        levelSelectionPanel.SetActive(true);

        selectPlayerPanel.GetComponent<PlayerSelectionPanel>().RemovePanel();

        // these google events are triggerd onlu for DASH mode but not for DEATH MODE because 
        // there is sepearte googele event fo it
        if (currentSubGameMode == SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE)
        {
            GoogleAnalyticsV4.instance.LogEvent("HuntModePlayerSelection:TAXI_AS_PLAYER");
        }
        else if (currentSubGameMode == SubGameMode.CHALLENGE_MODE_DASH_MODE)
        {
            GoogleAnalyticsV4.instance.LogEvent("ChallengeModePlayerSelection:TAXI_AS_PLAYER");
        }
    }

    public void SelectPlayerAsPolice()
    {
        SoundController.Static.PlayClickSound();

        currentHuntMode = HuntModeType.POLICE_AS_PLAYER;

        //strat the level selection
        levelSelectionPanel.SetActive(true);

        // The police role is also set by the death-mode and double-attack selections, where the
        // player panel was never opened, so it is removed only if it is active.
        if (selectPlayerPanel.activeSelf)
        {
            selectPlayerPanel.GetComponent<PlayerSelectionPanel>().RemovePanel();
        }

        // these google events are triggerd onlu for DASH mode but not for DEATH MODE because 
        // there is sepearte googele event fo it
        if (currentSubGameMode == SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE)
        {
            GoogleAnalyticsV4.instance.LogEvent("HuntModePlayerSelection:POLICE_AS_PLAYER");
        }
        else if (currentSubGameMode == SubGameMode.CHALLENGE_MODE_DASH_MODE)
        {
            GoogleAnalyticsV4.instance.LogEvent("ChallengeModePlayerSelection:POLICE_AS_PLAYER");
        }
    }

    /// <summary>
    /// Records the mode and opens the player selection panel; the chosen role's handler then opens
    /// level selection.
    /// </summary>
    public void EndlessHuntModeSelection_DASH_MODE()
    {
        SoundController.Static.PlayClickSound();

        currentSubGameMode = SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE;
        currentMainGameMode = MainGameMode.DASH_MODE;
        currentWayMode = WAY.ONE_WAY;

        //remove dash mode subselction panel from screen
        dashModeSubSelectionPanel.GetComponent<DashModeSubSelectionPanel>().RemovePanel();

        //first select player
        selectPlayerPanel.SetActive(true);

        //level selection panel will get disbale once player selcted or not

    }

    /// <summary>
    /// Records death mode and picks the police role directly, which opens level selection.
    /// </summary>
    public void EndlessHuntModeSelection_DEATH_MODE()
    {
        SoundController.Static.PlayClickSound();

        currentMainGameMode = MainGameMode.DEATH_MODE;
        currentSubGameMode = SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE;
        currentWayMode = WAY.ONE_WAY;

        //now mode sleection job is done ,

        SelectPlayerAsPolice();  // don't ask any user to select player , start level selection directly with police

        GoogleAnalyticsV4.instance.LogEvent("MainGameModeSelection_UI_CLICK:DeathMode");
    }

    /// <summary>
    /// currentWayMode is not set here, so it keeps whatever an earlier selection left.
    /// </summary>
    public void DoubleAttackDeathModeSelected()
    {
        SoundController.Static.PlayClickSound();

        currentMainGameMode = MainGameMode.DEATH_MODE;
        currentSubGameMode = SubGameMode.DOUBLE_ATTACK_DEATH_MODE;

        //now mode sleection job is done ,

        SelectPlayerAsPolice();  // don't ask any user to select player , start level selection directly with police
    }

    //---------------end endless hunt mode selection

    public void ExitPopupYesButton()
    {
        // isQuitting is set before anything else, so Update returns early and Escape is ignored
        // while the game exits.
        SoundController.Static.PlayClickSound();

        GoogleAnalyticsV4.instance.LogEvent("ExitPopup_UI_CLICK:Exit");

        GeneralManager.instance.isQuitting = true;

        exitPopupPanel.GetComponent<ExitPopupPanelScript>().RemovePanel();

        exitBG.SetActive(true);

        GeneralManager.instance.ExitGame();
    }

    /// <summary>
    /// Closes the exit popup and brings the main menu back.
    /// </summary>
    public void ExitPopupNoButton()
    {
        SoundController.Static.PlayClickSound();

        GoogleAnalyticsV4.instance.LogEvent("ExitPopup_UI_CLICK:Cancel");

        exitPopupPanel.GetComponent<ExitPopupPanelScript>().RemovePanel();

        mainMenuPanel.SetActive(true);
    }
    public void ExitPopupGetAFreeGame()
    {
        SoundController.Static.PlayClickSound();

        // NONE is passed so that no next state follows the interstitial.
        GeneralManager.instance.ShowInterstitial(AdMob.NEXT_STATE_AFTER_INTERSTITIAL.NONE);

        GoogleAnalyticsV4.instance.LogEvent("InterstitialAdShownAtPlacement:ExitPopupGetAFreeGame");
        GoogleAnalyticsV4.instance.LogEvent("ExitPopup_UI_CLICK:GetAFreeGame");
    }

    /// <summary>
    /// Must follow StartLoading, which creates asyn. Setting allowSceneActivation true lets the
    /// held load finish and switch to the Ingame scene.
    /// </summary>
    public void GoButtonOnLoadingPressed()
    {
        SoundController.Static.PlayClickSound();

        //disable go button on loading
        goButtonOnLoading.SetActive(false);

        //show level loading txt
        levelLoadingText.SetActive(true);

        //tell async to load the level
        asyn.allowSceneActivation = true;

    }

    /// <summary>
    /// Has two parts: Escape handling, where the first open layer in the order below consumes the
    /// press, and the timed loading bar.
    /// </summary>
    void Update()
    {
        if (GeneralManager.instance.isQuitting)
        {
            return;
        }
        //Escape button is pressed
        // if not in see ad mode
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // cancel my custom ad
            if (myCustonAdViewImage.enabled)
            {
                MyCustomAdManager.instance.MyAdCancelled();

                return;
            }

            if (buyLevelPopup.activeSelf)
            {
                buyLevelPopup.GetComponent<BuyLevelPopupPanel>().PlayRemoveAnim();

                return;
            }



            if (freeCoinsPanel.activeSelf)
            {
                ContinueOnFreeCoinsButtonClicked();

                return;
            }

            if (dailyBonusPanel.activeSelf)
            {
                dailyBonusPanel.GetComponent<DailyBonusManager>().RemoveDailyBonusScreen();

                return;
            }

            if (rateUsPanel.activeSelf)
            {
                rateUsPanel.GetComponent<RateUsPanel>().RateUsPanelBackPressed();
                mainMenuPanel.SetActive(true);

                return;
            }

            // There is no return here, so the checks below still run on the same press.
            if (settingsPanel.activeSelf)
            {
                SettingsManager.instance.SettingsBackPressed();
            }

            // An open exit popup closes only when no panel animation is running.
            if (exitPopupPanel.activeSelf && !GeneralManager.instance.isAnimGoingOn)
            {
                exitPopupPanel.GetComponent<ExitPopupPanelScript>().RemovePanel();

                mainMenuPanel.SetActive(true);

                return;
            }

            // Before the tutorial is done, Escape on the main menu does nothing, because the
            // return runs whether or not the exit popup opened.
            if (mainMenuPanel.activeSelf && !exitPopupPanel.activeSelf && !GeneralManager.instance.isAnimGoingOn)
            {
                // not allow exit popup if tutorial is not completed
                if (GeneralManager.instance.IsEntireTutorialDone())
                {
                    mainMenuPanel.GetComponent<MainMenuPanel>().PlayRemoveAnim();

                    exitPopupPanel.SetActive(true);
                }

                return;
            }

            // Level selection goes back only when free coins is not over it and the tutorial is
            // done.
            if (levelSelectionPanel.activeSelf && !freeCoinsPanel.activeSelf && GeneralManager.instance.IsEntireTutorialDone())
            {
                BackFromLevelSelection();
            }
        }

        //Just for Progress Bar
        if (showLoading)
        {
            // Adds elapsed seconds, so the bar fills in about one second; Image clamps fillAmount
            // to 1. At 60 fps each frame adds about 0.0167, and a fill of 0.5 shows "50%".
            myLoadingProgressBar.fillAmount += Time.deltaTime / 1f;

            loadingPercentage.text = ((int)(myLoadingProgressBar.fillAmount * 100)) + "%";

            if (myLoadingProgressBar.fillAmount >= 1f)
            {
                // Clearing the flag makes this completion block run once per load.
                showLoading = false;

                // Both branches press Go automatically, so the load activates as soon as the bar
                // is full.
                if (currentSubGameMode == SubGameMode.MULTIPLAYER)
                {
                    GoButtonOnLoadingPressed();
                }
                else
                {
                    GoButtonOnLoadingPressed();
                }
                // The slider and percentage are hidden once the bar is full and the scene is
                // allowed to activate.
                sliderGO.SetActive(false);
                percentageText.SetActive(false);
            }
        }
    }
}
