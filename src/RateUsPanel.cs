/*
 * Shows a prompt asking the player to rate the game or send a suggestion, either from the main
 * menu or at the end of a game (isThisInGame). RateUsNow opens the store and sets
 * isRateNowPressed. When the app resumes, OnApplicationPause sees that flag and either closes the
 * panel back to the main menu or leaves the game. The back button closes the panel the same way,
 * but in game it chooses main menu or restart from the stored "ButtonPressed1" value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RateUsPanel : MonoBehaviour {

	public bool isThisInGame;
	public GameObject bg;
	public GameObject mainMenuPanel;

	Image image;
	bool startImageBlackout;
	bool removeImageBlackout;

	float elapsedTime;

	public GameObject blackPanel;

	bool isRateNowPressed;

	void Start () {
		
	}

	/// <summary>
	/// Resetting the fade state here restarts the in-game fade from nearly transparent black (alpha
	/// 1/255) every time the panel is shown.
	/// </summary>
	void OnEnable(){
		GoogleAnalyticsV4.instance.LogScreen ("RateUsScreen");
		startImageBlackout = true;	
		image = GetComponent<Image>();
		image.color = new Color (0, 0, 0, 1f/255f);
		removeImageBlackout = false;
		elapsedTime = 0;
	}

	/// <summary>
	/// All the work runs before the single yield. An ad is tried only when the remote switch is 1
	/// and the stored session counter has reached the remote threshold; for example, threshold 3
	/// with counter 2 loads MainMenu directly. The order of preference is a loaded interstitial,
	/// then the custom ad, then a plain scene load. The black panel is raised on every path.
	/// </summary>
	IEnumerator MainMenuOnEndMenuPressed(){
		if (FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal ("Enable_GameOver_InterstitialAds") == 1) {
			if (FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal ("EnableGameOverInterstitialAdsFromGameCounter") <= PlayerPrefs.GetInt ("EndOfSessionCounter", 0)) {
				if (GeneralManager.instance.IsInterstitialLoaded ()) {
					blackPanel.SetActive (true);
					GoogleAnalyticsV4.instance.LogEvent ("InterstitialAdShownAtPlacement:MainMenuButtonOnEndMenu");
					GeneralManager.instance.ShowInterstitial (AdMob.NEXT_STATE_AFTER_INTERSTITIAL.MAIN_MENU_SCENE);
				} else if (MyCustomAdManager.instance.IsMyAdReady ()) {
					blackPanel.SetActive (true);
					MyCustomAdManager.instance.ShowMyAd (MyCustomAdManager.AD_PLACEMENT.GAME_OVER);
				} else {
					blackPanel.SetActive (true);
					SceneManager.LoadScene ("MainMenu");
				}
			} else {
				blackPanel.SetActive (true);
				SceneManager.LoadScene ("MainMenu");
			}
		} else {
			blackPanel.SetActive (true);
			SceneManager.LoadScene ("MainMenu");
		}

		SoundController.Static.PlayClickSound ();

		yield return null;
	}

	/// <summary>
	/// Uses the same gating as the main-menu path, but there is no custom-ad fallback and the
	/// destination is Ingame.
	/// </summary>
	IEnumerator RestartOnEndMenuPressed(){
		if (FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal ("Enable_GameOver_InterstitialAds") == 1) {
			if (FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal ("EnableGameOverInterstitialAdsFromGameCounter") <= PlayerPrefs.GetInt ("EndOfSessionCounter", 0)) {
				if (GeneralManager.instance.IsInterstitialLoaded ()) {
					blackPanel.SetActive (true);
					GoogleAnalyticsV4.instance.LogEvent ("InterstitialAdShownAtPlacement:RestartButtonOnEndMenu");
					GeneralManager.instance.ShowInterstitial (AdMob.NEXT_STATE_AFTER_INTERSTITIAL.INGAME_SCENE);
				} else {
					blackPanel.SetActive (true);
					SceneManager.LoadScene ("Ingame");
				}
			} else {
				blackPanel.SetActive (true);
				SceneManager.LoadScene ("Ingame");
			}
		} else {
			blackPanel.SetActive (true);
			SceneManager.LoadScene ("Ingame");
		}

		SoundController.Static.PlayClickSound ();

		yield return null;
	}

	/// <summary>
	/// Only a resume (pauseStatus false) that follows RateUsNow counts. The flag is cleared first
	/// so that a later resume does not repeat the exit.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if (!pauseStatus) {
			if (isRateNowPressed) {
				isRateNowPressed = false;

				if (!isThisInGame) {
					StartCoroutine (StartRemovePanel ());
					mainMenuPanel.SetActive (true);
				} else {
					StartCoroutine(MainMenuOnEndMenuPressed());
				}
			}
		}
	}

	public void RateUsNow(){
		SoundController.Static.PlayClickSound ();

		GeneralManager.instance.RateUsNow ();
		isRateNowPressed = true;//Set when moving to play store to rate
		// This is stored as soon as the store is opened, whether or not a rating is left.
		PlayerPrefs.SetInt ("IS_RATED", 1);

		GoogleAnalyticsV4.instance.LogFirebaseEvent ("RateUsDone");
		GoogleAnalyticsV4.instance.LogEvent ("RateUsPanel_UI_CLICK:RateNowPressed");
		GoogleAnalyticsV4.instance.LogEvent ("RateUsPressedPlacement:RatsUsPanel");
	}

	public void SendSuggestions(){
		SoundController.Static.PlayClickSound ();

		GoogleAnalyticsV4.instance.LogEvent ("RateUsPanel_UI_CLICK:SuggestionPressed");

		Application.OpenURL("mailto:feedback@studio.example?subject=PoliceChaseDeathRace - Suggestion&body=");
	}

	/// <summary>
	/// The 0.3 second wait lets the background's removal tween play before the panel is hidden.
	/// </summary>
	IEnumerator StartRemovePanel(){
		bg.GetComponent <TweensUI>().PlayRemoveAnim ();
		yield return new WaitForSeconds (0.3f);
		this.gameObject.SetActive (false);
	}

	public void RateUsPanelBackPressed(){
		SoundController.Static.PlayClickSound ();
		GoogleAnalyticsV4.instance.LogEvent ("RateUsPanel_UI_CLICK:BackPressed");
		if (!isThisInGame) {
			StartCoroutine (StartRemovePanel ());
			mainMenuPanel.SetActive (true);
		} else {
			// The key defaults to 1, so when nothing is stored the main-menu path is taken.
			if (PlayerPrefs.GetInt ("ButtonPressed1", 1) == 1) {
				StartCoroutine(MainMenuOnEndMenuPressed());
			}//if Restart button is pressed
			else {
				StartCoroutine (RestartOnEndMenuPressed ());
			}
		}
	}

	void Update () {
		//while the panel appears, fade the background image from transparent black to opaque grey
		if (isThisInGame) {
			if (startImageBlackout) {
				// Dividing by 0.5 makes elapsedTime reach 1 after half a second. At 0.25 s it is
				// 0.5, which gives grey 50/255 at alpha 0.5.
				elapsedTime += Time.deltaTime / 0.5f;
				image.color = new Color (elapsedTime * 100 / 255, elapsedTime * 100 / 255, elapsedTime * 100 / 255, elapsedTime * 255 / 255);
				if (elapsedTime >= 1) {
					startImageBlackout = false;
					elapsedTime = 0;
					// Snaps to the final colour because the last step usually overshoots 1.
					image.color = new Color (100f / 255f, 100f / 255f, 100f / 255f, 255f / 255f);
				}
			}
		}
	}
}
