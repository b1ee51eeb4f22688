/*
 * Daily bonus panel that keeps a streak in PlayerPrefs: the launch time of the current streak, the
 * current day number, the last day whose bonus was claimed and a flag set once the day number
 * passes 7. OnEnable compares whole days since the launch time with the last claimed day to decide
 * whether today's bonus is open, already taken or the streak must restart. It then fills four day
 * cards with rewards read from a colon-separated remote config string. GetItButtonPressed pays the
 * current day's reward and records the claim. When remote config enables it and the bonus is
 * unclaimed, a booster video adds a percentage of that reward through the
 * AdMob.AwardDailyBonusBooster event, and Update counts down to the next three day boundaries each
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Firebase;
using Firebase.Analytics;
using GreedyGame.Runtime;


public class DailyBonusManager : MonoBehaviour
{
    public GameObject bg;

    public GameObject getItButtonA;

    public GameObject doneText;

    public Text rewardTextA;
    public Text rewardTextB;
    public Text rewardTextC;
    public Text rewardTextD;

    public Text dayNumberA;
    public Text dayNumberB;
    public Text dayNumberC;
    public Text dayNumberD;

    public Text timerTextB;
    public Text timerTextC;
    public Text timerTextD;

    public GameObject mainMenuPanel;

    //videoAdBooster variables

    public GameObject videoAdBooster;
    public GameObject videoIndicator;
    public Text boosterVideoText;
    public Text notificationText;

    /// <summary>
    /// Start times of the next three days, relative to the streak's launch time; set in OnEnable
    /// and read each frame by Update.
    /// </summary>
    private DateTime launchDateAndTimePlus24;
    private DateTime launchDateAndTimePlus48;
    private DateTime launchDateAndTimePlus72;

    /// <summary>
    /// Parsed reward per day, with index 0 for day 1; rebuilt on each enable and read by both award
    /// paths.
    /// </summary>
    private List<int> cashAmountsList = new List<int>();

    /// <summary>
    /// On first run, stores the current time as the streak start with day 1 and shows the claim
    /// button. The time is written with DateTime.ToString and read back with Convert.ToDateTime,
    /// both using the current culture's format.
    /// </summary>
    private void Awake()
    {
        doneText.SetActive(true);


        //================================================================================
        //Start the count down from the first day that app is played for first time
        //================================================================================
        if (!PlayerPrefs.HasKey("LaunchDateAndTime"))
        {
            PlayerPrefs.SetString("LaunchDateAndTime", DateTime.Now.ToString());
            getItButtonA.SetActive(true);
            doneText.SetActive(false);
            PlayerPrefs.SetInt("DAY_NUM", 1);
        }


        // Defaults the limit flag to 0 so later reads find a stored value.
        if (!PlayerPrefs.HasKey("IS_DAILY_BONUS_LIMIT_OVER"))
        {
            PlayerPrefs.SetInt("IS_DAILY_BONUS_LIMIT_OVER", 0);
        }
        notificationText.gameObject.SetActive(false);
    }


    /// <summary>
    /// Same ad priority as the bet screens, but with the DAILY_BONUS_BOOST reward type; the coins
    /// arrive later through AwardDailyBonusBooster.
    /// </summary>
    public void VideoAdButtonPressed()
    {

        if (AdMob.instance.IsRewardedVideoLoaded())//Filled coins
        {
            AdMob.instance.ShowRewardBasedVideo(AdMob.REWARD_TYPE.DAILY_BONUS_BOOST);


        }
        else if (AdMob.instance.IsInterstitialLoaded_ToRefillRewardedAds())
        {
            AdMob.instance.ShowInterstitial_ToRefillRewardedAds(AdMob.REWARD_TYPE.DAILY_BONUS_BOOST);
        }
        else
        {
            notificationText.text = "Video not available, please check internet connection";
            notificationText.gameObject.SetActive(true);
        }
    }




    /// <summary>
    /// The claim state is worked out again each time the panel opens. It starts from 'done', and
    /// only the branches below open the button.
    /// </summary>
    void OnEnable()
    {
        //Tracking Nudge Impression
        GreedyGameAgent.Instance.startEventRefresh();

        notificationText.gameObject.SetActive(false);
        doneText.SetActive(true);
        getItButtonA.SetActive(false);

        DateTime currentDateAndTime = DateTime.Now;
        DateTime lauchDateAndTime = Convert.ToDateTime(PlayerPrefs.GetString("LaunchDateAndTime"));
        // Days counts whole elapsed days, so 23 hours after launch still counts as 0.
        TimeSpan timeDiff = currentDateAndTime - lauchDateAndTime;


        // The last claimed day is ahead of the elapsed days when the panel is reopened on the same
        // day after a claim; for example, day 1 is claimed at Days 0. No state changes here.
        if (timeDiff.Days < PlayerPrefs.GetInt("LAST_BONUS_REWARDED_DAY_NUMBER", 0))
        {
            // it should not happen
        }
        // Once the limit is over (past day 7), the day after the last claim starts the streak again.
        else if (timeDiff.Days == PlayerPrefs.GetInt("LAST_BONUS_REWARDED_DAY_NUMBER", 0) && (PlayerPrefs.GetInt("IS_DAILY_BONUS_LIMIT_OVER", 0) == 0 || timeDiff.Days < PlayerPrefs.GetInt("DAY_NUM", 1)))
        {
            // The elapsed days equal the last claimed day, so the streak continues: opening 1 day
            // after launch with day 1 claimed makes DAY_NUM 2. Once the limit flag is set, this
            // branch only reopens a day that was shown but not yet claimed.
            getItButtonA.SetActive(true);
            doneText.SetActive(false);

            PlayerPrefs.SetInt("DAY_NUM", timeDiff.Days + 1);
        }

        else if (timeDiff.Days >= PlayerPrefs.GetInt("LAST_BONUS_REWARDED_DAY_NUMBER", 0))
        {
            // Reached when a day was skipped, for example last claim on day 2 and the panel opened
            // 3 days after launch, or when the limit has run out. The streak restarts from now as
            // day 1 with no claims.
            PlayerPrefs.SetString("LaunchDateAndTime", currentDateAndTime.ToString());
            lauchDateAndTime = currentDateAndTime;
            PlayerPrefs.SetInt("DAY_NUM", 1);
            PlayerPrefs.SetInt("LAST_BONUS_REWARDED_DAY_NUMBER", 0);
            PlayerPrefs.SetInt("IS_DAILY_BONUS_LIMIT_OVER", 0);
            getItButtonA.SetActive(true);
            doneText.SetActive(false);
        }



        // Hides the button when the current day has already been claimed.
        if (PlayerPrefs.GetInt("LAST_BONUS_REWARDED_DAY_NUMBER", 0) == PlayerPrefs.GetInt("DAY_NUM", 0))
        {
            getItButtonA.SetActive(false);
            doneText.SetActive(true);
        }

        int day_num = PlayerPrefs.GetInt("DAY_NUM", 1);

        // Each card's timer targets the start of its day: for day_num 3 the next card opens 72
        // hours after launch, then 96 and 120.
        launchDateAndTimePlus24 = lauchDateAndTime.AddHours((day_num - 1) * 24 + 24);
        launchDateAndTimePlus48 = lauchDateAndTime.AddHours((day_num - 1) * 24 + 48);
        launchDateAndTimePlus72 = lauchDateAndTime.AddHours((day_num - 1) * 24 + 72);

        dayNumberA.text = "Day " + day_num.ToString();
        dayNumberB.text = "Day " + (day_num + 1).ToString();
        dayNumberC.text = "Day " + (day_num + 2).ToString();
        dayNumberD.text = "Day " + (day_num + 3).ToString();

        // The config string must hold at least day_num + 3 integers separated by ':', because four
        // consecutive entries are read; day 8 needs 11. A non-numeric entry makes Convert.ToInt32
        // throw.
        string[] rewardCoins = FirebaseRemoteConfigManager.instance.GetRemoteConfigStringVal("DailyBonus_Reward_Amounts").Split(':');

        cashAmountsList.Clear();

        for (int i = 0; i < rewardCoins.Length; i++)
        {
            cashAmountsList.Add(Convert.ToInt32(rewardCoins[i]));
        }

        rewardTextA.text = cashAmountsList[day_num - 1].ToString();
        rewardTextB.text = cashAmountsList[day_num + 1 - 1].ToString();
        rewardTextC.text = cashAmountsList[day_num + 2 - 1].ToString();
        rewardTextD.text = cashAmountsList[day_num + 3 - 1].ToString();

        // Setting the flag once day 8 is reached changes how the next enable treats the last
        // claimed day.
        if (day_num > 7)
        {
            PlayerPrefs.SetInt("IS_DAILY_BONUS_LIMIT_OVER", 1);
        }

        GoogleAnalyticsV4.instance.LogScreen("DailyBonusScreen");

        // Subscribed on each enable and removed in OnDisable, so booster payments reach only an
        // open panel and are not delivered twice.
        AdMob.AwardDailyBonusBooster += AwardDailyBonusBooster;


        // The booster is offered only while today's bonus is still unclaimed and the remote switch
        // equals 1.
        if (getItButtonA.activeSelf && (int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("Enable_DailyReward_Booster") == 1)
        {
            int boosterPercent = (int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("DailyReward_Booster_Percent");
            boosterVideoText.text = "Watch to get " + boosterPercent + "% bonus coins free!";
            videoAdBooster.SetActive(true);
        }
        else
        {
            videoAdBooster.SetActive(false);
        }

    }

    private void OnDisable()
    {
        AdMob.AwardDailyBonusBooster -= AwardDailyBonusBooster;
    }

    /// <summary>
    /// Pays boosterPercent of today's base reward, truncated to whole coins: a 333 reward at 25%
    /// gives 83.
    /// </summary>
    void AwardDailyBonusBooster(object obj, EventArgs args)
    {
        int dict_rewardAmount = cashAmountsList[PlayerPrefs.GetInt("DAY_NUM", 1) - 1];
        int boosterPercent = (int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("DailyReward_Booster_Percent");

        int boosterRewardedAmount = (int)(dict_rewardAmount * (boosterPercent/100f));
        GeneralManager.instance.SetTotalCoins(GeneralManager.instance.GetTotalCoins() + boosterRewardedAmount);    //Coins awarded DailyBonus
        notificationText.text = boosterRewardedAmount.ToString() + " coins awarded as extra bonus";
        notificationText.gameObject.SetActive(true);
        EpicVictoryEffectsManager.instance.StartCoinFallingAnimation();

        Parameter[] Param = {
                    new Parameter("DayNumber", PlayerPrefs.GetInt("DAY_NUM", 1).ToString()),
                };
        GoogleAnalyticsV4.instance.LogFirebaseEvent("DailyBonus_BonusCoins_Availed", Param);





        // The booster stays hidden until the next enable decides again.
        videoAdBooster.SetActive(false);
    }


    /// <summary>
    /// Reads the reward before recording the claim. Recording makes the last claimed day equal
    /// DAY_NUM, which OnEnable uses to show 'done' on later visits the same day.
    /// </summary>
    public void GetItButtonPressed()
    {
        int dict_rewardAmount = cashAmountsList[PlayerPrefs.GetInt("DAY_NUM", 1) - 1];

        getItButtonA.SetActive(false);
        doneText.SetActive(true);
        PlayerPrefs.SetInt("LAST_BONUS_REWARDED_DAY_NUMBER", PlayerPrefs.GetInt("DAY_NUM", 1));

        GoogleAnalyticsV4.instance.LogEvent("DailyBonusRewarded:" + PlayerPrefs.GetInt("DAY_NUM", 1));
        GoogleAnalyticsV4.instance.LogFirebaseEvent("DailyBonusRewarded");

        GeneralManager.instance.SetTotalCoins(GeneralManager.instance.GetTotalCoins() + dict_rewardAmount);    //Coins awarded DailyBonus
        GoogleAnalyticsV4.instance.LogResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "DailyBonus", "DayNum:" + PlayerPrefs.GetInt("DAY_NUM", 1), "Coins", dict_rewardAmount);
        notificationText.text = dict_rewardAmount.ToString() + " coins awarded as daily bonus";
        notificationText.gameObject.SetActive(true);
        EpicVictoryEffectsManager.instance.StartCoinFallingAnimation();

        OneSignalManager.instance.SendTag("DailyBonusAvailedDayNum", PlayerPrefs.GetInt("DAY_NUM", 1).ToString());
        SoundController.Static.PlayClickSound();
        PlayerPrefs.SetInt("DailyBonusClaimedOnce", 1);

    }

    /// <summary>
    /// Deactivation after the tween also runs OnDisable, which removes the booster handler.
    /// </summary>
    IEnumerator StartRemovePanel()
    {
        bg.GetComponent<TweensUI>().PlayRemoveAnim();
        yield return new WaitForSeconds(0.3f);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// The main menu is activated at once while this panel tweens out.
    /// </summary>
    public void RemoveDailyBonusScreen()
    {
        StartCoroutine(StartRemovePanel());
        mainMenuPanel.SetActive(true);
        SoundController.Static.PlayClickSound();
    }

    IEnumerator AddDailyBonusNotifications()
    {
        yield return new WaitForSeconds(40f);

        yield return null;
    }

    void Start()
    {
        StartCoroutine(AddDailyBonusNotifications());
    }

    /// <summary>
    /// Timers show total hours, then unpadded minutes and seconds; 1 day, 2 hours, 5 minutes and 9
    /// seconds left prints '26:5:9'.
    /// </summary>
    void Update()
    {
        TimeSpan timeDiff = launchDateAndTimePlus24 - DateTime.Now;
        timerTextB.text = (timeDiff.Days * 24 + timeDiff.Hours).ToString() + ":" + timeDiff.Minutes.ToString() + ":" + timeDiff.Seconds.ToString();

        timeDiff = launchDateAndTimePlus48 - DateTime.Now;
        timerTextC.text = (timeDiff.Days * 24 + timeDiff.Hours).ToString() + ":" + timeDiff.Minutes.ToString() + ":" + timeDiff.Seconds.ToString();

        timeDiff = launchDateAndTimePlus72 - DateTime.Now;
        timerTextD.text = (timeDiff.Days * 24 + timeDiff.Hours).ToString() + ":" + timeDiff.Minutes.ToString() + ":" + timeDiff.Seconds.ToString();


        if (AdMob.instance.IsRewardedVideoLoaded() || AdMob.instance.IsInterstitialLoaded_ToRefillRewardedAds()) //Filled coins
        {
            // SetActive is called only when the state changes.
            if (!videoIndicator.activeSelf)
            {
                videoIndicator.SetActive(true);
            }
        }
        else if (videoIndicator.activeSelf)
        {
            videoIndicator.SetActive(false);
        }
    }
}
