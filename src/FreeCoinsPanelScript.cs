/*
 * Runs a free-coins and coin-pack purchase panel. Enabling it hides the three reward buttons,
 * fills the six pack labels from StoreManager once that is initialised, reveals the buttons one by
 * one, starts a half-second fade-in of a black overlay on this object's Image and subscribes to
 * AdMob.CoinAwarded. Disabling it hides the buttons and unsubscribes. Update keeps the coin total
 * current, advances whichever overlay fade is running and shows the video indicator while either
 * ad type is loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class FreeCoinsPanelScript : MonoBehaviour {

	public GameObject bg;
	public Text TotalCoinsText;
	public GameObject videoButtonIndicator;
	/// <summary>
	/// Fade progress from 0 to 1, shared by the fade-in and fade-out in Update and reset whenever
	/// either fade starts or ends.
	/// </summary>
	float elapsedTime;
	public GameObject videoAdButton;
	public GameObject shareButton;
	public GameObject inviteButton;

	public Text IAP_Desc1;
	public Text IAP_Desc2;
	public Text IAP_Desc3;
	public Text IAP_Desc4;
	public Text IAP_Desc5;
	public Text IAP_Desc6;

	public Text IAP_price1;
	public Text IAP_price2;
	public Text IAP_price3;
	public Text IAP_price4;
	public Text IAP_price5;
	public Text IAP_price6;

	Image image;
	/// <summary>
	/// Only one fade runs at a time: every place that sets one of these flags true clears the
	/// other.
	/// </summary>
	bool startImageBlackout=false;
	bool removeImageBlackout=false;

	public Text notificationText;

	void OnDisable ()
	{
		inviteButton.SetActive (false);
		shareButton.SetActive (false);
		videoAdButton.SetActive (false);
		// Removing a newly built delegate works because delegates compare by target and method, so
		// this undoes the += in OnEnable and stops a second handler being added on re-enable.
		AdMob.CoinAwarded -= new EventHandler (CoinAwardNow);

	}
	void OnEnable ()
	{
		GoogleAnalyticsV4.instance.LogScreen ("GetCashScreen");
		// The buttons and the notice are hidden first so that StartButtonAnimation can reveal them
		// in order on every enable.
		notificationText.gameObject.SetActive (false);
		inviteButton.SetActive (false);
		shareButton.SetActive (false);
		videoAdButton.SetActive (false);
		TotalCoinsText.text = GeneralManager.instance.GetTotalCoins ().ToString ();
		// If the store is not initialised yet, the six pack labels keep whatever text they already
		// had.
		if (StoreManager.instance.isInitialised) {
			IAP_Desc1.text = StoreManager.instance.iap_CoinPack1_Description + " Coins Pack";
			IAP_price1.text = StoreManager.instance.iap_CoinPack1_Cost;
			IAP_Desc2.text = StoreManager.instance.iap_CoinPack2_Description + " Coins Pack";
			IAP_price2.text = StoreManager.instance.iap_CoinPack2_Cost;
			IAP_Desc3.text = StoreManager.instance.iap_CoinPack3_Description + " Coins Pack";
			IAP_price3.text = StoreManager.instance.iap_CoinPack3_Cost;

			IAP_Desc4.text = StoreManager.instance.iap_CoinPack4_Description + " Coins Pack";
			IAP_price4.text = StoreManager.instance.iap_CoinPack4_Cost;
			IAP_Desc5.text = StoreManager.instance.iap_CoinPack5_Description + " Coins Pack";
			IAP_price5.text = StoreManager.instance.iap_CoinPack5_Cost;
			IAP_Desc6.text = StoreManager.instance.iap_CoinPack6_Description + " Coins Pack";
			IAP_price6.text = StoreManager.instance.iap_CoinPack6_Cost;

		}
		StartCoroutine (StartButtonAnimation ());

		image = GetComponent<Image> ();
		// The overlay starts at alpha 1/255, and Update fades it up to 200/255.
		image.color = new Color (000f / 255f, 000f / 255f, 000f / 255f, 1f / 255f);
		startImageBlackout = true;
		removeImageBlackout = false;
		elapsedTime = 0f;
		AdMob.CoinAwarded += new EventHandler (CoinAwardNow);

	}

	public void TwitterShare ()
	{
		GeneralManager.instance.ShareOnTwitter ();
		GoogleAnalyticsV4.instance.LogEvent ("FreeCoinsPanel_UI_CLICK:TwitterShare");
	}


	/// <summary>
	/// Starts the overlay fade-out and the remove tweens on the background and the three buttons,
	/// then deactivates the panel after 0.3 seconds, which also runs OnDisable.
	/// </summary>
	IEnumerator StartRemovePanel ()
	{
		image.color = new Color (000f / 255f, 000f / 255f, 000f / 255f, 200f / 255f);
		startImageBlackout = false;
		removeImageBlackout = true;
		elapsedTime = 0f;
		bg.GetComponent<TweensUI> ().PlayRemoveAnim ();
		videoAdButton.GetComponent<TweensUI> ().PlayRemoveAnim ();
		shareButton.GetComponent<TweensUI> ().PlayRemoveAnim ();
		inviteButton.GetComponent<TweensUI> ().PlayRemoveAnim ();
		yield return new WaitForSeconds (0.3f);
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Closes the panel at once, with no tween or fade, unlike PlayRemoveAnim.
	/// </summary>
	public void RemoveThisPanel ()
	{
		this.gameObject.SetActive (false);
		SoundController.Static.PlayClickSound ();
	}

	public void PlayRemoveAnim ()
	{
		StartCoroutine (StartRemovePanel ());
		SoundController.Static.PlayClickSound ();
	}

	/// <summary>
	/// Reveals the invite, video and share buttons 0.1 seconds apart, so share appears 0.2 seconds
	/// after invite.
	/// </summary>
	IEnumerator StartButtonAnimation ()
	{

		float diff = 0.1f;
		inviteButton.SetActive (true);
		yield return new WaitForSeconds (diff);
		videoAdButton.SetActive (true);
		yield return new WaitForSeconds (diff);
		shareButton.SetActive (true);
	}
	// Use this for initialization
	void Start ()
	{
		
	}

	
	public void FBInvite ()
	{
		GeneralManager.instance.FBInvite ();
		GoogleAnalyticsV4.instance.LogEvent ("FreeCoinsPanel_UI_CLICK:FBInvite");
		SoundController.Static.PlayClickSound ();
	}

	public void ShowFacebookShare ()
	{
		
		GeneralManager.instance.ShowFacebookShare (null);
		GoogleAnalyticsV4.instance.LogEvent ("FreeCoinsPanel_UI_CLICK:ShowFacebookShare");
		SoundController.Static.PlayClickSound ();
	}
	/// <summary>
	/// Handler for AdMob.CoinAwarded; the amount shown comes from the sender object, not from the
	/// event args.
	/// </summary>
	void CoinAwardNow (System.Object obj, System.EventArgs args)
	{
		notificationText.gameObject.SetActive (true);
		notificationText.text = obj.ToString () + " coins awarded";
	}
	/// <summary>
	/// Tries a rewarded video first, then the interstitial used to refill rewards, both with
	/// REWARD_TYPE.COINS; if neither is loaded, it logs whether the device is offline and shows a
	/// notice.
	/// </summary>
	public void ShowVideo ()
	{
		
		if (AdMob.instance.IsRewardedVideoLoaded ()) {
			AdMob.instance.ShowRewardBasedVideo (AdMob.REWARD_TYPE.COINS);
			GoogleAnalyticsV4.instance.LogEvent ("VideoPlayingOrNotAvailable:Playing:Internet Available");
			GoogleAnalyticsV4.instance.LogEvent ("RewardedAdShownAtPlacement:FreeCoinsPanel");

		} else {
			if (AdMob.instance.IsInterstitialLoaded_ToRefillRewardedAds ()) {
				AdMob.instance.ShowInterstitial_ToRefillRewardedAds (AdMob.REWARD_TYPE.COINS);
				GoogleAnalyticsV4.instance.LogEvent ("VideoPlayingOrNotAvailable:Playing:Internet Available");
				GoogleAnalyticsV4.instance.LogEvent ("InterstitialAd_For_Reward_ShownAtPlacement:FreeCoinsPanel");

			}

			else {
				if (Application.internetReachability == NetworkReachability.NotReachable) {
					GoogleAnalyticsV4.instance.LogEvent ("VideoPlayingOrNotAvailable:NotAvailable:Internet not Available");

				} else {
					GoogleAnalyticsV4.instance.LogEvent ("VideoPlayingOrNotAvailable:NotAvailable:Internet Available");
				}
				notificationText.gameObject.SetActive (true);
				notificationText.text = "No video available";
			}
		}
		

	
		GoogleAnalyticsV4.instance.LogEvent ("FreeCoinsPanel_UI_CLICK:ShowVideo");
		SoundController.Static.PlayClickSound ();
	}



	/// <summary>
	/// Shows the same message as CoinAwardNow, for callers that pass the amount directly.
	/// </summary>
	public void ShowCoinAwardedNotification(int coins){
		notificationText.gameObject.SetActive (true);
		notificationText.text=coins.ToString()+" coins awarded";
	}

	// Update is called once per frame
	void Update ()
	{
		TotalCoinsText.text = GeneralManager.instance.GetTotalCoins ().ToString ();

		if (startImageBlackout) {
			// Dividing by 0.5 makes the fade last half a second: at 60 frames per second each step
			// adds about 0.033, so after 15 frames elapsedTime is 0.5 and alpha is 100/255.
			elapsedTime += Time.deltaTime / 0.5f;
			image.color = new Color (000f / 255f, 000f / 255f, 000f / 255f, (elapsedTime * 200f) / 255f);
			if (elapsedTime >= 1f) {
				startImageBlackout = false;
				elapsedTime = 0f;
				image.color = new Color (000f / 255f, 000f / 255f, 000f / 255f, 200f / 255f);
			}
		} else if (removeImageBlackout) {
			elapsedTime += Time.deltaTime / 0.5f;
			// Mirrors the fade-in, taking alpha from 200/255 down toward 0 and ending at 1/255.
			image.color = new Color (000f / 255f, 000f / 255f, 000f / 255f, (200f - (elapsedTime * 200f)) / 255f);
			if (elapsedTime >= 1f) {
				startImageBlackout = false;
				removeImageBlackout = false;
				elapsedTime = 0f;
				image.color = new Color (000f / 255f, 000f / 255f, 000f / 255f, 1f / 255f);
			}
		}
		// Lights the indicator under the same two conditions that let ShowVideo play an ad.
		if (AdMob.instance.IsRewardedVideoLoaded () || AdMob.instance.IsInterstitialLoaded_ToRefillRewardedAds ()) {
			videoButtonIndicator.SetActive (true);
		} else {
			videoButtonIndicator.SetActive (false);
		}
	
	
	}


	/// <summary>
	/// Each pack handler forwards to the matching StoreManager method and plays a click sound.
	/// </summary>
	public void IAP_CoinPack1_Pressed ()
	{
		StoreManager.instance.IAP_CoinPack1_Pressed ();
		SoundController.Static.PlayClickSound ();

	}
	
	public void IAP_CoinPack2_Pressed ()
	{
		StoreManager.instance.IAP_CoinPack2_Pressed ();
		SoundController.Static.PlayClickSound ();

	}
	public void IAP_CoinPack3_Pressed ()
	{
		StoreManager.instance.IAP_CoinPack3_Pressed ();
		SoundController.Static.PlayClickSound ();
	}
	
	public void IAP_CoinPack4_Pressed ()
	{
		StoreManager.instance.IAP_CoinPack4_Pressed ();
		SoundController.Static.PlayClickSound ();

	}
	
	public void IAP_CoinPack5_Pressed ()
	{
		StoreManager.instance.IAP_CoinPack5_Pressed ();
		SoundController.Static.PlayClickSound ();

	}
	public void IAP_CoinPack6_Pressed ()
	{
		StoreManager.instance.IAP_CoinPack6_Pressed ();
		SoundController.Static.PlayClickSound ();
	}
}
