using System.Collections;
using UnityEngine;

/// <summary>
/// The main menu's button panel. While its remove tween runs, GeneralManager.isAnimGoingOn holds
/// back the menu's Escape handling.
/// </summary>
public class MainMenuPanel : MonoBehaviour
{
    public GameObject bg;

    void OnEnable()
    {
        GoogleAnalyticsV4.instance.LogScreen("MainMenuScreen");
    }

    void OnDisable()
    {
        GeneralManager.instance.isAnimGoingOn = false;
    }

    public void PlayRemoveAnim()
    {
        StartCoroutine(StartRemovePanel());
    }

    IEnumerator StartRemovePanel()
    {
        GeneralManager.instance.isAnimGoingOn = true;
        bg.GetComponent<TweensUI>().PlayRemoveAnim();
        yield return new WaitForSeconds(0.3f);
        gameObject.SetActive(false);
    }
}
