/*
 * Dash mode sub-selection panel that logs its screen view on each enable and, when closed, tweens
 * its background out and deactivates itself after 0.3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DashModeSubSelectionPanel : MonoBehaviour
{
    public GameObject bg;

    public GameObject endlessModeRollover;
    public GameObject ChallengeModeRollover;

    private void OnEnable()
    {
        GoogleAnalyticsV4.instance.LogScreen("DashModeSubSelectionScreen");
    }

    public void ChallengeModeSelected()
    {

    }

    public void EndlessModeSelected()
    {

    }


    /// <summary>
    /// The click sound plays at once; the panel stays active until the coroutine's wait ends.
    /// </summary>
    public void RemovePanel()
    {
        StartCoroutine(StartRemovePanel());
        SoundController.Static.PlayClickSound();
    }

    IEnumerator StartRemovePanel()
    {
        bg.GetComponent<TweensUI>().PlayRemoveAnim();
        yield return new WaitForSeconds(0.3f);
        this.gameObject.SetActive(false);
    }
}
