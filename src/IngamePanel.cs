/*
 * On enable, always shows the pause and GG buttons. The eliminated-suspect and coin/score displays
 * appear only once the whole tutorial is done, and nothing here hides them.
 */
using UnityEngine;

public class IngamePanel : MonoBehaviour
{
    public GameObject suspectEliminatedGO;
    public GameObject coinsAndScoreGO;
    public GameObject weaponsButton;
    public GameObject pauseButton;
    public GameObject GG_Button;

    void Awake()
    {
    }

    void OnEnable()
    {
        if (GeneralManager.instance.IsEntireTutorialDone())
        {
            suspectEliminatedGO.SetActive(true);
            coinsAndScoreGO.SetActive(true);
        }
        pauseButton.SetActive(true);
        GG_Button.SetActive(true);
    }
}
