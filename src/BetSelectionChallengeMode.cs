/*
 * Bet-selection screen for challenge mode. A bet button whose coin check passes records the stake
 * on GeneralManager, opens the player selection panel and animates this panel away; a failed check
 * shows a short notice instead. Leaving the screen, by back or by an accepted bet, runs one
 * coroutine that tweens out the three bet buttons, the balance and the video button, then
 * deactivates the panel 0.3 seconds later. Update polls AdMob each frame for the ad indicator and
 * refreshes the balance text. While enabled, the panel listens to AdMob.CoinAwarded to announce
 * coins granted by an ad: OnEnable subscribes, OnDisable unsubscribes, and OnEnable also clears
 * the stake and the notice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Facebook.Unity;

public class BetSelectionChallengeMode : MonoBehaviour
{

    //========================================================================
    //Menu panel
    //========================================================================
    public GameObject modeSelectionScreen;
    /// <summary>
    /// Panel activated once a bet is accepted.
    /// </summary>
    public GameObject playerSelectionPanel;


    public GameObject indicator;

    public GameObject getCashPanel;

    public Text balanceCoins;



    public GameObject betObj1;

    public GameObject betObj2;

    public GameObject betObj3;

    /// <summary>
    /// Shared message line for the not-enough-coins, no-video and coins-awarded notices; OnEnable
    /// hides it on each activation.
    /// </summary>
    public Text notificationText;

    /// <summary>
    /// The balance container and the video button container are tweened out together with the bet
    /// buttons when the panel closes.
    /// </summary>
    public GameObject balanceCoinsGO;

    public GameObject videoButtonGO;




    private void Start()
    {

    }
    /// <summary>
    /// Mode selection is shown at once while this panel is still tweening out, so the two overlap
    /// for about 0.3 seconds.
    /// </summary>
    public void BackPressed()
    {
        PlayRemoveAnim();
        modeSelectionScreen.SetActive(true);
    }

    /// <summary>
    /// Closing entry point; the actual deactivation happens later in the coroutine, so this returns
    /// while the panel is still active.
    /// </summary>
    public void PlayRemoveAnim()
    {
        StartCoroutine(StartRemovePanel());
        SoundController.Static.PlayClickSound();
    }

    /// <summary>
    /// Each of the five objects needs a TweensUI component for its remove tween. The 0.3 second
    /// wait lets the tweens play before SetActive(false).
    /// </summary>
    IEnumerator StartRemovePanel()
    {
        betObj1.GetComponent<TweensUI>().PlayRemoveAnim();
        betObj2.GetComponent<TweensUI>().PlayRemoveAnim();
        betObj3.GetComponent<TweensUI>().PlayRemoveAnim();
        balanceCoinsGO.GetComponent<TweensUI>().PlayRemoveAnim();
        videoButtonGO.GetComponent<TweensUI>().PlayRemoveAnim();
        yield return new WaitForSeconds(0.3f);
        // Deactivating the panel here triggers OnDisable, which removes the CoinAwarded handler.
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// On success the stake is set, the player selection panel opens and this panel animates out.
    /// With fewer than 1000 coins only the notice appears, and the stake stays NONE from OnEnable.
    /// The 'ChallengeModeScreen:Bet 1000' event below the if/else is logged on every press,
    /// accepted or not.
    /// </summary>
    public void StartMultiplayerWith1000Bet()
    {
        if (GeneralManager.instance.GetTotalCoins() >= 1000)
        {
            GeneralManager.instance.currentBetAmount = GeneralManager.BET_AMOUNT.BET_AMOUNT_1000;
            playerSelectionPanel.SetActive(true);
            PlayRemoveAnim();

            //================================================================================
            //GA- Bet Chosen
            //================================================================================
            GoogleAnalyticsV4.instance.LogEvent("ChallengeModeStartedWithBet:1000");

        }
        else
        {
            // The notice stays on screen until OnEnable hides it or another message replaces its
            // text.
            notificationText.text = "No enough coins";
            notificationText.gameObject.SetActive(true);
        }

        //================================================================================
        //GA- Bet Chosen
        //================================================================================
        GoogleAnalyticsV4.instance.LogEvent("ChallengeModeScreen:Bet 1000");
        SoundController.Static.PlayClickSound();
    }

    /// <summary>
    /// Same flow with a 1500 stake; exactly 1500 coins passes the check.
    /// </summary>
    public void StartMultiplayerWith1500Bet()
    {
        if (GeneralManager.instance.GetTotalCoins() >= 1500)
        {
            GeneralManager.instance.currentBetAmount = GeneralManager.BET_AMOUNT.BET_AMOUNT_1500;
            playerSelectionPanel.SetActive(true);
            PlayRemoveAnim();

            //================================================================================
            //GA- Bet Chosen
            //================================================================================
            GoogleAnalyticsV4.instance.LogEvent("ChallengeModeStartedWithBet:1500");
        }
        else
        {
            notificationText.text = "No enough coins";
            notificationText.gameObject.SetActive(true);
        }

        //================================================================================
        //GA- Bet Chosen
        //================================================================================
        GoogleAnalyticsV4.instance.LogEvent("ChallengeModeScreen:Bet 1500");
        SoundController.Static.PlayClickSound();
    }

    /// <summary>
    /// Same flow with a 2000 stake. Unlike the other two, a failed check also logs a 'No enough
    /// coins' event before the per-press event.
    /// </summary>
    public void StartMultiplayerWith2000Bet()
    {
        if (GeneralManager.instance.GetTotalCoins() >= 2000)
        {
            GeneralManager.instance.currentBetAmount = GeneralManager.BET_AMOUNT.BET_AMOUNT_2000;
            playerSelectionPanel.SetActive(true);
            PlayRemoveAnim();

            //================================================================================
            //GA- Bet Chosen
            //================================================================================
            GoogleAnalyticsV4.instance.LogEvent("ChallengeModeStartedWithBet:2000");

        }
        else
        {
            notificationText.text = "No enough coins";
            notificationText.gameObject.SetActive(true);

            //================================================================================
            //GA- Bet Chosen
            //================================================================================
            GoogleAnalyticsV4.instance.LogEvent("ChallengeModeStartedWithBet:No enough coins");
        }

        //================================================================================
        //GA- Bet Chosen
        //================================================================================
        GoogleAnalyticsV4.instance.LogEvent("ChallengeModeScreen:Bet 2000");
        SoundController.Static.PlayClickSound();
    }


    /// <summary>
    /// Opens the get-cash panel over this screen; this panel stays active, so its Update keeps
    /// refreshing the balance while the store is open.
    /// </summary>
    public void StoreButtonPressed()
    {
        getCashPanel.SetActive(true);

        //================================================================================
        //GA- Store Viewed
        //================================================================================
        GoogleAnalyticsV4.instance.LogEvent("ChallengeModeScreen:Store");
        SoundController.Static.PlayClickSound();
    }



    /// <summary>
    /// Polled every frame so the indicator and the balance reflect ad loads and coin changes made
    /// by other components.
    /// </summary>
    void Update()
    {
        if (AdMob.instance.IsRewardedVideoLoaded() || AdMob.instance.IsInterstitialLoaded_ToRefillRewardedAds()) //Filled coins
        {

            indicator.SetActive(true);

        }
        else
        {
            indicator.SetActive(false);
        }

        balanceCoins.text = GeneralManager.instance.GetTotalCoins().ToString();

    }




    /// <summary>
    /// Handler for AdMob.CoinAwarded. The first argument is turned into text with ToString, so a
    /// value of 100 becomes '100 coins awarded'.
    /// </summary>
    void CoinAwardNow(object obj, EventArgs args)
    {
        notificationText.gameObject.SetActive(true);
        notificationText.text = obj.ToString() + " coins awarded";
    }

    /// <summary>
    /// Pairs with the += in OnEnable, so repeated enable/disable cycles do not stack handlers and a
    /// disabled panel gets no calls.
    /// </summary>
    void OnDisable()
    {
        AdMob.CoinAwarded -= CoinAwardNow;
    }


    /// <summary>
    /// Resets per-visit state: the stake returns to NONE so an earlier bet cannot carry over, and
    /// any notice from a previous visit is hidden.
    /// </summary>
    void OnEnable()
    {
        GoogleAnalyticsV4.instance.LogScreen("BetSelectionChallengeScreen");
        //========================================================================
        //Reset the bet amount and notification text
        //========================================================================
        GeneralManager.instance.currentBetAmount = GeneralManager.BET_AMOUNT.NONE;
        notificationText.gameObject.SetActive(false);

        AdMob.CoinAwarded += CoinAwardNow;
    }


    /// <summary>
    /// Same priority as the other screens: rewarded video first, then the refill interstitial, both
    /// with the COINS reward type. When neither is ready, the player sees 'No video available'. A
    /// click sound plays on every path.
    /// </summary>
    public void VideoAdButtonPressed()
    {
        if (AdMob.instance.IsRewardedVideoLoaded())//Filled coins
        {
            AdMob.instance.ShowRewardBasedVideo(AdMob.REWARD_TYPE.COINS);

            //================================================================================
            //GA- Video Playing Or NotAvailable.
            //================================================================================
            GoogleAnalyticsV4.instance.LogEvent("ChallengeModeScreen:WatchingVideo");

            //================================================================================
            //GA- Video Playing Or NotAvailable.
            //================================================================================
            GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:Playing:Internet Available");

            //================================================================================
            //GA- Tracking Ad Shown At Placements.
            //================================================================================
            GoogleAnalyticsV4.instance.LogEvent("RewardedAdShownAtPlacement:BetSelectionChallengeMode");
        }
        else if (AdMob.instance.IsInterstitialLoaded_ToRefillRewardedAds())
        {
            AdMob.instance.ShowInterstitial_ToRefillRewardedAds(AdMob.REWARD_TYPE.COINS);

            GoogleAnalyticsV4.instance.LogEvent("ChallengeModeScreen:WatchingVideo");

            //================================================================================
            //GA- Video Playing Or NotAvailable.
            //================================================================================
            GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:Playing:Internet Available");

            //================================================================================
            //GA- Tracking Ad Shown At Placements.
            //================================================================================
            GoogleAnalyticsV4.instance.LogEvent("InterstitialAd_For_Reward_ShownAtPlacement:BetSelectionChallengeMode");
        }
        else
        {
            //================================================================================
            //GA- Video not available
            //================================================================================
            GoogleAnalyticsV4.instance.LogEvent("ChallengeModeScreen:No Video");

            notificationText.text = "No video available";
            notificationText.gameObject.SetActive(true);

            //================================================================================
            //GA- Video Playing Or NotAvailable.
            //================================================================================

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                // The no-video case is logged twice: once for this screen and once with the
                // device's reachability state.
                GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:NotAvailable:Internet not Available");                
            }

            else
            {
                GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:NotAvailable:Internet Available");
            }
        }
        SoundController.Static.PlayClickSound();
    }
}
