/*
 * Closes the loot-box screen. Back plays the click sound and starts the background and
 * coin-balance remove tweens, then waits 0.3 seconds for them. It then hides this panel, shows the
 * main menu and forces a garbage collection.
 */
using UnityEngine;
using System.Collections;

public class LootBoxesPanel : MonoBehaviour
{
    public GameObject bg;
    public GameObject balanceCoinsGO;
    public GameObject mainMenuPanel;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    IEnumerator StartRemovePanel()
    {
        bg.GetComponent<TweensUI>().PlayRemoveAnim();
        balanceCoinsGO.GetComponent<TweensUI>().PlayRemoveAnim();
        yield return new WaitForSeconds(0.3f);
        gameObject.SetActive(false);
        mainMenuPanel.SetActive(true);
        System.GC.Collect();
    }

    public void RemovePanel()
    {
        StartCoroutine(StartRemovePanel());
        SoundController.Static.PlayClickSound();
    }

    public void BackFromLootBoxesScreen()
    {
        RemovePanel();
    }
}
