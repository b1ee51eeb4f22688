/*
 * When enabled, shows the criminal's name and crime, pauses the game through
 * UIControl.isGamePaused and hides the in-game menu. RemoveAnim does nothing if the panel is
 * already inactive. Otherwise it restores the menu and unpauses at once, then hides the panel
 * after its 0.3-second remove tween.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SuspectIntroPanel : MonoBehaviour {
    public GameObject bg;
    public GameObject ingameMenu;
    public Text crimainalTitle;
    public Text crimeType;
	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        crimainalTitle.text = GeneralManager.instance.GetCriminalName();
        crimeType.text = GeneralManager.instance.GetCrime();
        UIControl.isGamePaused = true;
        ingameMenu.SetActive(false);
    }

    public void RemoveAnim()
    {
        if (gameObject.activeSelf) {
            StartCoroutine(StartRemoveAnim());
        }
    }

    IEnumerator StartRemoveAnim()
    {
        ingameMenu.SetActive(true);
        UIControl.isGamePaused = false;
        bg.GetComponent<TweensUI>().PlayRemoveAnim();
        yield return new WaitForSeconds(0.3f);
        gameObject.SetActive(false);
    }
}
