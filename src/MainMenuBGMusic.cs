using UnityEngine;

/// <summary>
/// The main menu's music loop; it plays while MUSIC_ON is 1, and SettingsManager asks it to follow
/// the setting when music is toggled.
/// </summary>
public class MainMenuBGMusic : MonoBehaviour
{
    public static MainMenuBGMusic instance;

    public AudioSource bgMusic;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        UpdateMusic();
    }

    public void UpdateMusic()
    {
        if (PlayerPrefs.GetInt("MUSIC_ON", 0) == 1)
        {
            if (!bgMusic.isPlaying)
            {
                bgMusic.Play();
            }
        }
        else
        {
            bgMusic.Stop();
        }
    }
}
