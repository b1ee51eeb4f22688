/*
 * Manages a level-selection panel. Enabling it logs the screen, shows the coin total and shows the
 * city level masks only until the whole tutorial is done. Update keeps the coin total and the
 * video indicator current, and RemovePanel tweens the panel out before deactivating it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelSelectionPanelScript : MonoBehaviour {

	public GameObject bg;
	public Text TotalCoinsText;
	public GameObject videoIndicator;
	public GameObject balanceCoinsGO;
	public GameObject cityLevelMasks;
	public GameObject clickableUnit;



	// Use this for initialization
	void OnEnable ()
	{
		GoogleAnalyticsV4.instance.LogScreen ("LevelSelectionScreen");
		TotalCoinsText.text = GeneralManager.instance.GetTotalCoins ().ToString ();
		if(!GeneralManager.instance.IsEntireTutorialDone()){
			cityLevelMasks.SetActive(true);
		}
		else{
			cityLevelMasks.SetActive(false);
		}
	}

	// Use this for initialization
	void Start ()
	{
		
	}

	/// <summary>
	/// Hides the masks, plays the remove tweens, waits 0.3 seconds for them, then deactivates the
	/// panel and forces a garbage collection.
	/// </summary>
	IEnumerator StartRemovePanel ()
	{
		cityLevelMasks.SetActive(false);
		bg.GetComponent<TweensUI> ().PlayRemoveAnim ();
		clickableUnit.GetComponent<TweensUI> ().PlayRemoveAnim ();
		balanceCoinsGO.GetComponent<TweensUI> ().PlayRemoveAnim ();
		yield return new WaitForSeconds (0.3f);
		
		gameObject.SetActive (false);
		System.GC.Collect ();
	}

	public void RemovePanel ()
	{
		
		StartCoroutine (StartRemovePanel ());
		SoundController.Static.PlayClickSound ();
	}
	// Update is called once per frame
	void Update ()
	{
		TotalCoinsText.text = GeneralManager.instance.GetTotalCoins ().ToString ();
		if (AdMob.instance.IsRewardedVideoLoaded () || AdMob.instance.IsInterstitialLoaded_ToRefillRewardedAds ()) {
			// The activeSelf checks call SetActive only when the state actually changes.
			if (!videoIndicator.activeSelf) {
				videoIndicator.SetActive (true);
			}
		}  else {
			if (videoIndicator.activeSelf) {
				videoIndicator.SetActive (false);
			}
		}
	}



}
