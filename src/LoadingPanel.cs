/*
 * Sets up the loading screen's texts from the current game mode each time it is enabled, then logs
 * the screen view to Google Analytics.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingPanel : MonoBehaviour
{
	public Text tipForPoliceAsPlayer;
	public Text tipForTaxiAsPlayer;
	public Text deathModeText;
    public Text warningDeathModeText;
    public GameObject goButtonFignerClickGO;

    void OnEnable()
    {
        // Death mode shows both death-mode texts and hides both hunt tips.
        if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE)
        {
            deathModeText.gameObject.SetActive(true);
            warningDeathModeText.gameObject.SetActive(true);
            tipForTaxiAsPlayer.gameObject.SetActive(false);
            tipForPoliceAsPlayer.gameObject.SetActive(false);
        }
        else
        {
            // Both death-mode texts are hidden so that they don't stay visible from an earlier
            // death-mode showing.
            deathModeText.gameObject.SetActive(false);
            warningDeathModeText.gameObject.SetActive(false);
            // Outside death mode, exactly one tip shows. It is the police tip only for
            // POLICE_AS_PLAYER; every other hunt mode gets the taxi tip.
            if (MainMenuNew.currentHuntMode == MainMenuNew.HuntModeType.POLICE_AS_PLAYER)
            {
                tipForPoliceAsPlayer.gameObject.SetActive(true);
                tipForTaxiAsPlayer.gameObject.SetActive(false);
            }
            else
            {
                tipForPoliceAsPlayer.gameObject.SetActive(false);
                tipForTaxiAsPlayer.gameObject.SetActive(true);
            }
        }

        // Runs on every enable, so each showing of the panel counts as a separate screen view.
        GoogleAnalyticsV4.instance.LogScreen ("LoadingScreen");
    }

    public void GoButtonPressed ()
    {
        // Pressing Go here only hides the finger-click hint object.
        goButtonFignerClickGO.SetActive (false);
    }

    void OnDisable ()
    {
    }
}
