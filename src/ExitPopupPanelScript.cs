using System.Collections;
using UnityEngine;

/// <summary>
/// The exit popup. Its remove tween sets GeneralManager.isAnimGoingOn until the panel is gone.
/// </summary>
public class ExitPopupPanelScript : MonoBehaviour
{
    public GameObject bg;

    void OnEnable()
    {
        GoogleAnalyticsV4.instance.LogScreen("ExitPopupScreen");
    }

    void OnDisable()
    {
        GeneralManager.instance.isAnimGoingOn = false;
    }

    public void RemovePanel()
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
