using UnityEngine;

/// <summary>
/// In-game tutorial. The steering lesson is TiltTuto's; this manager runs the shooting step, where
/// the bazooka and machine gun buttons carry a hint until GamePlayController has counted enough
/// shots, and then saves the tutorial as done.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public enum TUTORIAL_STEPS
    {
        STEP_2_SHOOT, TUTORIAL_DONE
    }

    /// <summary>
    /// The step this run moves to; it starts at the saved step and GamePlayController reads it so
    /// the step is not advanced twice.
    /// </summary>
    [HideInInspector]
    public TUTORIAL_STEPS nextTutorialStep;
    [HideInInspector]
    public int bazookaCount_Tutorial;
    [HideInInspector]
    public int machineGunCount_Tutorial;

    public GameObject bazookaButtonTutorial;
    public GameObject machineGunButtonTutorial;
    public GameObject tutorialStep3Arsenal_MessageBox;

    void Start()
    {
        nextTutorialStep = GeneralManager.instance.GetCurrentTutorialStep();
        bool shooting = nextTutorialStep == TUTORIAL_STEPS.STEP_2_SHOOT;
        bazookaButtonTutorial.SetActive(shooting);
        machineGunButtonTutorial.SetActive(shooting);
    }

    public void DisableBazookaButtonTutorial()
    {
        bazookaButtonTutorial.SetActive(false);
    }

    public void DisableMachineGunButtonTutorial()
    {
        machineGunButtonTutorial.SetActive(false);
    }

    /// <summary>
    /// Saves the next step at once, so the tutorial stays done even if the run is left early.
    /// </summary>
    public void GotoNextTutorialStep()
    {
        nextTutorialStep++;
        GeneralManager.instance.SetCurrentTutorialStep(nextTutorialStep);
    }
}
