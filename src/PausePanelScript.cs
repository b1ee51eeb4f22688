/*
 * Drives a pause overlay: enabling it fades a black backdrop in and hooks the coin-award notice,
 * Update advances whichever fade flag is set, and PlayRemoveAnim plays the children's exit tweens
 * and fades out before hiding the panel. The video button picks an ad kind by availability and
 * logs analytics, and OnDisable undoes the OnEnable subscription.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PausePanelScript : MonoBehaviour
{
	public GameObject bg;
	public GameObject watchButton;
	public GameObject videoAdIndicator;
	public GameObject settingsPanel;
	private Image image;
	private bool startImageBlackout;
	private bool removeImageBlackout;
	/// <summary>
	/// Fade progress from 0 to 1 over half a second, reset whenever a fade starts or ends.
	/// </summary>
	private float elapsedTime;
	public GameObject clickableUnit;
	public Text notificationText;

    void Awake()
    {
        
    }

    private void OnDisable()
    {
		AdMob.CoinAwarded -= CoinAwardNow;
    }
    


    public void PlayRemoveAnim()
    {
        StartCoroutine(StartRemovePanel());
		SoundController.Static.PlayClickSound ();
    }

    private IEnumerator StartRemovePanel()
    {
		// Starts the fade-out from full overlay alpha; image is only assigned in OnEnable, so the
		// panel must have been enabled first.
		image.color = new Color (0f, 0f, 0f, 200f / 255f);
		startImageBlackout = false;
		removeImageBlackout = true;
		elapsedTime = 0f;
		bg.GetComponent<TweensUI>().PlayRemoveAnim();
		clickableUnit.GetComponent<TweensUI>().PlayRemoveAnim();
		watchButton.GetComponent<TweensUI>().PlayRemoveAnim();
		// The panel hides after 0.3 s, before the 0.5 s fade ends, so the fade stops part-way, at
		// about 80/255 alpha.
		yield return new WaitForSeconds(0.3f);
        
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
		GoogleAnalyticsV4.instance.LogScreen("PauseScreen");
		image = GetComponent<Image> ();
		image.color = new Color (0f, 0f, 0f, 1f/255f);
		startImageBlackout = true;
		removeImageBlackout = false;
		elapsedTime = 0f;

		// The indicator shows when either ad kind could be played by ShowVideoOnPauseMenu.
		if (AdMob.instance.IsRewardedVideoLoaded() || AdMob.instance.IsInterstitialLoaded_ToRefillRewardedAds())
			videoAdIndicator.SetActive (true);
		else
			videoAdIndicator.SetActive (false);
		// Paired with the removal in OnDisable, so re-enabling never adds a second handler.
		AdMob.CoinAwarded += CoinAwardNow;
		notificationText.gameObject.SetActive (false);
		
		
		System.GC.Collect ();
    }

	public void ShowVideoOnPauseMenu()
	{		
		// A rewarded video wins over the refill interstitial; with neither, only the reason is
		// logged.
		if (AdMob.instance.IsRewardedVideoLoaded ()) {
			AdMob.instance.ShowRewardBasedVideo(AdMob.REWARD_TYPE.COINS);
			GoogleAnalyticsV4.instance.LogEvent ("VideoPlayingOrNotAvailable:Playing:Internet Available");
			GoogleAnalyticsV4.instance.LogEvent ("RewardedAdShownAtPlacement:PauseMenuVideoButton");
		}else if (AdMob.instance.IsInterstitialLoaded_ToRefillRewardedAds ()) {
			AdMob.instance.ShowInterstitial_ToRefillRewardedAds(AdMob.REWARD_TYPE.COINS);
			GoogleAnalyticsV4.instance.LogEvent ("VideoPlayingOrNotAvailable:Playing:Internet Available");
			GoogleAnalyticsV4.instance.LogEvent ("InterstitialAd_For_Reward_ShownAtPlacement:PauseMenuVideoButton");
		}  else if(Application.internetReachability == NetworkReachability.NotReachable) {
			GoogleAnalyticsV4.instance.LogEvent ("VideoPlayingOrNotAvailable:NotAvailable:Internet not Available");
		} else {
			GoogleAnalyticsV4.instance.LogEvent ("VideoPlayingOrNotAvailable:NotAvailable:Internet Available");
		}

		GoogleAnalyticsV4.instance.LogEvent ("PauseMenu_UI_CLICK:VideoPressed");

		SoundController.Static.PlayClickSound ();
	}
		

	private void CoinAwardNow(object obj, System.EventArgs args)
	{
		notificationText.gameObject.SetActive(true);
		// The sender is printed as the amount, so 50 gives "50 coins awarded".
		notificationText.text = obj.ToString() + " coins awarded";
	}

	public void SettingsClicked ()
	{
		PlayRemoveAnim ();
		settingsPanel.SetActive (true);
		SoundController.Static.PlayClickSound ();
		GoogleAnalyticsV4.instance.LogEvent ("PauseMenu_UI_CLICK:SettingsPressed");
	}

	void Update()
	{
		if (startImageBlackout) {
			// Dividing by 0.5 makes progress reach 1 after half a second; progress 0.5 gives alpha
			// 100/255.
			elapsedTime += (Time.deltaTime) / 0.5f;
			image.color = new Color (0f, 0f, 0f, elapsedTime * 200f / 255f);
			if (elapsedTime >= 1f) {
				startImageBlackout = false;
				elapsedTime = 0f;
				image.color = new Color (0f, 0f, 0f, 200f / 255f);
			}
		} else if (removeImageBlackout) {
			elapsedTime += (Time.deltaTime) / 0.5f;
			image.color = new Color (0f, 0f, 0f, (200f - elapsedTime * 200f) / 255f);
			if (elapsedTime >= 1f) {
				startImageBlackout = false;
				removeImageBlackout = false;
				elapsedTime = 0f;
				// Ends at the same 1/255 alpha that OnEnable starts from.
				image.color = new Color (0f, 0f, 0f, 1f / 255f);
			}
		}
	}
}
