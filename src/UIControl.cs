/*
 * Drives the in-race HUD: a 3-2-1-GO countdown before play, pause and resume, revive, and return
 * to the main menu, with interstitial ads gated by remote config values. Countdown, pause and menu
 * work runs in coroutines that switch the CountDown objects, ingameMenu and pauseMenu. It
 * exchanges state with the rest of the game through static flags such as isCountdownGoingOn and
 * isGamePaused and the arrow and nitrous flags on GamePlayController. OnEnable subscribes
 * onGameEnd to playerCarControl.gameEnded and starts the first countdown, and OnDisable
 * unsubscribes, so the handler is attached only while the HUD is active.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIControl : MonoBehaviour
{
	public Camera UICamera;

	public GameObject CountDown_1;

	public GameObject CountDown_2;

	public GameObject CountDown_3;

	public GameObject CountDown_GO;

	public GameObject blackObj;

	public GameObject revivePanel;

	public GameObject pauseMenu;

	public GameObject ingameMenu;

	public GameObject gameOverMenu;

	public GameObject insuffiecientCoinsScreen;

	public static bool isBrakesOn;

	/// <summary>
	/// True from the start of a countdown until its GO image is hidden; static so other classes can
	/// read it without a reference.
	/// </summary>
	public static bool isCountdownGoingOn;

	public GamePlayController gamePlayController;

	public Image myAdImage;

	/// <summary>
	/// Set true by PauseRunningGame and cleared only at the end of a countdown, so a resumed game
	/// still counts as paused until GO finishes.
	/// </summary>
	public static bool isGamePaused = false;

	private void OnEnable()
	{
		// OnDisable removes this with a new delegate, which works because delegates compare equal
		// by target and method.
		playerCarControl.gameEnded += new System.EventHandler(onGameEnd);
		CountDown_1.SetActive(false);
		CountDown_2.SetActive(false);
		CountDown_3.SetActive(false);
		CountDown_GO.SetActive(false);
		isCountdownGoingOn = true;
		StartCoroutine(ShowCountdown());
	}

	public void QuickRaceLaunchPanelContinuePressed()
	{
		StartCoroutine(ShowCountdown());
		SoundController.Static.PlayClickSound();
	}

	public void BackFromGetCashScreen()
	{
		// Leaves the coins screen to its own remove animation and brings the revive panel back.
		insuffiecientCoinsScreen.GetComponent<FreeCoinsPanelScript>().PlayRemoveAnim();
		revivePanel.SetActive(true);
		SoundController.Static.PlayClickSound();
	}

	public void CareerModeLaunchPanelContinuePressed()
	{
		StartCoroutine(ShowCountdown());
		SoundController.Static.PlayClickSound();
	}

	private void OnPointerDown_Brake()
	{
	}

	private void OnDisable()
	{
		playerCarControl.gameEnded -= new System.EventHandler(onGameEnd);
	}

	public void RightArrowButtonClicked()
	{
		// The flag stays true until the matching released handler clears it, so holding the button
		// keeps it set.
		GamePlayController.isRightArrowButtonPressed = true;
	}

	public void RightArrowButtonRelesed()
	{
		GamePlayController.isRightArrowButtonPressed = false;
	}

	public void LeftArrowButtonPressed()
	{
		GamePlayController.isLeftArrowButtonPressed = true;
	}

	public void LeftArrowButtonRelesed()
	{
		GamePlayController.isLeftArrowButtonPressed = false;
	}

	/// <summary>
	/// Runs when playerCarControl raises gameEnded: hides the HUD, animates the pause panel out and
	/// closes the coins screen.
	/// </summary>
	private void onGameEnd(object obj, System.EventArgs args)
	{
		ingameMenu.SetActive(false);
		pauseMenu.GetComponent<PausePanelScript>().PlayRemoveAnim();
		insuffiecientCoinsScreen.SetActive(false);
	}

	public void ActivateNitrous()
	{
		GamePlayController.isNitrousOn = true;
	}

	/// <summary>
	/// Four one-second steps show 3, 2, 1 and GO, about four seconds in all. WaitForSeconds follows
	/// Time.timeScale, so a time scale of zero would stall it. The HUD is shown and the mission
	/// timer started only after GO is hidden.
	/// </summary>
	private IEnumerator ShowCountdown()
	{
		ingameMenu.SetActive(false);
		CountDown_1.SetActive(false);
		CountDown_2.SetActive(false);
		CountDown_3.SetActive(true);
		CountDown_GO.SetActive(false);
		yield return new WaitForSeconds(1f);
		CountDown_1.SetActive(false);
		CountDown_2.SetActive(true);
		CountDown_3.SetActive(false);
		CountDown_GO.SetActive(false);
		yield return new WaitForSeconds(1f);
		CountDown_1.SetActive(true);
		CountDown_2.SetActive(false);
		CountDown_3.SetActive(false);
		CountDown_GO.SetActive(false);
		yield return new WaitForSeconds(1f);
		CountDown_1.SetActive(false);
		CountDown_2.SetActive(false);
		CountDown_3.SetActive(false);
		CountDown_GO.SetActive(true);
		yield return new WaitForSeconds(1f);
		CountDown_1.SetActive(false);
		CountDown_2.SetActive(false);
		CountDown_3.SetActive(false);
		CountDown_GO.SetActive(false);
		isCountdownGoingOn = false;
		ingameMenu.SetActive(true);
		isGamePaused = false;
		MissionManager.instance.StartTimer();
	}

	/// <summary>
	/// Callers must pass this to StartCoroutine. It differs from ShowCountdown in three ways: it
	/// first removes an open pause panel, it re-enables the mission timer instead of starting it,
	/// and it ends by calling ReviveGameAfterCountDown, so play resumes only after GO.
	/// </summary>
	public IEnumerator ShowCountdownForRevive()
	{
		if (pauseMenu.activeSelf)
		{
			pauseMenu.GetComponent<PausePanelScript>().PlayRemoveAnim();
		}
		ingameMenu.SetActive(false);
		isCountdownGoingOn = true;
		CountDown_1.SetActive(false);
		CountDown_2.SetActive(false);
		CountDown_3.SetActive(true);
		CountDown_GO.SetActive(false);
		yield return new WaitForSeconds(1f);
		CountDown_1.SetActive(false);
		CountDown_2.SetActive(true);
		CountDown_3.SetActive(false);
		CountDown_GO.SetActive(false);
		yield return new WaitForSeconds(1f);
		CountDown_1.SetActive(true);
		CountDown_2.SetActive(false);
		CountDown_3.SetActive(false);
		CountDown_GO.SetActive(false);
		yield return new WaitForSeconds(1f);
		CountDown_1.SetActive(false);
		CountDown_2.SetActive(false);
		CountDown_3.SetActive(false);
		CountDown_GO.SetActive(true);
		yield return new WaitForSeconds(1f);
		CountDown_1.SetActive(false);
		CountDown_2.SetActive(false);
		CountDown_3.SetActive(false);
		CountDown_GO.SetActive(false);
		isCountdownGoingOn = false;
		ingameMenu.SetActive(true);
		isGamePaused = false;
		MissionManager.instance.enableTimer = true;
		gamePlayController.ReviveGameAfterCountDown();
	}

	/// <summary>
	/// Resume path from the pause panel: it clears the brake flag, removes the pause panel, and
	/// counts down before turning the timer back on.
	/// </summary>
	private IEnumerator ResumeWithCountdown()
	{
		isBrakesOn = false;
		pauseMenu.GetComponent<PausePanelScript>().PlayRemoveAnim();
		ingameMenu.SetActive(false);
		isCountdownGoingOn = true;
		CountDown_1.SetActive(false);
		CountDown_2.SetActive(false);
		CountDown_3.SetActive(true);
		CountDown_GO.SetActive(false);
		yield return new WaitForSeconds(1f);
		CountDown_1.SetActive(false);
		CountDown_2.SetActive(true);
		CountDown_3.SetActive(false);
		CountDown_GO.SetActive(false);
		yield return new WaitForSeconds(1f);
		CountDown_1.SetActive(true);
		CountDown_2.SetActive(false);
		CountDown_3.SetActive(false);
		CountDown_GO.SetActive(false);
		yield return new WaitForSeconds(1f);
		CountDown_1.SetActive(false);
		CountDown_2.SetActive(false);
		CountDown_3.SetActive(false);
		CountDown_GO.SetActive(true);
		yield return new WaitForSeconds(1f);
		CountDown_1.SetActive(false);
		CountDown_2.SetActive(false);
		CountDown_3.SetActive(false);
		CountDown_GO.SetActive(false);
		isCountdownGoingOn = false;
		ingameMenu.SetActive(true);
		isGamePaused = false;
		MissionManager.instance.enableTimer = true;
	}

	private IEnumerator MainMenuOnEndMenuPressed()
	{
		GoogleAnalyticsV4.instance.LogEvent("EndGame_UI_CLICK:MainMenuPressed");
		SoundController.Static.PlayClickSound();
		// An ad is considered only if at least TimeDiffInTwoInterstitialAds seconds have passed
		// since lastAdTime, e.g. lastAdTime 100, Time.time 150 and a setting of 45 gives 50 >= 45.
		// A loaded interstitial wins; otherwise the custom ad is tried.
		if ((float)Time.time - AdMob.instance.lastAdTime >= (float)(int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("TimeDiffInTwoInterstitialAds") && GeneralManager.instance.IsInterstitialLoaded())
		{
			blackObj.SetActive(true);
			GoogleAnalyticsV4.instance.LogEvent("InterstitialAdShownAtPlacement:MainMenuButtonOnEndMenu");
			GeneralManager.instance.ShowInterstitial(AdMob.NEXT_STATE_AFTER_INTERSTITIAL.MAIN_MENU_SCENE);
		}
		else if ((float)Time.time - AdMob.instance.lastAdTime >= (float)(int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("TimeDiffInTwoInterstitialAds") && MyCustomAdManager.instance.IsMyAdReady())
		{
			MyCustomAdManager.instance.ShowMyAd(MyCustomAdManager.AD_PLACEMENT.GAME_OVER);
		}
		yield return null;
	}

	/// <summary>
	/// Reports the Time Trial score in that mode and the Police Chase score in every other mode.
	/// </summary>
	public string GetScoreString()
	{
		if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.TIME_TRIAL_MODE)
		{
			return string.Empty + GeneralManager.instance.scoreAddition + " in Time Trial mode.";
		}
		return string.Empty + GamePlayController.levelScore_HUNTMODE + " in Police Chase mode.";
	}

	private IEnumerator MainMenuAfterPauseContinue()
	{
		bool isAdShowing = false;
		if ((float)Time.time - AdMob.instance.lastAdTime >= (float)(int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("TimeDiffInTwoInterstitialAds") && GeneralManager.instance.IsInterstitialLoaded())
		{
			blackObj.SetActive(true);
			GeneralManager.instance.ShowInterstitial(AdMob.NEXT_STATE_AFTER_INTERSTITIAL.MAIN_MENU_SCENE);
			isAdShowing = true;
			GoogleAnalyticsV4.instance.LogEvent("InterstitialAdShownAtPlacement:MainMenuButtonOnPauseMenu");
			// Gives the interstitial half a second to start before the score is saved.
			yield return new WaitForSeconds(0.5f);
		}
		if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.TIME_TRIAL_MODE)
		{
			// Two-way roads score half again: a distance of 2000 gives 2000/10*1.5 = 300, and
			// one-way gives 200. The float score is truncated when it is added to TotalScore.
			float num = ((MainMenuNew.currentWayMode == MainMenuNew.WAY.TWO_WAY) ? 1.5f : 1f);
			GeneralManager.instance.scoreAddition = GamePlayController.distanceTravelled / 10f * num;
			PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore") + (int)GeneralManager.instance.scoreAddition);
		}
		else
		{
			PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore") + GamePlayController.levelScore_HUNTMODE);
		}
		GeneralManager.instance.PostScoreToGPGS();
		// Best scores are kept only for these three sub-modes, one slot per hunt role, and are
		// only ever raised.
		if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE)
		{
			if (MainMenuNew.currentHuntMode == MainMenuNew.HuntModeType.POLICE_AS_PLAYER)
			{
				if (PlayerPrefs.GetInt("HuntModeBestScore_POLICE_AS_PLAYER", 0) < GamePlayController.levelScore_HUNTMODE)
				{
					PlayerPrefs.SetInt("HuntModeBestScore_POLICE_AS_PLAYER", GamePlayController.levelScore_HUNTMODE);
				}
			}
			else if (PlayerPrefs.GetInt("HuntModeBestScore_TAXI_AS_PLAYER", 0) < GamePlayController.levelScore_HUNTMODE)
			{
				PlayerPrefs.SetInt("HuntModeBestScore_TAXI_AS_PLAYER", GamePlayController.levelScore_HUNTMODE);
			}
		}
		GoogleAnalyticsV4.instance.LogEvent("PauseMenu_UI_CLICK:MainMenuPressed");
		// The menu is loaded here only when no interstitial was started, because the ad call was
		// given MAIN_MENU_SCENE as its next state.
		if (!isAdShowing)
		{
			Application.LoadLevel("MainMenu");
		}
		SoundController.Static.PlayClickSound();
	}

	public void MainMenuAfterPause()
	{
		StartCoroutine(MainMenuAfterPauseContinue());
	}

	public void ResumeAfterPause()
	{
		StartCoroutine(ResumeWithCountdown());
		GoogleAnalyticsV4.instance.LogEvent("PauseMenu_UI_CLICK:ResumePressed");
		SoundController.Static.PlayClickSound();
	}

	private IEnumerator PauseRunningGame()
	{
		// A pause ad needs all four conditions: the EnableAdAtPause switch at 1, an
		// EndOfSessionCounter at or above EnablePauseAdFromGameCounter, a loaded interstitial, and
		// the minimum gap since the last ad. Its next state is NONE because the pause panel opens
		// after it.
		if ((int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("EnableAdAtPause") == 1 && (int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("EnablePauseAdFromGameCounter") <= PlayerPrefs.GetInt("EndOfSessionCounter", 0) && GeneralManager.instance.IsInterstitialLoaded() && (float)Time.time - AdMob.instance.lastAdTime >= (float)(int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("TimeDiffInTwoInterstitialAds"))
		{
			GeneralManager.instance.ShowInterstitial(AdMob.NEXT_STATE_AFTER_INTERSTITIAL.NONE);
			yield return new WaitForSeconds(0.1f);
		}
		// The panel opens a frame later, so Update does not take the back key that paused the game
		// as a press on the open pause menu and resume at once.
		yield return null;
		MissionManager.instance.enableTimer = false;
		GoogleAnalyticsV4.instance.LogScreen("PauseGame");
		isGamePaused = true;
		ingameMenu.SetActive(false);
		pauseMenu.SetActive(true);
		yield return null;
	}

	public void PauseGame()
	{
		StartCoroutine(PauseRunningGame());
		SoundController.Static.PlayClickSound();
	}

	private void Start()
	{
	}

	private void Update()
	{
		// Each Escape press closes only the topmost overlay, in this order: the custom ad, then
		// the coins screen, then the pause menu, which resumes through the same countdown as its
		// button.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (myAdImage.enabled)
			{
				MyCustomAdManager.instance.MyAdCancelled();
			}
			else if (insuffiecientCoinsScreen.activeSelf)
			{
				insuffiecientCoinsScreen.SetActive(false);
			}
			else if (pauseMenu.activeSelf)
			{
				ResumeAfterPause();
			}
		}
	}
}
