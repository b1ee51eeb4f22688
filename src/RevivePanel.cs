/*
 * Runs the revive offer shown when a run ends. The player can cancel to the game-end menu, watch
 * an ad, or pay the revive cost in coins. OnEnable fills in the cost and the coin total, and picks
 * one of two backgrounds depending on whether the tutorial is finished. Update keeps the coin
 * total and the ad-available indicator current. Every action logs analytics events tagged with the
 * current main game mode.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RevivePanel : MonoBehaviour {

	public GameObject bg;
	public GameObject bgIfTutorialNotDone;
	public GameObject gameEndMenu;
	public GameObject ingameMenu;
	public GameObject indicator;
	public GameObject storeScreen;

	public Text reviveAmt;
	public Text notificationText;
	public Text availableCoins;
	int count;

	/// <summary>
	/// Runs each time the panel is shown, so the cost, the coin total and a hidden notification are
	/// reset for every offer.
	/// </summary>
	void OnEnable(){
		reviveAmt.text = GeneralManager.instance.reviveAmount.ToString ();
		availableCoins.text = GeneralManager.instance.GetTotalCoins ().ToString ();
		GoogleAnalyticsV4.instance.LogScreen ("ReviveScreen");

		notificationText.gameObject.SetActive (false);

		// Exactly one of the two backgrounds is active. StartRemovePanel relies on this to animate
		// whichever one is showing.
		if (!GeneralManager.instance.IsEntireTutorialDone ()) {
			bgIfTutorialNotDone.SetActive (true);
			bg.SetActive (false);
		} else {
			bg.SetActive (true);
			bgIfTutorialNotDone.SetActive (false);
		}
	}

	void Start () {
		
	}

	public void PlayRemoveAnim(){
		StartCoroutine (StartRemovePanel ());


		SoundController.Static.PlayClickSound ();
	}
	/// <summary>
	/// Plays the removal tween only on the active background, then waits 0.3 s so it can finish
	/// before the panel is hidden.
	/// </summary>
	IEnumerator StartRemovePanel(){
		if (bg.activeSelf) {
			bg.GetComponent <TweensUI> ().PlayRemoveAnim ();
		}
		if (bgIfTutorialNotDone.activeSelf) {
			bgIfTutorialNotDone.GetComponent <TweensUI> ().PlayRemoveAnim ();
		}
		yield return new WaitForSeconds (0.3f);
		this.gameObject.SetActive (false);
	}

	void Update () {
		// The coin total is reread on every 31st frame rather than every frame. The indicator
		// below is checked every frame.
		count++;
		if (count > 30) {
			availableCoins.text = GeneralManager.instance.GetTotalCoins ().ToString ();
			count = 0;
		}
		// The indicator is lit when either a rewarded video or the refill interstitial is ready.
		// These are the same two sources WatchVideoAndContinue tries.
		if (AdMob.instance.IsRewardedVideoLoaded () || AdMob.instance.IsInterstitialLoaded_ToRefillRewardedAds()) {
			indicator.SetActive (true);
		} else {
			indicator.SetActive (false);
		}
	}

	/// <summary>
	/// Cancelling hides this panel and shows the game-end menu. The log records whether the player
	/// could have afforded the coin revive.
	/// </summary>
	public void CancelRevivePressed(){
		SoundController.Static.PlayClickSound ();

		PlayRemoveAnim ();
		gameEndMenu.SetActive (true);

		if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DASH_MODE) {
			if (GeneralManager.instance.GetTotalCoins () < GeneralManager.instance.reviveAmount) {
				GoogleAnalyticsV4.instance.LogEvent ("RevivePanel_DASH_MODE:Cancel:NoEnoughCoins");
			} else {
				GoogleAnalyticsV4.instance.LogEvent ("RevivePanel_DASH_MODE:Cancel:HaveEnoughCoins");
			}
		} else if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE) {
			if (GeneralManager.instance.GetTotalCoins () < GeneralManager.instance.reviveAmount) {
				GoogleAnalyticsV4.instance.LogEvent ("RevivePanel_DEATH_MODE:Cancel:NoEnoughCoins");
			} else {
				GoogleAnalyticsV4.instance.LogEvent ("RevivePanel_DEATH_MODE:Cancel:HaveEnoughCoins");
			}
		}
	}

	/// <summary>
	/// Revives without any cost check or ad. This is the path offered while the tutorial is
	/// unfinished.
	/// </summary>
	public void ReviveIfTutorialIsNotDone(){
		GeneralManager.instance.gamePlayController.ReviveGame ();
	}

	/// <summary>
	/// Tries a rewarded video first and falls back to the refill interstitial, both with the REVIVE
	/// reward. The revive itself is left to the ad code. If neither is ready, only a notice is
	/// shown, and the log notes whether the device is offline.
	/// </summary>
	public void WatchVideoAndContinue(){
		if (AdMob.instance.IsRewardedVideoLoaded ()) {
			AdMob.instance.ShowRewardBasedVideo (AdMob.REWARD_TYPE.REVIVE);
			GoogleAnalyticsV4.instance.LogEvent ("RevivePanelVideo:WatchedAndRevived");
			GoogleAnalyticsV4.instance.LogEvent ("VideoPlayingOrNotAvailable:Playing:Internet Available");
			if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DASH_MODE) {
				GoogleAnalyticsV4.instance.LogEvent ("RevivePanel_DASH_MODE:WatchVideoAndContinue");
				GoogleAnalyticsV4.instance.LogEvent ("RewardedAdShownAtPlacement:Revive_DashMode");
			} else if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE) {
				GoogleAnalyticsV4.instance.LogEvent ("RevivePanel_DEATH_MODE:WatchVideoAndContinue");
				GoogleAnalyticsV4.instance.LogEvent ("RewardedAdShownAtPlacement:Revive_DeathMode");
			}
		} else if (AdMob.instance.IsInterstitialLoaded_ToRefillRewardedAds ()) {
			AdMob.instance.ShowInterstitial_ToRefillRewardedAds (AdMob.REWARD_TYPE.REVIVE);
			GoogleAnalyticsV4.instance.LogEvent ("RevivePanelVideo:WatchedAndRevived");
			GoogleAnalyticsV4.instance.LogEvent ("VideoPlayingOrNotAvailable:Playing:Internet Available");

			if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DASH_MODE) {
				GoogleAnalyticsV4.instance.LogEvent ("RevivePanel_DASH_MODE:WatchVideoAndContinue");
				GoogleAnalyticsV4.instance.LogEvent ("RewardedAdShownAtPlacement:Revive_DashMode");
			} else if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE) {
				GoogleAnalyticsV4.instance.LogEvent ("RevivePanel_DEATH_MODE:WatchVideoAndContinue");
				GoogleAnalyticsV4.instance.LogEvent ("RewardedAdShownAtPlacement:Revive_DeathMode");
			}
		} else {
			notificationText.text = "No video available";
			notificationText.gameObject.SetActive (true);
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				GoogleAnalyticsV4.instance.LogEvent ("VideoPlayingOrNotAvailable:NotAvailable:Internet not Available");
			} else {
				GoogleAnalyticsV4.instance.LogEvent ("VideoPlayingOrNotAvailable:NotAvailable:Internet Available");
			}
			GoogleAnalyticsV4.instance.LogEvent ("RevivePanelVideo:No Video");
		}
		SoundController.Static.PlayClickSound ();
	}

	public void ContinueForCoinsPressed(){
		// Defaults to false, so any mode other than dash is logged as a death-mode sink.
		bool isDashMode = false;

		if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DASH_MODE) {
			GoogleAnalyticsV4.instance.LogEvent ("RevivePanel_DASH_MODE:ContinueForCoinsPressed");
			isDashMode = true;

		} else if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE) {
			GoogleAnalyticsV4.instance.LogEvent ("RevivePanel_DEATH_MODE:ContinueForCoinsPressed");
			isDashMode = false;
		}
	
		// Example: with 500 coins and a cost of 200, the total becomes 300 and the game revives.
		// With 150 coins, only the "No enough coins" notice appears and no revive happens.
		if (GeneralManager.instance.GetTotalCoins () < GeneralManager.instance.reviveAmount) {
			notificationText.text = "No enough coins";
			notificationText.gameObject.SetActive (true);
			GoogleAnalyticsV4.instance.LogEvent ("RevivePanelContinueForCoins:No enough coins");
		} else {
			if (GeneralManager.instance.GetTotalCoins () >= GeneralManager.instance.reviveAmount) {
				GeneralManager.instance.SetTotalCoins (GeneralManager.instance.GetTotalCoins () - GeneralManager.instance.reviveAmount);
				//Analytics: Track resource
				if (isDashMode) {
					GoogleAnalyticsV4.instance.LogResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Sink, "Revive", "ReviveDashMode", "Coins", GeneralManager.instance.reviveAmount);
				} else {
					GoogleAnalyticsV4.instance.LogResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Sink, "Revive", "ReviveDeathMode", "Coins", GeneralManager.instance.reviveAmount);
				}
			}
			GeneralManager.instance.gamePlayController.ReviveGame ();
			GoogleAnalyticsV4.instance.LogEvent ("RevivePanelContinueForCoins:Revived");
		}
		SoundController.Static.PlayClickSound ();
	}

	public void StoreButtonPressed(){
		// Opens the store on top of the panel, so a purchase made there shows in the coin total at
		// the next refresh in Update.
		storeScreen.SetActive (true);
		SoundController.Static.PlayClickSound ();
	}
}
