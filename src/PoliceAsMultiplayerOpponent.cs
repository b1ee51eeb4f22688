/*
 * Drives the remote opponent's police car in a multiplayer race. Each physics step places the car
 * using the position and distance that MultiplayerManager reports, measured against the local
 * player's distance, and publishes that position in the static thisPosition. Each frame, Update
 * compares that position with the local taxi's to show or hide off-screen arrows, and copies
 * health into a bar whose panel blinks at 20 or below. When health reaches 0, BlinkPoliceCar
 * records the elimination, resets the car behind the player with full health, and after two
 * seconds ends the match through the player's car. Enabling the object starts the light-flash loop
 * and finds the GamePlayController by the "GameController" object name, which Update, the health
 * bar and the end sequence all rely on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class PoliceAsMultiplayerOpponent : MonoBehaviour
{
    public static event EventHandler gameEnded;
    public GameObject colliders;

    public float[] limits;
    public Transform carBodyWithoutTyres;
    public Transform[] wheelObjs;
    private Transform thisTrans;
    public GameObject particleParent;
    /// <summary>
    /// Static, so every instance writes the same value; FixedUpdate refreshes it and Update reads
    /// it for the back arrow and its text.
    /// </summary>
    public static Vector3 thisPosition;
    private float carAccRotationCounter = 6f;
    private float brakeSpeed;
    private GamePlayController gamePlayController;
    public Rigidbody rigidBody;
    private float time;
    private bool isJustCollided;
    [HideInInspector]
    public float tilt = 0.09f;
    [HideInInspector]
    public float wheelSpeed = 800f;
    public Transform carBody;
    public Image opponentAheadArrow, opponentBackArrow;
    public Text opponentBackArrowText;
    public Text healthPercentage;
    public Image healthImage;
    public GameObject flashLight;
    float elapsedTime = 0.0f;
    /// <summary>
    /// Health on a 0 to 100 scale; the bar fill is health / 100, and 20 or below makes the panel
    /// blink.
    /// </summary>
    public float health = 100;
    private bool isHealthBarBlinking;
    bool isCarBlinking;



    private void Awake()
    {
    }

    /// <summary>
    /// Toggles the flash light every quarter second, a half-second cycle, for as long as the object
    /// stays active.
    /// </summary>
    IEnumerator FlashLights()
    {
        while (gameObject.activeSelf == true)
        {
            yield return new WaitForSeconds(0.25f);
            flashLight.SetActive(true);
            yield return new WaitForSeconds(0.25f);
            flashLight.SetActive(false);
        }
    }

    private void OnEnable()
    {
        StartCoroutine(FlashLights());
        opponentBackArrow.gameObject.SetActive(true);
        // Multiplies the tilt by 2.5 on each enable, so 0.09 becomes 0.225.
        tilt = (tilt * 2f) * 1.25f;
        transform.localPosition = new Vector3(10f, transform.localPosition.y, transform.localPosition.z);
        Debug.Log("transform.position:" + transform.localPosition);
        thisTrans = transform;
        // If several children have "Effect" in their names, the last one found becomes
        // particleParent.
        foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
        {
            if (child.name.Contains("Effect"))
            {
                particleParent = child.gameObject;
            }
        }
        // Has to run before the health panel step below and before Update, both of which use this
        // reference.
        gamePlayController = GameObject.Find("GameController").GetComponent<GamePlayController>();
        rigidBody.constraints = RigidbodyConstraints.FreezeRotation;
        colliders.SetActive(true);
        healthImage.fillAmount = health / 100f;
        healthPercentage.text = health.ToString();
        gamePlayController.healthBarPolicePanel.SetActive(true);

        Debug.LogError("GamePlayController.distanceTravelled:" + name + ":" + GamePlayController.distanceTravelled);
    }

    /// <summary>
    /// Keeps isJustCollided true for two seconds, starting one frame after the coroutine begins.
    /// </summary>
    IEnumerator EnableJustCollided()
    {
        yield return null;
        isJustCollided = true;
        yield return new WaitForSeconds(2f);
        isJustCollided = false;
        yield return null;
    }

    /// <summary>
    /// Linear map of value from [from1,to1] onto [from2,to2]; for example, 16 in [-32,32] onto
    /// [0,1000] gives 48/64*1000 = 750. Equal from1 and to1 divides by zero.
    /// </summary>
    public float Remap(float value, float from1, float to1, float from2, float to2)
    {
        return ((value - from1) / (to1 - from1) * (to2 - from2) + from2);
    }

    void Update()
    {
        // While the countdown runs, the game is paused or the game has ended, no arrow or health
        // display is updated.
        if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
        {
            return;
        }

        if (TaxiAsPlayer.thisPosition.z - thisTrans.position.z > 50)
        {
            if (TaxiAsPlayer.thisPosition.z > thisTrans.position.z)
            {
                if (!opponentBackArrow.gameObject.activeSelf)
                {
                    opponentBackArrow.gameObject.SetActive(true);
                }
                // Maps the car's x across the -32 to 32 span onto the screen width, so the arrow
                // sits on the bottom edge under the car's lane.
                float posX = Remap(thisPosition.x, -32, 32, 0, Screen.width);
                opponentBackArrow.rectTransform.position = new Vector2(posX, 0);
            }
            else
            {
                if (opponentBackArrow.gameObject.activeSelf)
                {
                    opponentBackArrow.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (opponentBackArrow.gameObject.activeSelf)
            {
                opponentBackArrow.gameObject.SetActive(false);
            }
        }
        if (opponentBackArrow.gameObject.activeSelf)
        {
            // Shows the gap as a negative whole number; a gap of 73.8 reads "-73".
            opponentBackArrowText.text = "-" + (int)(TaxiAsPlayer.thisPosition.z - thisPosition.z);
        }
        // At a gap of exactly 300 neither branch runs, and the arrow keeps its last state.
        if (thisTrans.position.z - TaxiAsPlayer.thisPosition.z > 300)
        {
            if (!opponentAheadArrow.gameObject.activeSelf)
            {
                opponentAheadArrow.gameObject.SetActive(true);
            }
            // Offsets the point 10 left and 10 up from the car before projecting it through the UI
            // camera, so the arrow appears beside the car.
            Vector3 pos = new Vector3(gameObject.transform.localPosition.x - 10, gameObject.transform.localPosition.y + 10, gameObject.transform.localPosition.z);
            Vector2 screenPosition = RectTransformUtility.WorldToScreenPoint(gamePlayController.mainUICamera, pos);
            opponentAheadArrow.rectTransform.position = screenPosition;
        }
        else if (thisTrans.position.z - TaxiAsPlayer.thisPosition.z < 300)
        {
            if (opponentAheadArrow.gameObject.activeSelf)
            {
                opponentAheadArrow.gameObject.SetActive(false);
            }
        }

        if (health <= 20)
        {
            if (!isHealthBarBlinking)
            {
                isHealthBarBlinking = true;
                // Started by name so that the by-name StopCoroutine below and in OnDisable can
                // stop it.
                StartCoroutine("BlinkHealthBar");
            }
        }
        else
        {
            if (isHealthBarBlinking)
            {
                StopCoroutine("BlinkHealthBar");
                // Shows the panel again, since the blink may have stopped while the panel was
                // hidden.
                gamePlayController.healthBarPolicePanel.SetActive(true);
                isHealthBarBlinking = false;
            }
        }

        elapsedTime += Time.deltaTime;
        if (health >= 0)
        {
            // Colour runs from red at 0 to green at 100; health 60 gives a colour 60% of the way
            // to green and a 0.6 fill.
            healthImage.color = Color.Lerp(Color.red, Color.green, health / 100f);
            healthImage.fillAmount = health / 100f;
            healthPercentage.text = health.ToString();
        }
        if (health <= 0)
        {
            // BlinkPoliceCar sets health back to 100 before its first yield, so the next frame
            // does not enter this branch.
            StartCoroutine(BlinkPoliceCar());
            return;
        }
    }

    private void OnDisable()
    {
        StopCoroutine(FlashLights());
        StopCoroutine("BlinkHealthBar");
        // Cleared so the blink can start again if health is still low when the object is
        // re-enabled.
        isHealthBarBlinking = false;
    }

    IEnumerator BlinkHealthBar()
    {
        while (isHealthBarBlinking)
        {
            yield return new WaitForSeconds(0.5f);
            gamePlayController.healthBarPolicePanel.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            gamePlayController.healthBarPolicePanel.SetActive(true);
        }
        yield return null;
    }

    void FixedUpdate()
    {
        if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
        {
            return;
        }

        foreach (Transform wheelObj in wheelObjs)
        {
            // Spins each wheel about its local x axis at wheelSpeed degrees per second.
            wheelObj.Rotate(wheelSpeed * Time.deltaTime, 0, 0);
        }

        // The z is the opponent's distance minus the local player's, so the car sits ahead of or
        // behind the player by that gap; 1200 against 1000 puts it at z 200. y is held at 0.
        transform.position = new Vector3(MultiplayerManager.instance.opponentCarTransformPosX, 0, MultiplayerManager.instance.opponentCarDistanceTravelled - GamePlayController.distanceTravelled);
        thisPosition = transform.position;
    }

    private void showNitrousParticle()
    {
        if (particleParent != null)
        {
            particleParent.SetActive(true);
        }
        // Also switches the shared boost audio component, not only the particles.
        SoundController.Static.boostAudioControl.enabled = true;
    }

    private void hideNitrousParticle()
    {
        if (particleParent != null)
        {
            particleParent.SetActive(false);
        }
        SoundController.Static.boostAudioControl.enabled = false;
    }

    IEnumerator BlinkPoliceCar()
    {
        isCarBlinking = true;
        rigidBody.velocity = Vector3.zero;
        // Raises both elimination counters before UpdateEnemiesEliminatedCount reads them and
        // before the neutralized panel is shown.
        gamePlayController.numOfPoliceEliminated++;
        ++gamePlayController.enemiesEliminatedCount;
        gamePlayController.UpdateEnemiesEliminatedCount();
        gamePlayController.policeNeutralizedPanel.SetActive(true);
        var delay = 0.25f;

        rigidBody.detectCollisions = false;
        transform.localRotation = Quaternion.Euler(0, 0, 0);
        rigidBody.detectCollisions = true;

        isCarBlinking = false;
        transform.localRotation = Quaternion.Euler(0, 0, 0);
        iTween.RotateTo(gameObject, new Vector3(0, 0, 0), 0.6f);

        // Moves the car to x 0, 1000 units behind the player; the next FixedUpdate sets it again
        // from the network values.
        transform.localPosition = new Vector3(0, transform.localPosition.y, TaxiAsPlayer.thisPosition.z - 1000);

        elapsedTime = 0f;
        health = 100;
        // The bar shows the reset health one frame after the reset.
        yield return null;
        healthImage.color = Color.Lerp(Color.red, Color.green, health / 100f);
        healthImage.fillAmount = 1;
        healthPercentage.text = health.ToString();
        // Leaves the neutralized panel up for two seconds before its animation is removed.
        yield return new WaitForSeconds(2f);
        gamePlayController.policeNeutralizedPanel.GetComponent<PoliceEliminatedPanel>().RemoveAnim();
        // The police's health reaches 0 only as its run ends on its own host, so the match ends here too.
        GameObject.Find("PlayerCar").GetComponent<TaxiAsPlayerInMultiplayer>().EndGame();
    }

    private void OnCollisionEnter(Collision incomingCollision)
    {
        Debug.LogError("OnCollisionEnter:" + name);
        // Recognises the local player's car by object name; a camera shake and crash sound are all
        // this collision does.
        if (incomingCollision.gameObject.name.Equals("PlayerCar"))
        {
            iTween.ShakePosition(gamePlayController.mainUICamera.gameObject, new Vector3(1f, 1f, 1f), 0.6f);
            SoundController.Static.PlayCarCrashSound();
        }
        if (incomingCollision.gameObject.tag.Contains("TrafficCar_Sedan"))
        {
        }

    }

    private void OnCollisionExit(Collision incomingCollision)
    {

    }
}
