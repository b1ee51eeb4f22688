/*
 * A settings panel that stores acceleration, steering, sound and music choices in PlayerPrefs as
 * 0/1 integers and mirrors them in button labels and tick images. OnEnable reads the stored values
 * to refresh the UI. Each toggle handler reads the current value, flips it, writes it back, then
 * applies side effects on shared singletons such as the gameplay manager and sound controller. The
 * isThisInGame flag chooses which panel the back button reopens and which audio a toggle updates.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour
{
    /// <summary>
    /// The ordinals match the stored key values: MANUAL is 0 and AUTO is 1.
    /// </summary>
    public enum ACCELERATION_MODE
    {
        MANUAL,
        AUTO,
        NONE
    }

    /// <summary>
    /// The ordinals match the stored key values: TILT is 0 and TOUCH is 1.
    /// </summary>
    public enum STEERING_MODE
    {
        TILT,
        TOUCH,
        NONE
    }

    public GameObject bg;

    public Text acclerationButtonText;

    public Text steeringButtonText;

    public GameObject mainMenuPanel;

    public GameObject pauseMenuPanel;

    public Image musicTick;

    public Image soundTick;

    /// <summary>
    /// When true, back reopens the pause menu and sound toggles change volumes live; when false,
    /// back reopens the main menu and music toggles refresh the menu music.
    /// </summary>
    public bool isThisInGame;

    public static SettingsManager instance = null;

    private void Awake()
    {
        instance = this;
        // A missing key counts as 1, so a first run starts with auto acceleration; a stored 0
        // leaves the manager flag as it was.
        if (PlayerPrefs.GetInt("ACCELERATION_MODE", 1) == 1)
        {
            GeneralManager.instance.isAutoAcceleration = true;
        }
    }

    public void ShowPrivacyPolicy()
    {
        Application.OpenURL("https://policy.example/privacypolicy");
    }

    private void OnEnable()
    {
        GoogleAnalyticsV4.instance.LogScreen("SettingsScreen");
        // Labels and ticks are rebuilt from stored values each time the panel opens; missing keys
        // read as tilt, auto, sound off and music off.
        if (PlayerPrefs.GetInt("STEERING_MODE", 0) == 0)
        {
            steeringButtonText.text = "TILT";
        }
        else
        {
            steeringButtonText.text = "TOUCH";
        }
        if (PlayerPrefs.GetInt("ACCELERATION_MODE", 1) == 1)
        {
            acclerationButtonText.text = "AUTO";
        }
        else
        {
            acclerationButtonText.text = "MANUAL";
        }
        if (PlayerPrefs.GetInt("SOUND_ON", 0) == 1)
        {
            soundTick.enabled = true;
        }
        else
        {
            soundTick.enabled = false;
        }
        if (PlayerPrefs.GetInt("MUSIC_ON", 0) == 0)
        {
            musicTick.enabled = false;
        }
        else
        {
            musicTick.enabled = true;
        }
    }

    private void Start()
    {
    }

    public void AccelerationButtonPressed()
    {
        // This flips the stored mode: a stored 1, or a missing key, becomes 0 and the label reads
        // MANUAL, while 0 becomes 1 and reads AUTO.
        if (PlayerPrefs.GetInt("ACCELERATION_MODE", 1) == 0)
        {
            acclerationButtonText.text = "AUTO";
            PlayerPrefs.SetInt("ACCELERATION_MODE", 1);
            GeneralManager.instance.isAutoAcceleration = true;
        }
        else
        {
            acclerationButtonText.text = "MANUAL";
            PlayerPrefs.SetInt("ACCELERATION_MODE", 0);
        }
        // Any mode change switches nitrous off, and then the manager flag is resynced from the
        // value just written.
        GamePlayController.isNitrousOn = false;
        Debug.LogError("isNitrousOnfalse 7");
        if (PlayerPrefs.GetInt("ACCELERATION_MODE", 1) == 1)
        {
            GeneralManager.instance.isAutoAcceleration = true;
        }
        else
        {
            GeneralManager.instance.isAutoAcceleration = false;
        }
        SoundController.Static.PlayClickSound();
    }

    public void SteeringButtonPressed()
    {
        if (PlayerPrefs.GetInt("STEERING_MODE", 0) == 1)
        {
            steeringButtonText.text = "TILT";
            PlayerPrefs.SetInt("STEERING_MODE", 0);
        }
        else
        {
            steeringButtonText.text = "TOUCH";
            PlayerPrefs.SetInt("STEERING_MODE", 1);
        }
        SoundController.Static.PlayClickSound();
    }

    public void SoundTogglePressed()
    {
        // In game the volume drops to 0 when sound is turned off and returns to 0.125 when it is
        // turned on; in the menu only the stored flag and tick change.
        if (PlayerPrefs.GetInt("SOUND_ON", 0) == 1)
        {
            soundTick.enabled = false;
            PlayerPrefs.SetInt("SOUND_ON", 0);
            if (isThisInGame)
            {
                SoundController.Static.UpdateVolumes(0f);
            }
        }
        else
        {
            soundTick.enabled = true;
            PlayerPrefs.SetInt("SOUND_ON", 1);
            if (isThisInGame)
            {
                SoundController.Static.UpdateVolumes(0.125f);
            }
        }
        SoundController.Static.PlayClickSound();
    }

    public void MusicTogglePressed()
    {
        if (PlayerPrefs.GetInt("MUSIC_ON", 0) == 1)
        {
            musicTick.enabled = false;
            PlayerPrefs.SetInt("MUSIC_ON", 0);
            if (!isThisInGame)
            {
                MainMenuBGMusic.instance.UpdateMusic();
            }
        }
        else
        {
            musicTick.enabled = true;
            PlayerPrefs.SetInt("MUSIC_ON", 1);
            if (!isThisInGame)
            {
                MainMenuBGMusic.instance.UpdateMusic();
            }
        }
        // In the gameplay scene the background loops swap at once: the chase loop plays for the
        // listed sub-modes and the regular loop for the rest, and both stop when music is off.
        if (Application.loadedLevelName == "Ingame")
        {
            if (PlayerPrefs.GetInt("MUSIC_ON", 0) == 1)
            {
                if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.NORMAL || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE)
                {
                    SoundController.Static.BgSoundsObjPoliceChase.SetActive(true);
                    SoundController.Static.BgSoundsObj.SetActive(false);
                }
                else
                {
                    SoundController.Static.BgSoundsObjPoliceChase.SetActive(false);
                    SoundController.Static.BgSoundsObj.SetActive(true);
                }
            }
            else
            {
                SoundController.Static.BgSoundsObjPoliceChase.SetActive(false);
                SoundController.Static.BgSoundsObj.SetActive(false);
            }
        }
        SoundController.Static.PlayClickSound();
    }

    private IEnumerator StartRemovePanel()
    {
        bg.GetComponent<TweensUI>().PlayRemoveAnim();
        yield return new WaitForSeconds(0.3f);
        gameObject.SetActive(false);
    }

    public void SettingsBackPressed()
    {
        SoundController.Static.PlayClickSound();
        // The destination panel is shown first, then this one tweens out and hides after 0.3
        // seconds.
        if (!isThisInGame)
        {
            mainMenuPanel.SetActive(true);
        }
        else
        {
            pauseMenuPanel.SetActive(true);
        }
        StartCoroutine(StartRemovePanel());
    }
}
