/*
 * Shows the opponent car in a two-car race and tracks its health. Each FixedUpdate places the car
 * from MultiplayerManager's opponent x and distance, relative to the local
 * GamePlayController.distanceTravelled, spins the wheels and publishes the position in the static
 * thisPosition. Update compares that with PoliceAsPlayer.thisPosition to show arrows when the
 * opponent is far behind or far ahead. It also refreshes the health bar, blinks it at low health
 * and runs the elimination coroutine when health reaches 0. Per-frame work pauses during the
 * countdown, a pause, or after the game ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

[System.Serializable]
public class TaxiAsMultiplayerOpponent : MonoBehaviour
{

    [HideInInspector] private int cnt;

    [HideInInspector] private int nextSlot;
    float nextXPos;
    [HideInInspector] private bool isBrakesOn;
    bool bodyRoatedUpwards;
    bool bodyRoatedDownwards;
    public GameObject colliders;
    public float[] limits;
    public Transform carBodyWithoutTyres;
    public Transform[] wheelObjs;
    private Transform thisTrans;
    public GameObject particleParent;
    /// <summary>
    /// Static, so it is shared by every instance and holds the position written by the latest
    /// FixedUpdate.
    /// </summary>
    public static Vector3 thisPosition;
    float brakeSpeed;
    [HideInInspector] public Vector3 thisRotation = new Vector3();

    private GamePlayController gamePlayController;
    private PoliceAsPlayer policeCarCntrl;

    public Rigidbody rigidBody;

    private float time;

    private bool isJustCollided;

    public GameObject sedan;
    public Transform carBody;

    public static event EventHandler gameEnded;
    public static event EventHandler switchOnMagnetPower;
    public static event EventHandler switchOFFMagnetPower;
    float carAccRotationCounter = 6;
    /// <summary>
    /// OnEnable multiplies this by 2.5 on each enable, so the default 0.09 becomes 0.225 the first
    /// time.
    /// </summary>
    [HideInInspector] public float tilt=0.09f;
    [HideInInspector] public float wheelSpeed=800;

    private float curVelocity;

    public enum TrackChageDir
    {
        GOING_LEFT,
        GOING_RIGHT,
        NONE
    }

    public enum ROLE_TYPE
    {
        PLAYER = 0,
        OPPONENT = 1,
        NONE = 2
    }

    private TrackChageDir changeDir = TrackChageDir.NONE;

    public Image opponentAheadArrow;
    public Image opponentBackArrow;
    public Text opponentBackArrowText;

    public Text healthPercentage;

    public Image healthImage;
    /// <summary>
    /// Percentage from 0 to 100. The bar shows health / 100, it blinks at 20 or below, and at 0 or
    /// below the car is eliminated and health returns to 100.
    /// </summary>
    public float health = 100;
    private bool isHealthBarBlinking;
    private bool flag;
    private bool isCarBlinking;
    float brakeReduceFactor = 0.3f;

    void Awake()
    {
    }

    void OnEnable()
    {
        opponentAheadArrow.gameObject.SetActive(true);
        opponentBackArrow.gameObject.SetActive(true);
        // Needs an object tagged "Player" with a PoliceAsPlayer component and an object named
        // "GameController", or these lookups throw.
        policeCarCntrl = GameObject.FindWithTag("Player").GetComponent<PoliceAsPlayer>();
        tilt = tilt * 2 * 1.25f;
        transform.localPosition = new Vector3(10, transform.localPosition.y, transform.localPosition.z);
        Debug.Log("transform.position:" + transform.localPosition);
        thisTrans = transform;
        // GetComponentsInChildren includes this object itself; if several names contain "Effect",
        // the last one found is kept.
        foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
        {
            if (child.name.Contains("Effect"))
            {
                particleParent = child.gameObject;
            }

        }
        gamePlayController = GameObject.Find("GameController").GetComponent<GamePlayController>();

        // Stops physics from rotating the car, while its position is set directly in each
        // FixedUpdate.
        rigidBody.constraints = RigidbodyConstraints.FreezeRotation;
        colliders.SetActive(true);
        
        rigidBody.freezeRotation = true;

        health = 100;
        healthImage.color = Color.Lerp(Color.red, Color.green, health / 100);
        healthImage.fillAmount = health / 100;
        healthPercentage.text = health.ToString();
        gamePlayController.healthBarTaxiPanel.SetActive(true);
        Debug.LogError("GamePlayController.distanceTravelled:" + name + ":" + GamePlayController.distanceTravelled);
    }

    /// <summary>
    /// Sets isJustCollided one frame after the collision and clears it two seconds later.
    /// Overlapping collisions start separate coroutines, so an earlier one can clear the flag
    /// sooner.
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
    /// Linear map from [from1, to1] to [from2, to2]; with -32, 32, 0, 1080, an x of 0 maps to 540
    /// and -32 maps to 0. Values outside the source range land outside the target range, and equal
    /// from1 and to1 give a zero divisor.
    /// </summary>
    public float Remap(float value, float from1, float to1, float from2, float to2)
    {
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }
    void Update()
    {
        if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
        {
            return;
        }



        // The back arrow appears only when the player is more than 50 units ahead in z. Its x
        // follows the opponent's lane, and it sits at the bottom screen edge.
        if (PoliceAsPlayer.thisPosition.z - thisTrans.position.z > 50)
        {
            if (PoliceAsPlayer.thisPosition.z > thisTrans.position.z)
            {
                if (!opponentBackArrow.gameObject.activeSelf)
                {
                    opponentBackArrow.gameObject.SetActive(true);
                }
                float remappedXPos = Remap(thisPosition.x, -32, 32, 0, Screen.width);
                opponentBackArrow.rectTransform.position = new Vector2(remappedXPos, 0);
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
            // Shows the gap as a negative whole number; player z 180.7 and opponent z 100 give
            // "-80".
            opponentBackArrowText.text = "-" + (int)((PoliceAsPlayer.thisPosition.z - thisPosition.z));
        }

        // The ahead arrow appears when the opponent is over 1000 units in front. It is placed at
        // the car's local position shifted 10 left and 10 up, projected through the UI camera.
        if (thisTrans.position.z - PoliceAsPlayer.thisPosition.z > 1000)
        {
            if (!opponentAheadArrow.gameObject.activeSelf)
            {
                opponentAheadArrow.gameObject.SetActive(true);
            }
            Vector3 CarPos1 = new Vector3(base.gameObject.transform.localPosition.x - 10, base.gameObject.transform.localPosition.y + 10, base.gameObject.transform.localPosition.z);
            Vector2 Xfix1 = RectTransformUtility.WorldToScreenPoint(gamePlayController.mainUICamera, CarPos1);
            opponentAheadArrow.rectTransform.position = Xfix1;
        }
        else if (opponentAheadArrow.gameObject.activeSelf)
        {
            opponentAheadArrow.gameObject.SetActive(false);
        }

        // The coroutine is started by name so that StopCoroutine with the same string can stop it.
        // When health climbs back above 20, the panel is forced visible in case blinking stopped
        // while it was hidden.
        if (health <= 20)
        {
            if (!isHealthBarBlinking)
            {
                isHealthBarBlinking = true;
                StartCoroutine("BlinkHealthBar");
            }
        }
        else
        {
            if (isHealthBarBlinking)
            {
                StopCoroutine("BlinkHealthBar");
                gamePlayController.healthBarTaxiPanel.SetActive(true);
                isHealthBarBlinking = false;
            }
        }

        // Health 50 gives a colour halfway from red to green, a fill of 0.5 and the text "50".
        if (health >= 0)
        {
            healthImage.color = Color.Lerp(Color.red, Color.green, health / 100);
            healthImage.fillAmount = health / 100;
            healthPercentage.text = health.ToString();
        }

        // BlinkOpponentCar sets health back to 100 before its first yield, so this starts it only
        // once per elimination.
        if (health <= 0)
        {
            StartCoroutine(BlinkOpponentCar());
        }
    }

    void OnDisable()
    {
        StopCoroutine("BlinkHealthBar");
        isHealthBarBlinking = false;
    }



    /// <summary>
    /// Hides and shows the panel on a one-second cycle while isHealthBarBlinking is true. Clearing
    /// the flag ends the loop after a show, but stopping the coroutine by name can interrupt it
    /// while the panel is hidden.
    /// </summary>
    IEnumerator BlinkHealthBar()
    {
        while (isHealthBarBlinking)
        {
            yield return new WaitForSeconds(0.5f);
            gamePlayController.healthBarTaxiPanel.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            gamePlayController.healthBarTaxiPanel.SetActive(true);
        }
        yield return null;
    }



    void FixedUpdate()
    {
        if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
        {
            return;
        }


        foreach (Transform trans in wheelObjs)
        {
            // Time.deltaTime inside FixedUpdate is the fixed step; at wheelSpeed 800 and a 0.02 s
            // step, each wheel turns 16 degrees per step.
            trans.Rotate(wheelSpeed * Time.deltaTime, 0, 0);
        }

       
        // z is the opponent's distance minus the local player's, so 1200 against 1000 puts the car
        // at z 200; y is pinned to 0.
        transform.position = new Vector3(MultiplayerManager.instance.opponentCarTransformPosX, 0 , MultiplayerManager.instance.opponentCarDistanceTravelled - GamePlayController.distanceTravelled);

        

        thisPosition = transform.position;


    }
    /// <summary>
    /// Turns on the boost particles if an "Effect" child was found in OnEnable, and enables the
    /// shared boost audio in any case.
    /// </summary>
    private void showNitrousParticle()
    {
        if (particleParent != null)
        {

            particleParent.SetActive(true);
        }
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


    /// <summary>
    /// Handles an elimination. It stops the car, raises both elimination counters and the saved
    /// TotalSuspectsEliminated, and calls SetHealth(20) on the player car. It then shows the
    /// neutralized panel for two seconds, straightens the car, and moves it 2500 units ahead of the
    /// player with full health.
    /// </summary>
    IEnumerator BlinkOpponentCar()
    {
        rigidBody.velocity = Vector3.zero;
        gamePlayController.numOfSuspectsEliminated++;
        gamePlayController.enemiesEliminatedCount++;
        gamePlayController.UpdateEnemiesEliminatedCount();
        PlayerPrefs.SetInt("TotalSuspectsEliminated", PlayerPrefs.GetInt("TotalSuspectsEliminated", 0) + 1);
        policeCarCntrl.SetHealth(20);
        gamePlayController.suspectNeutralizedPanel.SetActive(true);
        transform.localRotation = Quaternion.Euler(0, 0, 0);
        iTween.RotateTo(gameObject, new Vector3(0, 0, 0), 0.6f);
        transform.localPosition = new Vector3(0, transform.localPosition.y, PoliceAsPlayer.thisPosition.z + 2500);
        health = 100;
        yield return null;

        yield return new WaitForSeconds(2);
        gamePlayController.suspectNeutralizedPanel.SetActive(false);

    }

    void OnCollisionEnter(Collision incomingCollision)
    {
        Debug.LogError("OnCollisionEnter:" + name);

        // Only collisions with an object tagged "Player" count, and tag.Equals requires an exact,
        // case-sensitive match.
        if (incomingCollision.gameObject.tag.Equals("Player"))
        {
            StartCoroutine(EnableJustCollided());

            if (health <= 0)
            {
                StartCoroutine(BlinkOpponentCar());
            }
        }
    }

    void OnCollisionExit(Collision incomingCollision)
    {
    }






}
