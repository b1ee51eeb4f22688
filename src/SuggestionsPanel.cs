/*
 * Runs the rate-us and suggestions panel, opened from the main menu or at the end of a game as
 * isThisInGame selects. On enable it logs the screen, and in game Update fades its Image from
 * near-transparent black to opaque grey over half a second. Rate Now starts the rating flow and
 * sets a flag, and when the app resumes that flag moves the player on. Leaving from the menu plays
 * a remove tween and shows the main menu. In game it loads the main menu or restarts, first
 * showing an interstitial, or for the main menu a custom ad, when remote config allows.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SuggestionsPanel : MonoBehaviour
{
    public bool isThisInGame = false;
    public GameObject bg;
    public GameObject mainMenuPanel;
    Image image;
    bool startImageBlackout;
    bool removeImageBlackout;
    float elapsedTime;
    public GameObject blackPanel;
    bool isRateNowPressed;
    

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        GoogleAnalyticsV4.instance.LogScreen("SuggestionsScreen");
        startImageBlackout = true;
        image = GetComponent<Image>();
        // Alpha 1/255 starts the fade almost transparent, and resetting elapsedTime restarts it on
        // every enable.
        image.color = new Color(0, 0, 0, 1f / 255f);
        removeImageBlackout = false;
        elapsedTime = 0;

    }

    IEnumerator MainMenuOnEndMenuPressed()
    {
        // Ads are gated twice: the remote flag must equal 1, and the stored EndOfSessionCounter
        // must reach the remote threshold, e.g. with a threshold of 3 a counter of 3 or more
        // qualifies. Otherwise, or with no ad ready, the black panel covers the screen and
        // MainMenu loads directly.
        if ((int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("Enable_GameOver_InterstitialAds") == 1)
        {
            if ((int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("EnableGameOverInterstitialAdsFromGameCounter") <= PlayerPrefs.GetInt("EndOfSessionCounter", 0))
            {
                if (GeneralManager.instance.IsInterstitialLoaded())
                {
                    blackPanel.SetActive(true);
                    GoogleAnalyticsV4.instance.LogEvent("InterstitialAdShownAtPlacement:MainMenuButtonOnEndMenu");
                    GeneralManager.instance.ShowInterstitial(AdMob.NEXT_STATE_AFTER_INTERSTITIAL.MAIN_MENU_SCENE);
                }
                else if (MyCustomAdManager.instance.IsMyAdReady())
                {
                    blackPanel.SetActive(true);
                    MyCustomAdManager.instance.ShowMyAd(MyCustomAdManager.AD_PLACEMENT.GAME_OVER);
                }
                else
                {
                    blackPanel.SetActive(true);
                    SceneManager.LoadScene("MainMenu");
                }
            }
            else
            {
                blackPanel.SetActive(true);
                SceneManager.LoadScene("MainMenu");
            }

        }
        else
        {
            blackPanel.SetActive(true);
            SceneManager.LoadScene("MainMenu");
        }
        SoundController.Static.PlayClickSound();
        yield return null;
    }
    IEnumerator RestartOnEndMenuPressed()
    {

        if ((int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("Enable_GameOver_InterstitialAds") == 1)
        {
            if ((int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("EnableGameOverInterstitialAdsFromGameCounter") <= PlayerPrefs.GetInt("EndOfSessionCounter", 0))
            {
                if (GeneralManager.instance.IsInterstitialLoaded())
                {
                    blackPanel.SetActive(true);
                    GoogleAnalyticsV4.instance.LogEvent("InterstitialAdShownAtPlacement:RestartButtonOnEndMenu");
                    GeneralManager.instance.ShowInterstitial(AdMob.NEXT_STATE_AFTER_INTERSTITIAL.INGAME_SCENE);
                }
                else
                {
                    blackPanel.SetActive(true);
                    SceneManager.LoadScene("Ingame");
                }
            }
            else
            {
                blackPanel.SetActive(true);
                SceneManager.LoadScene("Ingame");
            }

        }
        else
        {
            blackPanel.SetActive(true);
            SceneManager.LoadScene("Ingame");
        }
        SoundController.Static.PlayClickSound();
        yield return null;
    }

    /// <summary>
    /// Runs on resume, when pauseStatus is false. The flag limits this to a return after Rate Now
    /// and is cleared first so later resumes do nothing. In game this always heads to the main
    /// menu, unlike Back, which can restart.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            if(isRateNowPressed)
            {
                isRateNowPressed = false;
                if (!isThisInGame)
                {
                    StartCoroutine(StartRemovePanel());
                    mainMenuPanel.SetActive(true);
                }
                else
                {
                    StartCoroutine(MainMenuOnEndMenuPressed());
                }
            }
        }
    }

    public void RateUsNow()
    {
        SoundController.Static.PlayClickSound();
        GeneralManager.instance.RateUsNow();
        isRateNowPressed = true;
        // IS_RATED is stored as soon as the button is pressed, whether or not a rating is then
        // submitted.
        PlayerPrefs.SetInt("IS_RATED", 1);
        GoogleAnalyticsV4.instance.LogFirebaseEvent("RateUsDone");
        GoogleAnalyticsV4.instance.LogEvent("RateUsPanel_UI_CLICK:RateNowPressed");
        GoogleAnalyticsV4.instance.LogEvent("RateUsPressedPlacement:RatsUsPanel");
    }

    public void SendSuggestions()
    {
        SoundController.Static.PlayClickSound();
        GoogleAnalyticsV4.instance.LogEvent("RateUsPanel_UI_CLICK:SuggestionPressed");
        // Opens a mail link with a preset subject and an empty body.
        Application.OpenURL("mailto:feedback@studio.example?subject=PoliceChaseDeathRace - Suggestion(Android)&body=");
    }

    IEnumerator StartRemovePanel()
    {
        bg.GetComponent<TweensUI>().PlayRemoveAnim();
        yield return new WaitForSeconds(0.3f);
        gameObject.SetActive(false);
    }

    public void RateUsPanelBackPressed()
    {
        SoundController.Static.PlayClickSound();
        GoogleAnalyticsV4.instance.LogEvent("RateUsPanel_UI_CLICK:BackPressed");
        if (!isThisInGame)
        {
            StartCoroutine(StartRemovePanel());
            // The main menu is shown at once while the panel's remove tween plays over it for 0.3
            // seconds.
            mainMenuPanel.SetActive(true);
        }
        else
        {
            // ButtonPressed1 defaults to 1 when unset, so with no stored value Back leads to the
            // main menu; any other value restarts the game scene.
            if (PlayerPrefs.GetInt("ButtonPressed1", 1) == 1)
                StartCoroutine(MainMenuOnEndMenuPressed());
            else
                StartCoroutine(RestartOnEndMenuPressed());
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isThisInGame)
        {
            if (startImageBlackout)
            {
                // Dividing by 0.5 makes elapsedTime reach 1 after half a second; e.g. at 0.25 s it
                // is 0.5, giving RGB 50/255 and alpha 0.5. The colour then settles at grey 100/255
                // with full alpha.
                elapsedTime += Time.deltaTime / 0.5f;

                image.color = new Color((elapsedTime * 100) / 255, (elapsedTime * 100) / 255, (elapsedTime * 100) / 255, (elapsedTime * 255) / 255);
                if (elapsedTime >= 1)
                {
                    startImageBlackout = false;
                    elapsedTime = 0;
                    image.color = new Color(100f / 255f, 100f / 255f, 100f / 255f, 1);
                }
            }
        }
    }
}
