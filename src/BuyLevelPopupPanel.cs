/*
 * Popup that darkens its own Image behind a tweened background. On enable, the alpha climbs from
 * 1/255 to 200/255 over half a second; closing starts a reverse fade while the background tweens
 * out, and the object is deactivated after 0.3 seconds. Update drives both fades from two flags
 * and a shared elapsedTime that each phase resets. The unlock buttons turn a level button white
 * and hide all of its children.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuyLevelPopupPanel : MonoBehaviour
{



    public GameObject bg;

    /// <summary>
    /// Fetched in OnEnable, so it stays null until the panel has been enabled once;
    /// StartRemovePanel writes to it.
    /// </summary>
    Image image;

    bool startImageBlackout;
    bool removeImageBlackout;

    public GameObject dessertLevelButton;
    public GameObject snowLevelButton;


    /// <summary>
    /// Normalised fade progress that goes from 0 to 1 over 0.5 seconds.
    /// </summary>
    float elapsedTime = 0;

    private void OnEnable()
    {
        GoogleAnalyticsV4.instance.LogScreen("BuyLevelPopupScreen");

        image = GetComponent<Image>();
        image.color = new Color(0, 0, 0, 1f / 255);
        startImageBlackout = true;
        removeImageBlackout = false;
        elapsedTime = 0;
    }

    /// <summary>
    /// Children are hidden one by one by index, so every child of the button is switched off
    /// whatever it shows.
    /// </summary>
    public void UnlockDessert()
    {
        dessertLevelButton.GetComponent<Image>().color = Color.white;
        for(int i = 0; i < dessertLevelButton.transform.childCount; i++)
        {
            dessertLevelButton.transform.GetChild(i).gameObject.SetActive(false);
        }
        SoundController.Static.PlayClickSound();
    }

    public void UnlockSnow()
    {
        snowLevelButton.GetComponent<Image>().color = Color.white;
        for (int i = 0; i < snowLevelButton.transform.childCount; i++)
        {
            snowLevelButton.transform.GetChild(i).gameObject.SetActive(false);
        }
        SoundController.Static.PlayClickSound();

    }

    public void PlayRemoveAnim()
    {
        StartCoroutine(StartRemovePanel());
        SoundController.Static.PlayClickSound();
    }

    /// <summary>
    /// Starts the fade-out from the full 200/255, however far the fade-in had got. Update stops
    /// once the object is deactivated at 0.3 seconds, when elapsedTime is about 0.6 and the alpha
    /// is about 80/255.
    /// </summary>
    IEnumerator StartRemovePanel()
    {
        image.color = new Color(0, 0, 0, 200f / 255);
        startImageBlackout = false;
        removeImageBlackout = true;
        elapsedTime = 0;

        bg.GetComponent<TweensUI>().PlayRemoveAnim();
        yield return new WaitForSeconds(0.3f);
        this.gameObject.SetActive(false);
    }

    void Update()
    {
        if (startImageBlackout)
        {
            // Dividing deltaTime by 0.5 makes elapsedTime reach 1 after half a second; at 0.25
            // seconds it is 0.5 and the alpha is 100/255.
            elapsedTime += Time.deltaTime / (.5f);
            image.color = new Color(0, 0, 0, elapsedTime * 200f / 255);
            if (elapsedTime >= 1f)
            {
                startImageBlackout = false;
                elapsedTime = 0;
                // Snaps to the exact target because the last frame can push elapsedTime past 1.
                image.color = new Color(0, 0, 0, 200f / 255);
            }
        }

        else if (removeImageBlackout)
        {
            elapsedTime += Time.deltaTime / (.5f);
            image.color = new Color(0, 0, 0, (200 - elapsedTime * 200f) / 255);
            if (elapsedTime >= 1f)
            {
                startImageBlackout = false;
                removeImageBlackout = false;
                elapsedTime = 0;
                image.color = new Color(0, 0, 0, 1f / 255);
            }
        }
    }

}
