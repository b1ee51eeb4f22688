/*
 * Bet-selection screen for the quick police-chase multiplayer match. Each bet button checks the
 * coin balance against its stake, records the stake on GeneralManager and then asks
 * MultiplayerManager to create the game. While the screen is active, Update polls AdMob every
 * frame to show an indicator when a rewarded video or a refill interstitial is ready, and it
 * copies the coin total into the balance label. OnEnable clears any earlier stake, so a stake
 * exists only after a bet button's coin check passes. The video button prefers a rewarded video
 * over the interstitial and logs which path was taken.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class BetSelection : MonoBehaviour {

	//========================================================================
	//Menu panel
	//========================================================================
	public GameObject modeSelectionScreen;


	public GameObject indicator;

	public GameObject getCashPanel;

	public Text balanceCoins;



    private void Start()
    {

    }
    /// <summary>
    /// Hides this panel and shows the mode selection screen in the same call, with no animation, so
    /// the swap takes a single frame.
    /// </summary>
    public void BackPressed()
	{
		this.gameObject.SetActive (false);
		modeSelectionScreen.SetActive (true);

	}

    /// <summary>
    /// The stake is set before CreateQuickGame_PoliceChase runs, so it is already in place when the
    /// game is created. With 999 coins the check fails, no stake is recorded and no game is
    /// created.
    /// </summary>
    public void StartMultiplayerWith1000Bet()
    {
        if (GeneralManager.instance.GetTotalCoins() >= 1000)
        {
            GeneralManager.instance.currentBetAmount = GeneralManager.BET_AMOUNT.BET_AMOUNT_1000;
            MultiplayerManager.instance.CreateQuickGame_PoliceChase();
        }
        else
        {


        }

    }

    /// <summary>
    /// Same flow with a 1500 stake; the comparison is &gt;=, so exactly 1500 coins is enough.
    /// </summary>
    public void StartMultiplayerWith1500Bet()
    {
        if (GeneralManager.instance.GetTotalCoins() >= 1500)
        {
            GeneralManager.instance.currentBetAmount = GeneralManager.BET_AMOUNT.BET_AMOUNT_1500;
            MultiplayerManager.instance.CreateQuickGame_PoliceChase();

        }
        else
        {


        }

    }

    /// <summary>
    /// Same flow with a 2000 stake.
    /// </summary>
    public void StartMultiplayerWith2000Bet()
    {
        if (GeneralManager.instance.GetTotalCoins() >= 2000)
        {
            GeneralManager.instance.currentBetAmount = GeneralManager.BET_AMOUNT.BET_AMOUNT_2000;
            MultiplayerManager.instance.CreateQuickGame_PoliceChase();

        }
        else
        {


        }


    }


    /// <summary>
    /// Opens the get-cash panel over this screen without deactivating this one.
    /// </summary>
    public void StoreButtonPressed()
	{
        getCashPanel.SetActive (true);
	}



    /// <summary>
    /// Runs every frame, so the ad indicator and the balance label follow changes made elsewhere,
    /// such as coins granted after an ad, without an explicit refresh.
    /// </summary>
    void Update()
    {
        // The indicator is on if either kind of ad is ready, which matches the two paths
        // VideoAdButtonPressed can take.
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
    /// The screen view is logged on every activation, not only the first.
    /// </summary>
    void OnEnable()
    {

        GoogleAnalyticsV4.instance.LogScreen("BetSelectionScreen");
        //========================================================================
        //Reset the bet amount
        //========================================================================
        GeneralManager.instance.currentBetAmount = GeneralManager.BET_AMOUNT.NONE;
    }


	/// <summary>
	/// Rewarded video has priority, and the interstitial is tried only when no rewarded video is
	/// loaded. Both are shown with the COINS reward type.
	/// </summary>
	public void VideoAdButtonPressed()
	{
        if (AdMob.instance.IsRewardedVideoLoaded())//Filled coins
        {
            AdMob.instance.ShowRewardBasedVideo(AdMob.REWARD_TYPE.COINS);

            //================================================================================
            //GA- Video Playing Or NotAvailable.
            //================================================================================
            GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:Playing:Internet Available");

            //================================================================================
            //GA- Tracking Ad Shown At Placements.
            //================================================================================
            GoogleAnalyticsV4.instance.LogEvent("RewardedAdShownAtPlacement:BetSelection");
        }
        else if (AdMob.instance.IsInterstitialLoaded_ToRefillRewardedAds())
        {
            AdMob.instance.ShowInterstitial_ToRefillRewardedAds(AdMob.REWARD_TYPE.COINS);

            //================================================================================
            //GA- Video Playing Or NotAvailable.
            //================================================================================
            GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:Playing:Internet Available");

            //================================================================================
            //GA- Tracking Ad Shown At Placements.
            //================================================================================
            GoogleAnalyticsV4.instance.LogEvent("InterstitialAd_For_Reward_ShownAtPlacement:BetSelection");
        }
        else
        {
            //================================================================================
            //GA- Video Playing Or NotAvailable.
            //================================================================================
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                // When neither ad is ready, the log records whether the device has no network at
                // all, using Unity's reachability check.
                GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:NotAvailable:Internet not Available");                
            }

            else
            {
                GoogleAnalyticsV4.instance.LogEvent("VideoPlayingOrNotAvailable:NotAvailable:Internet Available");
            }
        }
    }
}
