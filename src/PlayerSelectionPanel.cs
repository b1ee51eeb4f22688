/*
 * Runs the character choice panel: each role button shows its own rollover object, and closing
 * plays the background's remove tween, waits 0.3 seconds so it can finish, then deactivates the
 * panel, whose next enable logs the screen view again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelectionPanel : MonoBehaviour
{
    public GameObject bg;
    public GameObject robberRollover;
    public GameObject policeRollover;

    private void Start()
    {
    }

    public void RobberButtonPressed()
    {
        robberRollover.SetActive(true);
    }

    public void PoliceButtonPressed()
    {
        policeRollover.SetActive(true);
    }

    public void RemovePanel()
    {
        SoundController.Static.PlayClickSound();
        StartCoroutine(StartRemovePanel());
    }

    private IEnumerator StartRemovePanel()
    {
        bg.GetComponent<TweensUI>().PlayRemoveAnim();
        yield return new WaitForSeconds(0.3f);
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        GoogleAnalyticsV4.instance.LogScreen("PlayerSelectionScreen");
    }
}
