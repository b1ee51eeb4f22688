/*
 * Shows a house ad chosen at random from up to five downloaded images on the "AdViewPanel" object,
 * and remembers the matching game link for a click. The panel is hidden by MyAdClicked or
 * MyAdCancelled; a cancel on a game-over placement also loads the main menu. The manager persists
 * across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MyCustomAdManager : MonoBehaviour {

	public static MyCustomAdManager instance = null;
	[HideInInspector]
	public Image myAdView;
	private string gameClickLink;
	[HideInInspector]
	public AD_PLACEMENT adPlacement = AD_PLACEMENT.OTHER;
	[HideInInspector]
	public enum AD_PLACEMENT{
		GAME_OVER = 0,
		OTHER = 1
	}

	void Awake() {
		instance = this;
		// Kept across scene loads, so the instance survives the MainMenu load done by
		// MyAdCancelled.
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Builds a list of the 1-based numbers of the images that are present, picks one at random and
	/// converts it to a 0-based case.
	/// </summary>
	public void ShowMyAd(AD_PLACEMENT adPlacement1)
	{
		adPlacement = adPlacement1;

		int i = 0;
		int count = 0;
		List<int> images = new List<int>();
		if(GeneralManager.instance.MoreGamesImage1 != null)
		{
			images.Add(1);
		}
		if(GeneralManager.instance.MoreGamesImage2 != null)
		{
			images.Add(2);
		}
		if(GeneralManager.instance.MoreGamesImage3 != null)
		{
			images.Add(3);
		}
		if(GeneralManager.instance.MoreGamesImage4 != null)
		{
			images.Add(4);
		}
		if(GeneralManager.instance.MoreGamesImage5 != null)
		{
			images.Add(5);
		}
		// Example: images 2 and 4 present gives the list [2, 4]; a pick of 1 gives 4, then case 3,
		// which shows image 4 with Game4_Link.
		i = Random.Range(0, images.Count);
		Debug.LogError ("images.Count:" + images.Count + ":" + i);
		// With no images Unity's integer Random.Range(0, 0) returns 0, so case 0 runs and its null
		// check shows nothing.
		if(images.Count > 0)
		{
			i = images[i] - 1;
		}
		switch(i)
		{
		case 0:
		{


			if(GeneralManager.instance.MoreGamesImage1 != null)
			{
				// Each case turns on the panel's Image and first child, builds a sprite covering
				// the whole texture, logs the screen view and stores that game's link.
				myAdView = GameObject.Find("AdViewPanel").GetComponent<Image>();
				GameObject.Find("AdViewPanel").transform.GetChild(0).gameObject.SetActive(true);
				myAdView.enabled = true;
				
				Sprite spr = Sprite.Create(GeneralManager.instance.MoreGamesImage1, new Rect(0, 0, GeneralManager.instance.MoreGamesImage1.width, GeneralManager.instance.MoreGamesImage1.height), Vector2.zero);
				myAdView.sprite = spr;
				GoogleAnalyticsV4.instance.LogScreen("MyCustomAd");
				gameClickLink = GeneralManager.instance.moreGamesData.Game1_Link;
			}
		}break;
		case 1:
		{
			if(GeneralManager.instance.MoreGamesImage2 != null)
			{
				myAdView = GameObject.Find("AdViewPanel").GetComponent<Image>();
				GameObject.Find("AdViewPanel").transform.GetChild(0).gameObject.SetActive(true);
				myAdView.enabled = true;
				
				Sprite spr = Sprite.Create(GeneralManager.instance.MoreGamesImage2, new Rect(0, 0, GeneralManager.instance.MoreGamesImage2.width, GeneralManager.instance.MoreGamesImage2.height), Vector2.zero);
				myAdView.sprite = spr;
				GoogleAnalyticsV4.instance.LogScreen("MyCustomAd");
				gameClickLink = GeneralManager.instance.moreGamesData.Game2_Link;
			}
		}break;
		case 2:
		{
			if(GeneralManager.instance.MoreGamesImage3 != null)
			{
				myAdView = GameObject.Find("AdViewPanel").GetComponent<Image>();
				GameObject.Find("AdViewPanel").transform.GetChild(0).gameObject.SetActive(true);
				myAdView.enabled = true;
				
				Sprite spr = Sprite.Create(GeneralManager.instance.MoreGamesImage3, new Rect(0, 0, GeneralManager.instance.MoreGamesImage3.width, GeneralManager.instance.MoreGamesImage3.height), Vector2.zero);
				myAdView.sprite = spr;
				GoogleAnalyticsV4.instance.LogScreen("MyCustomAd");
				gameClickLink = GeneralManager.instance.moreGamesData.Game3_Link;
			}
		}break;
		case 3:
		{
			if(GeneralManager.instance.MoreGamesImage4 != null)
			{
				myAdView = GameObject.Find("AdViewPanel").GetComponent<Image>();
				GameObject.Find("AdViewPanel").transform.GetChild(0).gameObject.SetActive(true);
				myAdView.enabled = true;
				
				Sprite spr = Sprite.Create(GeneralManager.instance.MoreGamesImage4, new Rect(0, 0, GeneralManager.instance.MoreGamesImage4.width, GeneralManager.instance.MoreGamesImage4.height), Vector2.zero);
				myAdView.sprite = spr;
				GoogleAnalyticsV4.instance.LogScreen("MyCustomAd");
				gameClickLink = GeneralManager.instance.moreGamesData.Game4_Link;
			}
		}break;
		case 4:
		{
			if(GeneralManager.instance.MoreGamesImage5 != null)
			{
				myAdView = GameObject.Find("AdViewPanel").GetComponent<Image>();
				GameObject.Find("AdViewPanel").transform.GetChild(0).gameObject.SetActive(true);
				myAdView.enabled = true;
				
				Sprite spr = Sprite.Create(GeneralManager.instance.MoreGamesImage5, new Rect(0, 0, GeneralManager.instance.MoreGamesImage5.width, GeneralManager.instance.MoreGamesImage5.height), Vector2.zero);
				myAdView.sprite = spr;
				GoogleAnalyticsV4.instance.LogScreen("MyCustomAd");
				gameClickLink = GeneralManager.instance.moreGamesData.Game5_Link;
			}
		}break;
		}
	}

	/// <summary>
	/// True only when the network is reachable and at least one of the five images is present.
	/// </summary>
	public bool IsMyAdReady()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			if(GeneralManager.instance.MoreGamesImage1 != null || GeneralManager.instance.MoreGamesImage2 != null || GeneralManager.instance.MoreGamesImage3 != null || GeneralManager.instance.MoreGamesImage4 != null || GeneralManager.instance.MoreGamesImage5 != null)
			{
				return true;
			}else
			{
				return false;
			}
		}else
		{
			return false;
		}
		
	}

	/// <summary>
	/// Requires a prior ShowMyAd that set myAdView, since it is used here before being cleared.
	/// </summary>
	public void MyAdCancelled()
	{
		myAdView.enabled = false;
		myAdView = null;
		GameObject.Find("AdViewPanel").transform.GetChild(0).gameObject.SetActive(false);
		GoogleAnalyticsV4.instance.LogEvent ("MyCustomAdEvent:Cancelled");
		// Only a game-over placement leaves for the main menu after a cancel.
		if(adPlacement == AD_PLACEMENT.GAME_OVER)
		{
			Application.LoadLevel("MainMenu");
		}
	}
	
	public void MyAdClicked()
	{
		// Opens the link stored by the last ShowMyAd before hiding the panel.
		Application.OpenURL(gameClickLink);
		myAdView.enabled = false;
		myAdView = null;
		GameObject.Find("AdViewPanel").transform.GetChild(0).gameObject.SetActive(false);
		GoogleAnalyticsV4.instance.LogEvent ("MyCustomAdEvent:Clicked");
	}
}
