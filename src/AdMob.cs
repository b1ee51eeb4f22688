/*
 * Loads and shows three kinds of AdMob ads (a top banner, two interstitials and a rewarded video)
 * and turns finished ads into game rewards. Start initializes the SDK, subscribes the callbacks
 * and requests every ad. From then on, Update retries each load every 30 seconds, and each Cache
 * or Request call sets its own timer back to zero. A caller picks a REWARD_TYPE when it shows a
 * rewarded video or a rewarded interstitial; the choice is stored in currentRewardType and read
 * back in the reward or close callback. That callback grants the reward, raises the static events,
 * bumps PlayerPrefs counters and logs analytics, while nextStateAfterInterstitial lets a plain
 * interstitial load a scene once it closes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using GoogleMobileAds.Api;
using System;

/// <summary>
/// A single component that survives scene loads, so the close callbacks can still run after they
/// change the scene.
/// </summary>
public class AdMob : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; other classes reach the component and its Show methods through this field.
	/// </summary>
	public static AdMob instance;

	/// <summary>
	/// Raised by AwardCoins with the awarded amount boxed as the sender and null event args.
	/// </summary>
	public static event EventHandler CoinAwarded;
	/// <summary>
	/// This event and the two below are raised with null sender and args by whichever handler
	/// grants the matching REWARD_TYPE.
	/// </summary>
	public static event EventHandler UnlockHighwayLevel;
	public static event EventHandler AwardDailyBonusBooster;
	public static event EventHandler AwardGameOverCoinBooster;

	/// <summary>
	/// ShowBGForAd is raised just before an interstitial is shown. RemoveBGForAd is raised 1.5
	/// seconds later by a coroutine and again by the interstitial close or leave callbacks, so a
	/// listener can receive it more than once per ad.
	/// </summary>
	public static event EventHandler ShowBGForAd;
	public static event EventHandler RemoveBGForAd;

	/// <summary>
	/// Scene to load after a plain interstitial closes; NONE keeps the current scene.
	/// </summary>
	public enum NEXT_STATE_AFTER_INTERSTITIAL{
		MAIN_MENU_SCENE,
		INGAME_SCENE,
		NONE
	}
	/// <summary>
	/// Set only by ShowInterstitial when an ad is actually loaded, and reset to NONE at the end of
	/// every HandleInterstitialClosed.
	/// </summary>
	[HideInInspector]
	public NEXT_STATE_AFTER_INTERSTITIAL nextStateAfterInterstitial = NEXT_STATE_AFTER_INTERSTITIAL.NONE;

	/// <summary>
	/// Passed to createAdRequest, which builds the same request whichever value it gets.
	/// </summary>
	private enum AD_REQUEST_TYPE
	{
		AD_BANNER, AD_INTERSTITIAL, AD_REWARDED
	}	
	private AD_REQUEST_TYPE adRequestType;

	/// <summary>
	/// NONE matches no branch in the reward handlers, so a close with NONE only updates the
	/// counters and analytics.
	/// </summary>
	public enum REWARD_TYPE{
		COINS,REVIVE,WEAPON_UPGRADE,UNLOCK_HIGHWAY_LEVEL, DAILY_BONUS_BOOST, GAME_OVER_COIN_BOOST, UNLOCK_LOOTBOX, NONE
	}
	/// <summary>
	/// Holds the reward chosen by the last Show call. The reward and close callbacks read it later,
	/// so it must be set before the ad finishes.
	/// </summary>
	[HideInInspector]
	public REWARD_TYPE currentRewardType;

	private BannerView bannerView;
	private InterstitialAd interstitial;
	/// <summary>
	/// A second interstitial unit that is used only for rewarded interstitials. The plain
	/// interstitial field above also serves as its fallback.
	/// </summary>
	private InterstitialAd interstitial_ToRefillRewardedAds;
	private RewardBasedVideoAd rewardBasedVideo;

	private float deltaTime = 0.0f;
	private string testStr;
	/// <summary>
	/// True from a rewarded-video load request until any rewarded-video callback arrives.
	/// </summary>
	private bool isRewardVideoLoading;

	/// <summary>
	/// Time.time when the plain interstitial was last shown or closed.
	/// </summary>
	[HideInInspector]
	public float lastAdTime;
	private bool isThisRevive;
	/// <summary>
	/// True only when ShowInterstitial_ToRefillRewardedAds fell back to the plain interstitial.
	/// HandleInterstitialClosed uses it to choose between granting a reward and counting a plain
	/// view, then clears it.
	/// </summary>
	private bool isThisInterstitalForReward;

	/// <summary>
	/// Write-only; the value is stored in outputMessage.
	/// </summary>
	public static string OutputMessage
	{
		set { outputMessage = value; }
	}
	private static string outputMessage = string.Empty;

	/// <summary>
	/// Per-format retry timers that Update advances every frame. Each Cache or Request method
	/// resets its timer before its offline check, so a retry happens at most once every 30 seconds
	/// even without a network.
	/// </summary>
	float elapsedTime_RewardedAds;
	float elapsedTime_InterstitialAds;
	float elapsedTime_ToRefillRewardedAds;

	/// <summary>
	/// DontDestroyOnLoad keeps this object alive across the Application.LoadLevel calls made in
	/// HandleInterstitialClosed.
	/// </summary>
	void Awake() {
		DontDestroyOnLoad (this);
		instance = this;
	}
	// Use this for initialization
	void Start()
	{
		// The SDK is initialized before any ad object below is created or loaded.
		string appId =  "YOUR_ADMOB_APP_ID";

		// Initialize the Google Mobile Ads SDK.
		MobileAds.Initialize(appId);

		// The rewarded-video object is a shared singleton, and its handlers are subscribed here
		// once because Start runs once.
		rewardBasedVideo = RewardBasedVideoAd.Instance;

		// Called when an ad request has successfully loaded.
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		// Called when an ad request failed to load.
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		// Called when an ad is shown.
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		// Called when the ad starts to play.
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		// Called when the user should be rewarded for watching a video.
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		// Called when the ad is closed.
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		// Called when the ad click caused the user to leave the application.
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

		// The Request methods create the ad objects and start their first loads. They must run
		// before the Cache calls below, which dereference those objects.
		this.RequestBanner();
		this.RequestInterstitial();
		RequestInterstitial_ToRefillRewardedAds();
		this.RequestRewardBasedVideo();
		// These Cache calls reset the interstitial timers and load again only if IsLoaded is still
		// false, which it may be while the first request is in flight.
		CacheInterstitial();
		CacheInterstitial_ToRefillRewardedAds();
	}


	/// <summary>
	/// Depends on RequestBanner having created bannerView in Start.
	/// </summary>
	public void HideBanner()
	{
		bannerView.Hide ();
	}

	public void ShowBanner()
	{
		// The banner is shown only when remote config is ready, EnableBannerAds is 1, and
		// EndOfSessionCounter has reached EnableBannerAdsFromGameCounter. For example, a threshold
		// of 3 keeps it hidden at counter 2 and shows it at counter 3; otherwise nothing happens
		// and the banner stays hidden.
		if (FirebaseRemoteConfigManager.instance.isFirebaseRemoteConfigReady && (int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal ("EnableBannerAds") == 1 && (int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal ("EnableBannerAdsFromGameCounter") <= PlayerPrefs.GetInt ("EndOfSessionCounter", 0)) {
			bannerView.Show ();
		}
	}

	public void RequestBanner()
	{
		// The old view's handlers are detached before it is destroyed, so a replaced banner's late
		// events no longer reach this component.
		if (bannerView != null) {
			bannerView.OnAdLoaded -= HandleAdLoaded;
			bannerView.OnAdFailedToLoad -= HandleAdFailedToLoad;
			bannerView.OnAdLoaded -= HandleAdOpened;
			bannerView.OnAdClosed -= HandleAdClosed;
			bannerView.OnAdLeavingApplication -= HandleAdLeftApplication;

			bannerView.Destroy ();
			bannerView = null;
		}

		string bannerId = string.Empty;
		bannerId = "YOUR_BANNER_AD_UNIT_ID";

		// Create a smart banner at the top of the screen.
		bannerView = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Top);

		// Listen to events the banner may raise.
		bannerView.OnAdLoaded += HandleAdLoaded;
		bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
		bannerView.OnAdLoaded += HandleAdOpened;
		bannerView.OnAdClosed += HandleAdClosed;
		bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

		// Load a banner ad.
		bannerView.LoadAd(this.createAdRequest(AD_REQUEST_TYPE.AD_BANNER));

		// Hide by default
		bannerView.Hide();
	}

	/// <summary>
	/// Reports only the plain interstitial.
	/// </summary>
	public bool IsLoaded()
	{
		return interstitial.IsLoaded();
	}

	public bool IsInterstitialLoaded_ToRefillRewardedAds()
	{
		// True if either interstitial could serve a rewarded interstitial, in the same order that
		// ShowInterstitial_ToRefillRewardedAds tries them.
		return interstitial_ToRefillRewardedAds.IsLoaded () || interstitial.IsLoaded ();
	}
	/// <summary>
	/// Builds a new refill interstitial with its own set of close and leave handlers, then starts
	/// its first load.
	/// </summary>
	private void RequestInterstitial_ToRefillRewardedAds()
	{
		string adUnitId = string.Empty;
		int rand = UnityEngine.Random.Range (1, 100);
		adUnitId = "YOUR_REFILL_INTERSTITIAL_AD_UNIT_ID";

		// Initialize an InterstitialAd.
		interstitial_ToRefillRewardedAds = new InterstitialAd(adUnitId);

		// Called when an ad request has successfully loaded.
		interstitial_ToRefillRewardedAds.OnAdLoaded += HandleInterstitialLoaded_ToRefillRewardedAds;
		// Called when an ad request failed to load.
		interstitial_ToRefillRewardedAds.OnAdFailedToLoad += HandleInterstitialFailedToLoad_ToRefillRewardedAds;
		// Called when an ad is shown.
		interstitial_ToRefillRewardedAds.OnAdOpening += HandleInterstitialOpened_ToRefillRewardedAds;
		// Called when the ad is closed.
		interstitial_ToRefillRewardedAds.OnAdClosed += HandleInterstitialClosed_ToRefillRewardedAds;
		// Called when the ad click caused the user to leave the application.
		interstitial_ToRefillRewardedAds.OnAdLeavingApplication += HandleInterstitialLeftApplication_ToRefillRewardedAds;

		// Load an interstitial ad.
		LoadAd_InterstitialToRefillRewardedAds();
	}

	/// <summary>
	/// Builds the plain interstitial, whose close handler serves both plain views and rewarded
	/// fallbacks.
	/// </summary>
	private void RequestInterstitial()
	{
		string adUnitId = string.Empty;
		adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(adUnitId);

		// Called when an ad request has successfully loaded.
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		// Called when an ad request failed to load.
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		// Called when an ad is shown.
		interstitial.OnAdOpening += HandleInterstitialOpened;
		// Called when the ad is closed.
		interstitial.OnAdClosed += HandleInterstitialClosed;
		// Called when the ad click caused the user to leave the application.
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

		// Load an interstitial ad.
		LoadAd();
	}

	/// <summary>
	/// Loads only when no ad is ready, so a loaded ad is never replaced. The timer is reset first,
	/// so an offline device is checked again 30 seconds later.
	/// </summary>
	public void CacheInterstitial()
	{
		elapsedTime_InterstitialAds = 0.0f;
		if(Application.internetReachability == NetworkReachability.NotReachable)return;

		if (!interstitial.IsLoaded()) {
			LoadAd ();
		} 
	}

	/// <summary>
	/// Same pattern as CacheInterstitial, applied to the refill interstitial and its own timer.
	/// </summary>
	public void CacheInterstitial_ToRefillRewardedAds()
	{
		elapsedTime_ToRefillRewardedAds = 0.0f;
		if(Application.internetReachability == NetworkReachability.NotReachable)return;

		if(!interstitial_ToRefillRewardedAds.IsLoaded())
		{
			LoadAd_InterstitialToRefillRewardedAds();
		}
	}

	/// <summary>
	/// Loads without checking IsLoaded, unlike CacheInterstitial.
	/// </summary>
	public void LoadAd()
	{
		interstitial.LoadAd(this.createAdRequest(AD_REQUEST_TYPE.AD_INTERSTITIAL));
	}

	public void LoadAd_InterstitialToRefillRewardedAds()
	{
		interstitial_ToRefillRewardedAds.LoadAd(this.createAdRequest(AD_REQUEST_TYPE.AD_INTERSTITIAL));
	}

	/// <summary>
	/// Every request lists the test devices, is not tagged as child-directed, and caps ad content
	/// at the "T" rating.
	/// </summary>
	private AdRequest createAdRequest(AD_REQUEST_TYPE adType)
	{
		AdRequest.Builder builder = new AdRequest.Builder ();
		builder.AddTestDevice ("YOUR_TEST_DEVICE_ID_1");
		builder.AddTestDevice ("YOUR_TEST_DEVICE_ID_2");
		builder.AddTestDevice ("YOUR_TEST_DEVICE_ID_3");
		builder.TagForChildDirectedTreatment (false);
		builder.AddExtra ("max_ad_content_rating", "T");
		return
			builder.Build();

	}

	public bool IsRewardedVideoLoaded()
	{
		return rewardBasedVideo.IsLoaded();
	}

	/// <summary>
	/// Skips the load when offline or when a video is already loaded, so a ready video is not
	/// reloaded. Update calls this every 30 seconds, and the close handler calls it after each
	/// video.
	/// </summary>
	private void RequestRewardBasedVideo()
	{
		elapsedTime_RewardedAds = 0.0f;
		if(Application.internetReachability == NetworkReachability.NotReachable)return;
		if (IsRewardedVideoLoaded ()) {
			return;
		}
		string adUnitId = string.Empty;
		adUnitId = "YOUR_REWARDED_AD_UNIT_ID";

		isRewardVideoLoading = true;

		rewardBasedVideo.LoadAd(this.createAdRequest(AD_REQUEST_TYPE.AD_REWARDED), adUnitId);
	}
	/// <summary>
	/// Shows the ad half a second after ShowInterstitial raised ShowBGForAd, and stamps lastAdTime
	/// at the moment it is shown.
	/// </summary>
	IEnumerator DelayInterstitial()
	{
		yield return new  WaitForSeconds(0.5f);
		interstitial.Show();
		lastAdTime = Time.time;
	}
	/// <summary>
	/// With no loaded ad it only starts a load, and nextState is dropped.
	/// ShowInterstitial(MAIN_MENU_SCENE) with nothing loaded therefore leaves the player in the
	/// current scene.
	/// </summary>
	public void ShowInterstitial(NEXT_STATE_AFTER_INTERSTITIAL nextState = NEXT_STATE_AFTER_INTERSTITIAL.NONE)
	{
		if (interstitial.IsLoaded ()) {
			nextStateAfterInterstitial = nextState;
			ShowBGForAd(null, null);
			StartCoroutine(RemoveBGForAdInSomeTime());
			isThisInterstitalForReward = false;
			StartCoroutine(DelayInterstitial());
		} else {
			CacheInterstitial ();
		}
	}

	/// <summary>
	/// Tries the refill ad first, then the plain interstitial flagged for reward. If neither is
	/// loaded it starts a refill load and shows nothing, so no reward follows.
	/// </summary>
	public void ShowInterstitial_ToRefillRewardedAds(REWARD_TYPE rewardType = REWARD_TYPE.COINS)
	{
		if (interstitial_ToRefillRewardedAds.IsLoaded ()) {

			ShowBGForAd(null, null);
			StartCoroutine(RemoveBGForAdInSomeTime());
			interstitial_ToRefillRewardedAds.Show ();
			currentRewardType = rewardType;

		} else if(interstitial.IsLoaded()) {

			ShowBGForAd(null, null);
			StartCoroutine(RemoveBGForAdInSomeTime());
			currentRewardType = rewardType;
			isThisInterstitalForReward = true;
			interstitial.Show();
		}
			else {
			CacheInterstitial_ToRefillRewardedAds ();
		}
	}

	/// <summary>
	/// Removes the background 1.5 seconds after it was raised, whether or not the ad has closed by
	/// then.
	/// </summary>
	IEnumerator RemoveBGForAdInSomeTime(){

		yield return new WaitForSeconds (1.5f);
		RemoveBGForAd (null, null);
	}

	/// <summary>
	/// Does nothing when no video is loaded; the next load comes from the Update timer or the close
	/// handler.
	/// </summary>
	public void ShowRewardBasedVideo(REWARD_TYPE rewardType = REWARD_TYPE.COINS)
	{
		if (rewardBasedVideo.IsLoaded ()) {
			currentRewardType = rewardType;
			rewardBasedVideo.Show();
		}
	}

	/// <summary>
	/// The long amount is cast to int before it is added. For example, a total of 500 with an award
	/// of 50 stores 550, then the event, the coin animation and the resource log follow.
	/// </summary>
	private void AwardCoins(long currencyAwarded)
	{	
		GeneralManager.instance.SetTotalCoins (GeneralManager.instance.GetTotalCoins () + (int)currencyAwarded);
		CoinAwarded (currencyAwarded,null);

		EpicVictoryEffectsManager.instance.StartCoinFallingAnimation ();
		GoogleAnalyticsV4.instance.LogResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Source, "Reward", "VideoAd", "Coins", currencyAwarded);
	}

#region Banner callback handlers

	/// <summary>
	/// The banner callbacks in this region take no action.
	/// </summary>
	public void HandleAdLoaded(object sender, EventArgs args)
	{
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
	}

	void HandleAdClosing(object sender, EventArgs args)
	{
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
	}

	#endregion

	#region Interstitial callback handlers

	/// <summary>
	/// Load, fail and open callbacks for both interstitials take no action.
	/// </summary>
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
	}

	public void HandleInterstitialLoaded_ToRefillRewardedAds(object sender, EventArgs args)
	{
	}
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
	}

	public void HandleInterstitialFailedToLoad_ToRefillRewardedAds(object sender, AdFailedToLoadEventArgs args)
	{
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
	}

	public void HandleInterstitialOpened_ToRefillRewardedAds(object sender, EventArgs args)
	{
	}

	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		RemoveBGForAd (null, null);
	}

	void HandleInterstitialClosing_ToRefillRewardedAds(object sender, EventArgs args)
	{
		RemoveBGForAd (null, null);
	}

	/// <summary>
	/// Every close of the refill ad starts the next refill load and grants the reward stored in
	/// currentRewardType. It then counts the view both as a rewarded ad and as a refill
	/// interstitial.
	/// </summary>
	public void HandleInterstitialClosed_ToRefillRewardedAds(object sender, EventArgs args)
	{
		RemoveBGForAd (null, null);

		CacheInterstitial_ToRefillRewardedAds ();

		if (currentRewardType == REWARD_TYPE.COINS) {
			AwardCoins (Convert.ToInt32 (FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal ("CoinReward_On_VideoAd")));
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("RewardedAdSuccessful_CoinsGain");
		}
		else if(currentRewardType == REWARD_TYPE.REVIVE)
		{
			GeneralManager.instance.gamePlayController.ReviveGame ();
			GoogleAnalyticsV4.instance.LogEvent ("RevivePanelVideo:WatchedAndRevived");
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("RewardedAdSuccessful_Revive");
		}
		else if(currentRewardType == REWARD_TYPE.WEAPON_UPGRADE)
		{
			WeaponManager.instance.weaponsPanel.UpgradeOnWatchingAnAd ();
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("RewardedAdSuccessful_WeaponUpgrade");
		}
		else if(currentRewardType == REWARD_TYPE.UNLOCK_HIGHWAY_LEVEL)
		{
			UnlockHighwayLevel (null, null);
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("RewardedAdSuccessful_UnlockHighwayLevel");
		}
		else if(currentRewardType == REWARD_TYPE.DAILY_BONUS_BOOST)
		{
			AwardDailyBonusBooster(null,null);
		}
		else if(currentRewardType == REWARD_TYPE.GAME_OVER_COIN_BOOST)
		{
			AwardGameOverCoinBooster(null,null);
		}
		else if (currentRewardType == REWARD_TYPE.UNLOCK_LOOTBOX) LootBoxManager.instance.UnlockLootBoxAfterVideoWatched ();
		// The counter is incremented before LogRewardedAdCountOnFirebase reads it, so the first
		// rewarded ad logs count 1.
		PlayerPrefs.SetInt("RewardedAdCounter",PlayerPrefs.GetInt("RewardedAdCounter",0) + 1);
		LogRewardedAdCountOnFirebase();
		GoogleAnalyticsV4.instance.LogFirebaseEvent ("Rewarded_Interstitial_Ad_Successful");
		GoogleAnalyticsV4.instance.LogFirebaseEvent("Rewarded_Ad_Successful");

		PlayerPrefs.SetInt("InterstitialAdCounter_ToRefillRewardedAds",PlayerPrefs.GetInt("InterstitialAdCounter_ToRefillRewardedAds",0) + 1);
		GoogleAnalyticsV4.instance.LogEvent ("InterstitialAdCounter_ToRefillRewardedAds:" + PlayerPrefs.GetInt ("InterstitialAdCounter_ToRefillRewardedAds", 0).ToString ());
	}

	/// <summary>
	/// Reloads the plain interstitial and stamps lastAdTime. A rewarded fallback then gets the same
	/// rewards and counters as the refill path, while a plain view only bumps
	/// InterstitialAdCounter; the scene change runs last in both cases.
	/// </summary>
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
			RemoveBGForAd (null, null);

			CacheInterstitial ();
			lastAdTime = Time.time;

			if (isThisInterstitalForReward) {
			
				if (currentRewardType == REWARD_TYPE.COINS) {
					AwardCoins (Convert.ToInt32 (FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal ("CoinReward_On_VideoAd")));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("RewardedAdSuccessful_CoinsGain");
				} else if (currentRewardType == REWARD_TYPE.REVIVE) {
					GeneralManager.instance.gamePlayController.ReviveGame ();
					GoogleAnalyticsV4.instance.LogEvent ("RevivePanelVideo:WatchedAndRevived");
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("RewardedAdSuccessful_Revive");
				} else if (currentRewardType == REWARD_TYPE.WEAPON_UPGRADE) {
					WeaponManager.instance.weaponsPanel.UpgradeOnWatchingAnAd ();
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("RewardedAdSuccessful_WeaponUpgrade");
				} else if (currentRewardType == REWARD_TYPE.UNLOCK_HIGHWAY_LEVEL) {
					UnlockHighwayLevel (null, null);
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("RewardedAdSuccessful_UnlockHighwayLevel");
				} else if (currentRewardType == REWARD_TYPE.DAILY_BONUS_BOOST) {
					AwardDailyBonusBooster (null, null);
				}
				else if(currentRewardType == REWARD_TYPE.GAME_OVER_COIN_BOOST)
				{
					AwardGameOverCoinBooster(null,null);
				}
				else if (currentRewardType == REWARD_TYPE.UNLOCK_LOOTBOX) LootBoxManager.instance.UnlockLootBoxAfterVideoWatched ();
				// Cleared here so the next close of this interstitial counts as a plain view
				// unless another rewarded fallback sets the flag again.
				isThisInterstitalForReward = false;

				PlayerPrefs.SetInt ("InterstitialAdCounter_ToRefillRewardedAds", PlayerPrefs.GetInt ("InterstitialAdCounter_ToRefillRewardedAds", 0) + 1);
				GoogleAnalyticsV4.instance.LogEvent ("InterstitialAdCounter_ToRefillRewardedAds:" + PlayerPrefs.GetInt ("InterstitialAdCounter_ToRefillRewardedAds", 0).ToString ());

				PlayerPrefs.SetInt ("RewardedAdCounter", PlayerPrefs.GetInt ("RewardedAdCounter", 0) + 1);
				LogRewardedAdCountOnFirebase ();
				GoogleAnalyticsV4.instance.LogFirebaseEvent ("Rewarded_Interstitial_Ad_Successful");
				GoogleAnalyticsV4.instance.LogFirebaseEvent ("Rewarded_Ad_Successful");
			} else {
				PlayerPrefs.SetInt ("InterstitialAdCounter", PlayerPrefs.GetInt ("InterstitialAdCounter", 0) + 1);
				LogInterstitialAdCountOnFirebase ();
				GoogleAnalyticsV4.instance.LogFirebaseEvent ("Interstitial_Ad_Successful");
			}

		// The scene is loaded by name; this component survives the load through DontDestroyOnLoad.
		if (nextStateAfterInterstitial == NEXT_STATE_AFTER_INTERSTITIAL.MAIN_MENU_SCENE) {
			Application.LoadLevel ("MainMenu");
		} else if (nextStateAfterInterstitial == NEXT_STATE_AFTER_INTERSTITIAL.INGAME_SCENE) {
			Application.LoadLevel ("Ingame");
		} else if (nextStateAfterInterstitial == NEXT_STATE_AFTER_INTERSTITIAL.NONE) {
		}
		// Reset so that a later close with no fresh ShowInterstitial call does not load the scene
		// again.
		nextStateAfterInterstitial = NEXT_STATE_AFTER_INTERSTITIAL.NONE;
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		RemoveBGForAd (null, null);
	}

	public void HandleInterstitialLeftApplication_ToRefillRewardedAds(object sender, EventArgs args)
	{
		RemoveBGForAd (null, null);
	}
	#endregion

	#region RewardBasedVideo callback handlers

	/// <summary>
	/// Every rewarded-video callback below clears the loading flag, whether the load succeeded or
	/// failed.
	/// </summary>
	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		isRewardVideoLoading = false;
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		isRewardVideoLoading = false;
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		isRewardVideoLoading = false;
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		isRewardVideoLoading = false;
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		isRewardVideoLoading = false;
		// Requests the next video at once instead of waiting for the 30-second timer; the request
		// returns early when offline.
		RequestRewardBasedVideo();
	}

	/// <summary>
	/// Maps the counts 1 to 10 to events, so an eleventh rewarded ad and any later one log nothing.
	/// </summary>
	private void LogRewardedAdCountOnFirebase()
	{
		switch (PlayerPrefs.GetInt ("RewardedAdCounter", 0)) {
		case 1:	
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("RewardedAdCount_1");
			break;
		
		case 2:	
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("Rewarded_Ad_Count_2");
			break;

		case 3:	
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("Rewarded_Ad_Count_3");
			break;

		case 4:	
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("Rewarded_Ad_Count_4");
			break;

		case 5:	
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("Rewarded_Ad_Count_5");
			break;

		case 6:	
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("Rewarded_Ad_Count_6");
			break;

		case 7:	
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("Rewarded_Ad_Count_7");
			break;

		case 8:	
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("Rewarded_Ad_Count_8");
			break;

		case 9:	
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("Rewarded_Ad_Count_9");
			break;

		case 10:	
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("Rewarded_Ad_Count_10");
			break;
		}
	}

	/// <summary>
	/// Same mapping for plain interstitial views, with the same limit of ten.
	/// </summary>
	private void LogInterstitialAdCountOnFirebase()
	{
		switch (PlayerPrefs.GetInt ("InterstitialAdCounter", 0)) {
		case 1:	
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("Interstitial_Ad_Count_1");
			break;

		case 2:	
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("Interstitial_Ad_Count_2");
			break;

		case 3:	
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("Interstitial_Ad_Count_3");
			break;

		case 4:	
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("Interstitial_Ad_Count_4");
			break;

		case 5:	
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("Interstitial_Ad_Count_5");
			break;

		case 6:	
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("Interstitial_Ad_Count_6");
			break;

		case 7:	
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("Interstitial_Ad_Count_7");
			break;

		case 8:	
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("Interstitial_Ad_Count_8");
			break;

		case 9:	
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("Interstitial_Ad_Count_9");
			break;

		case 10:	
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("Interstitial_Ad_Count_10");
			break;
		}
	}
	/// <summary>
	/// The reward is granted when the SDK reports it, not when the video closes. The coin amount
	/// comes from the CoinReward_On_VideoAd remote config value rather than from args, so a config
	/// value of 100 gives 100 coins.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		isRewardVideoLoading = false;

		if (currentRewardType == REWARD_TYPE.COINS) {
			AwardCoins (Convert.ToInt32 (FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal ("CoinReward_On_VideoAd")));
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("RewardedAdSuccessful_CoinsGain");
		} else if(currentRewardType == REWARD_TYPE.REVIVE)
		{
			GeneralManager.instance.gamePlayController.ReviveGame ();
			GoogleAnalyticsV4.instance.LogEvent ("RevivePanelVideo:WatchedAndRevived");
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("RewardedAdSuccessful_Revive");
		}
		else if(currentRewardType == REWARD_TYPE.WEAPON_UPGRADE)
		{
			WeaponManager.instance.weaponsPanel.UpgradeOnWatchingAnAd ();
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("RewardedAdSuccessful_WeaponUpgrade");
		}
		else if(currentRewardType == REWARD_TYPE.UNLOCK_HIGHWAY_LEVEL)
		{
			UnlockHighwayLevel (null, null);
			GoogleAnalyticsV4.instance.LogFirebaseEvent ("RewardedAdSuccessful_UnlockHighwayLevel");
		}
		else if(currentRewardType == REWARD_TYPE.DAILY_BONUS_BOOST)
		{
			AwardDailyBonusBooster(null,null);
		}
		else if(currentRewardType == REWARD_TYPE.GAME_OVER_COIN_BOOST)
		{
			AwardGameOverCoinBooster(null,null);
		}
		else if (currentRewardType == REWARD_TYPE.UNLOCK_LOOTBOX) LootBoxManager.instance.UnlockLootBoxAfterVideoWatched ();
		// RewardedAdCounter is shared with rewarded interstitials, while RewardedVideoAdCounter
		// below counts videos only.
		PlayerPrefs.SetInt("RewardedAdCounter",PlayerPrefs.GetInt("RewardedAdCounter",0) + 1);
		LogRewardedAdCountOnFirebase();

		PlayerPrefs.SetInt("RewardedVideoAdCounter",PlayerPrefs.GetInt("RewardedVideoAdCounter",0) + 1);
		GoogleAnalyticsV4.instance.LogFirebaseEvent ("Rewarded_Video_Ad_Successful");
		GoogleAnalyticsV4.instance.LogFirebaseEvent("Rewarded_Ad_Successful");
		GoogleAnalyticsV4.instance.LogEvent ("RewardedVideoAdCounter:" + PlayerPrefs.GetInt ("RewardedVideoAdCounter", 0).ToString ());
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
	}

	#endregion

	// Update is called once per frame
	void Update ()
	{
		// Each timer grows by the frame time. Once it reaches 30 seconds, which is about 1800
		// frames at 60 fps, the called method resets it to zero whether or not it loads anything.
		elapsedTime_RewardedAds += Time.deltaTime;
		if (elapsedTime_RewardedAds >= 30.0f) {
			RequestRewardBasedVideo ();
		}

		elapsedTime_InterstitialAds += Time.deltaTime;
		if (elapsedTime_InterstitialAds >= 30.0f) {
			CacheInterstitial ();
		}
	
		elapsedTime_ToRefillRewardedAds += Time.deltaTime;
		if (elapsedTime_ToRefillRewardedAds >= 30.0f) {
			CacheInterstitial_ToRefillRewardedAds ();
		}
	}
}
