/*
 * Drives the launch screen: a three-dot loading animation and the move to the main menu. When
 * online, it may show a launch interstitial first. AdMob background events are subscribed in Start
 * and released in OnDisable.
 */
using UnityEngine;
using System.Collections;

public class SpalshScreen : MonoBehaviour {

	public GameObject loadingDot1;
	public GameObject loadingDot2;
	public GameObject loadingDot3;
	public GameObject bgForAd;

	AsyncOperation asyn;

	void Awake(){
		PlayerPrefs.SetInt("SHOW_GPGS", 0);
	}
	/// <summary>
	/// One cycle lights one, two, then three dots, 0.5 s each, so it repeats every 1.5 s while the
	/// object is active.
	/// </summary>
	IEnumerator StartDotAnimation(){
		while (this.gameObject.activeSelf) {
			loadingDot1.SetActive (true);
			loadingDot2.SetActive (false);
			loadingDot3.SetActive (false);
			yield return new WaitForSeconds (0.5f);

			loadingDot1.SetActive (true);
			loadingDot2.SetActive (true);
			loadingDot3.SetActive (false);
			yield return new WaitForSeconds (0.5f);

			loadingDot1.SetActive (true);
			loadingDot2.SetActive (true);
			loadingDot3.SetActive (true);
			yield return new WaitForSeconds (0.5f);
		}
	}

	void Start () {
		StartCoroutine (loadMenuLevel ());
		StartCoroutine (StartDotAnimation ());
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		AdMob.ShowBGForAd += ShowBGImageForAd;
		AdMob.RemoveBGForAd += RemoveBGImageForAd;
	}

	void OnDisable(){
		AdMob.ShowBGForAd -= ShowBGImageForAd;
		AdMob.RemoveBGForAd -= RemoveBGImageForAd;
	}

	void ShowBGImageForAd(object obj, System.EventArgs args) {
		bgForAd.SetActive (true);
	}
	void RemoveBGImageForAd(object obj, System.EventArgs args) {
	}

	IEnumerator loadMenuLevel(){
		int counter = 0;

		// Offline, the menu loads at once without polling.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			Application.LoadLevel ("MainMenu");
			yield return null;
		} else {
			// Polls once a second; forcing the counter to 100 skips the launch ad and goes straight
			// to the menu.
			while (this.gameObject.activeSelf) {
				// The counter rises before each one-second wait, so the check after eleven waits
				// (counter 11) loads the menu if no ad came.
				counter++;
				yield return new WaitForSeconds (1f);
				if (FirebaseRemoteConfigManager.instance.isFirebaseRemoteConfigReady ) {
					if (FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal ("EnableAdAtLaunch") == 0) {
						counter = 100;
					} else if (FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal ("EnableLaunchAdFromLaunchNumber") > GeneralManager.instance.GetLaunchNumber ()) {
						counter = 100;
					}
				}
				// ShowInterstitial is given MAIN_MENU_SCENE, so after the ad the main menu is
				// still the destination.
				if (counter < 100 && AdMob.instance.IsLoaded ()) {
					GeneralManager.instance.SetLocalNotifications ();
					GeneralManager.instance.ShowInterstitial (AdMob.NEXT_STATE_AFTER_INTERSTITIAL.MAIN_MENU_SCENE);
					break;
				} else if (counter > 10) {
					GeneralManager.instance.SetLocalNotifications ();
					Application.LoadLevel ("MainMenu");
					break;
				}
			}
		}
	}
}
