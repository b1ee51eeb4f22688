/*
 * Drives the player's car each physics step: FixedUpdate reads steering from device tilt or the
 * arrow-button factor, eases currCarSpeed toward the shared static CAR_SPEED target, sets the
 * rigidbody velocity and LevelMovement.movementForRoad, pins the car to the x limits, and leans
 * the body parts. Update drains health by one point per second while CAR_SPEED differs from
 * DEFAULT_CAR_SPEED, blinks the health bar at 20 or less, and at zero starts the end-of-game or
 * challenge-failure sequence. OnCollisionEnter applies crash penalties that depend on
 * MainMenuNew.currentSubGameMode. Most shared state sits in static flags on GamePlayController and
 * UIControl. Update and the crash handlers use gamePlayController without a null check, so it must
 * be assigned before play starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PoliceAsPlayer_DeathMode : MonoBehaviour
{
    [HideInInspector]
    public float health;
    /// <summary>
    /// Shared pitch counter for carBody in quarter-degree steps: nitrous drives it up to 5, brakes
    /// drive it down to -5, and releasing either walks it back to 0.
    /// </summary>
    private float carAccRotationCounter;
    private const float rotationSpeed = 25f;
    public float turnSpeed;
    public float carSpeed;
    public float POWERBOOSTER_CAR_SPEED = 5f;
    [HideInInspector]
    public float NITROUS_CAR_SPEED = 3.5f;
    /// <summary>
    /// The field initializer copies the static CAR_SPEED when the component is created; OnEnable
    /// overwrites it before the first physics step.
    /// </summary>
    public float PREV_CAR_SPEED = PoliceAsPlayer_DeathMode.CAR_SPEED;
    /// <summary>
    /// Number of seconds the speed lerp in FixedUpdate takes to reach its target: 3 after nitrous
    /// engages, 2 after returning to the default speed.
    /// </summary>
    private float divisionFactor = 2f;
    public float tilt;
    public float[] limits;
    public Transform carBody;
    public Transform[] wheelObjs;
    public float wheelSpeed;
    private float nextFire;
    [HideInInspector]
    public float currCarSpeed;
    private float DEFAULT_CAR_SPEED;
    [HideInInspector]
    public bool isPowerBoosterOn;
    private Transform thisTrans;
    [HideInInspector]
    public GameObject particleParent;
    /// <summary>
    /// Static copy of the car's world position, refreshed on every running physics step.
    /// </summary>
    public static Vector3 thisPosition;
    [HideInInspector]
    public float brakeSpeed;
    private carCamera camScript;
    private Camera mainCamera;
    private bool bodyRoatedUpwards;
    private bool bodyRoatedDownwards;
    [HideInInspector]
    public Transform child;
    [HideInInspector]
    public GamePlayController gamePlayController;
    [HideInInspector]
    public Rigidbody rigidBody;
    public float magnetPowerTime = 6f;
    public GameObject sedan;
    /// <summary>
    /// Raised with a null sender and null args by EndGame, TimeUp and the direct crash path in
    /// OnCollisionEnter.
    /// </summary>
    public static event EventHandler gameEnded;
    public static event EventHandler switchOnMagnetPower;
    public static event EventHandler switchOFFMagnetPower;
    public bool isThisPoliceCar;
    public GameObject flashLight;
    /// <summary>
    /// Upper bound for SetHealth and the divisor for the health fill bar.
    /// </summary>
    private float originalHealth;
    public GameObject selectionParticlesGreen;
    public GameObject selectionParticlesRed;
    public GameObject carUpperBody;
    public GameObject carLowerBody;
    private float elapsedTime;
    /// <summary>
    /// Keeps Update from starting BlinkHealthBar again each frame; it also serves as that
    /// coroutine's loop condition.
    /// </summary>
    private bool isHealthBarBlinking;
    /// <summary>
    /// Set during ShowEndGame's 1.5 s delay so that Update, which keeps seeing health at or below
    /// 0, does not start a second ShowEndGame.
    /// </summary>
    private bool isEndGameShowing;
    public bool isCarBlinking;
    /// <summary>
    /// The last traffic car hit; ReviveGame uses it to move that car away.
    /// </summary>
    private GameObject collidedTrafficCar;
    /// <summary>
    /// Seconds since the speed target last changed, used as the lerp input in FixedUpdate.
    /// </summary>
    private float time;
    /// <summary>
    /// Lean angle in degrees, smoothed across physics steps.
    /// </summary>
    private float oldAngle;
    public static float CAR_SPEED = 1f;
    private void OnEnable()
    {
        this.selectionParticlesGreen.SetActive(false);
        this.selectionParticlesRed.SetActive(false);
        this.rigidBody = base.GetComponent<Rigidbody>();
        this.child = GameObject.Find("Child").transform;
        // Scales tilt by 2.5 on every enable, so a value of 4 becomes 10 after the first enable
        // and 25 after the second.
        this.tilt = this.tilt * 2f * 1.25f;
        this.thisTrans = base.transform;
        this.mainCamera = Camera.main;
        // If several children have "Effect" in their name, the last one found becomes
        // particleParent, which the nitrous particle methods switch on and off.
        Transform[] componentsInChildren = base.gameObject.GetComponentsInChildren<Transform>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            Transform transform = componentsInChildren[i];
            if (transform.name.Contains("Effect"))
            {
                this.particleParent = transform.gameObject;
            }
        }
        // Resets the shared speed target and sets PREV_CAR_SPEED to match it, so the first lerp
        // does not start from a speed left over from an earlier run.
        PoliceAsPlayer_DeathMode.CAR_SPEED = this.DEFAULT_CAR_SPEED;
        this.PREV_CAR_SPEED = PoliceAsPlayer_DeathMode.CAR_SPEED;
        // Camera.main must carry a carCamera component; that camera then follows this car.
        this.camScript = Camera.main.GetComponent<carCamera>();
        this.camScript.targetTrans = this.thisTrans;
        // Destroys every child object whose name contains "Shadow".
        Transform[] componentsInChildren2 = base.transform.GetComponentsInChildren<Transform>();
        for (int j = 0; j < componentsInChildren2.Length; j++)
        {
            Transform transform2 = componentsInChildren2[j];
            if (transform2.name.Contains("Shadow"))
            {
                Debug.Log(transform2.name);
                UnityEngine.Object.Destroy(transform2.gameObject);
            }
        }
        GamePlayController.distanceTravelled = 0f;
        UIControl.isBrakesOn = false;
        if (this.isThisPoliceCar)
        {
            base.StartCoroutine(this.FlashLights());
        }
        // Health is set to 100 only in the two endless hunt sub-modes. The challenge branch is
        // empty, so in every other mode health and originalHealth keep the values they already
        // had.
        if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE)
        {
            this.health = 100f;
            this.originalHealth = 100f;
        }
        else if (MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE && MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE)
        {
        }
        if (this.gamePlayController != null)
        {
            this.gamePlayController.healthBarPolicePanel.SetActive(true);
        }
    }
    /// <summary>
    /// Switches flashLight on and off every 0.25 s, one full cycle every 0.5 s, while the object is
    /// active. If there is no flashLight it finishes at once.
    /// </summary>
    private IEnumerator FlashLights()
    {
        if (this.flashLight != null)
        {
            while (base.gameObject.activeSelf)
            {
                yield return new WaitForSeconds(0.25f);
                this.flashLight.SetActive(true);
                yield return new WaitForSeconds(0.25f);
                this.flashLight.SetActive(false);
            }
        }
        yield return null;
    }
    /// <summary>
    /// The ACCELERATION_MODE preference defaults to 1, which turns on auto acceleration;
    /// FixedUpdate then forces nitrous on during every running step.
    /// </summary>
    private void Awake()
    {
        base.name = "PlayerCar";
        if (PlayerPrefs.GetInt("ACCELERATION_MODE", 1) == 1)
        {
            GeneralManager.instance.isAutoAcceleration = true;
        }
        else
        {
            GeneralManager.instance.isAutoAcceleration = false;
        }
    }
    private void Update()
    {
        if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
        {
            return;
        }
        // The nitrous particles and boost audio run whenever the speed target is not the default,
        // and that includes the power-booster speed.
        if (PoliceAsPlayer_DeathMode.CAR_SPEED == this.DEFAULT_CAR_SPEED)
        {
            this.hideNitrousParticle();
        }
        else
        {
            this.showNitrousParticle();
        }
        // The drain timer only advances while the speed target is not the default, and each full
        // second costs 1 health, so 100 health lasts about 100 s of boosting. The fill bar shows
        // the ratio, for example 45 / 100 gives 0.45.
        if (this.health >= 0f)
        {
            if (PoliceAsPlayer_DeathMode.CAR_SPEED != this.DEFAULT_CAR_SPEED)
            {
                this.elapsedTime += Time.deltaTime;
            }
            if (this.elapsedTime >= 1f)
            {
                this.health -= 1f;
                this.elapsedTime = 0f;
            }
            this.gamePlayController.healthFillbar_Police.fillAmount = this.health / this.originalHealth;
        }
        // BlinkHealthBar is started and stopped by its string name so that StopCoroutine can find
        // it. When stopping, the panel is forced visible because it may have been hidden halfway
        // through a blink.
        if (this.health <= 20f)
        {
            if (!this.isHealthBarBlinking)
            {
                this.isHealthBarBlinking = true;
                base.StartCoroutine("BlinkHealthBar");
            }
        }
        else if (this.isHealthBarBlinking)
        {
            base.StopCoroutine("BlinkHealthBar");
            this.gamePlayController.healthBarPolicePanel.SetActive(true);
            this.isHealthBarBlinking = false;
        }
        // ShowChallengeResult has no guard because it sets GamePlayController.isGameEnded before
        // its first yield, so the next Update returns early. ShowEndGame waits before ending the
        // game, so it needs the isEndGameShowing flag instead.
        if (this.health <= 0f)
        {
            if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE)
            {
                base.StartCoroutine(this.ShowChallengeResult());
            }
            else if (!this.isEndGameShowing)
            {
                this.isEndGameShowing = true;
                base.StartCoroutine(this.ShowEndGame());
            }
        }
    }
    /// <summary>
    /// Turns the brakes on so brakeSpeed ramps down for 1.5 s, then ends the game without a camera
    /// shake. Clearing the flag afterwards lets a revived run trigger it again.
    /// </summary>
    private IEnumerator ShowEndGame()
    {
        UIControl.isBrakesOn = true;
        yield return new WaitForSeconds(1.5f);
        this.EndGame(false);
        this.isEndGameShowing = false;
        yield break;
    }
    /// <summary>
    /// Marks the game ended at once, shows a failed result with zero reward for 3 s, then calls
    /// EndGame, which hides the result panel again.
    /// </summary>
    private IEnumerator ShowChallengeResult()
    {
        GamePlayController.isGameEnded = true;
        this.gamePlayController.challengeModeResult.SetActive(true);
        this.gamePlayController.isGameWon = false;
        this.gamePlayController.challengeModeResultText.text = "Challenge Failed";
        GoogleAnalyticsV4.instance.LogEvent("ChallengeModeResult:Challenge Failed");
        this.gamePlayController.challengeModeResultText.color = Color.red;
        this.gamePlayController.challengeModeRewardText.text = "Reward - 0";
        yield return new WaitForSeconds(3f);
        this.EndGame(true);
        yield break;
    }
    /// <summary>
    /// Stops the car, resets the speed target, sets the global ended flag and raises gameEnded. It
    /// can shake the camera, then freezes all rigidbody motion; ReviveGame removes that freeze.
    /// </summary>
    public void EndGame(bool shouldShake = true)
    {
        this.rigidBody.velocity = Vector3.zero;
        PoliceAsPlayer_DeathMode.CAR_SPEED = this.DEFAULT_CAR_SPEED;
        GamePlayController.isGameEnded = true;
        if (PoliceAsPlayer_DeathMode.gameEnded != null)
        {
            PoliceAsPlayer_DeathMode.gameEnded(null, null);
        }
        if (shouldShake)
        {
            iTween.ShakePosition(this.gamePlayController.main3DCamera.gameObject, new Vector3(1f, 1f, 1f), 0.6f);
        }
        this.rigidBody.constraints = RigidbodyConstraints.FreezeAll;
        this.gamePlayController.challengeModeResult.SetActive(false);
    }
    /// <summary>
    /// Clearing the flag lets Update start blinking again after the object is re-enabled.
    /// </summary>
    private void OnDisable()
    {
        base.StopCoroutine("BlinkHealthBar");
        this.isHealthBarBlinking = false;
    }
    /// <summary>
    /// Records one more power booster use and turns off collisions for 10 s. This method only
    /// clears isPowerBoosterOn and never sets it.
    /// </summary>
    public IEnumerator EnablePowerBooster()
    {
        DataManager.instance.SetNumberOfPowerBoosterUsed(DataManager.instance.GetNumberOfPowerBoosterUsed() + 1);
        this.rigidBody.detectCollisions = false;
        yield return new WaitForSeconds(10f);
        this.isPowerBoosterOn = false;
        this.rigidBody.detectCollisions = true;
        yield break;
    }
    private void OnCollisionExit(Collision incomingCollision)
    {
    }
    /// <summary>
    /// Locks rotation for one second, then removes every rigidbody constraint, including any
    /// position freeze.
    /// </summary>
    private IEnumerator TakeCareOfRotation()
    {
        this.rigidBody.constraints = RigidbodyConstraints.FreezeRotation;
        yield return new WaitForSeconds(1f);
        this.rigidBody.constraints = RigidbodyConstraints.None;
        yield break;
    }
    /// <summary>
    /// Hides the health panel for 0.5 s and shows it for 0.5 s, repeating while isHealthBarBlinking
    /// stays true.
    /// </summary>
    private IEnumerator BlinkHealthBar()
    {
        while (this.isHealthBarBlinking)
        {
            yield return new WaitForSeconds(0.5f);
            this.gamePlayController.healthBarPolicePanel.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            this.gamePlayController.healthBarPolicePanel.SetActive(true);
        }
        yield return null;
    }
    private void OnTriggerEnter(Collider c)
    {
        if (UIControl.isCountdownGoingOn || UIControl.isGamePaused)
        {
            return;
        }
    }
    private void EndMagnetPower()
    {
    }
    /// <summary>
    /// Does the same as EndGame, but with no camera shake and without hiding the challenge result
    /// panel.
    /// </summary>
    public void TimeUp()
    {
        this.rigidBody.velocity = Vector3.zero;
        PoliceAsPlayer_DeathMode.CAR_SPEED = this.DEFAULT_CAR_SPEED;
        GamePlayController.isGameEnded = true;
        if (PoliceAsPlayer_DeathMode.gameEnded != null)
        {
            PoliceAsPlayer_DeathMode.gameEnded(null, null);
        }
        this.rigidBody.constraints = RigidbodyConstraints.FreezeAll;
    }
    /// <summary>
    /// Gives a short window with no collisions: the sedan model is toggled off and on four times at
    /// 0.025 s steps, about 0.2 s in total. isCarBlinking also makes the dash and death crash
    /// handlers ignore hits during this time. At the end, rotation eases back to zero.
    /// </summary>
    public IEnumerator BlinkPlayerCar()
    {
        this.isCarBlinking = true;
        float delay = 0.025f;
        this.rigidBody.detectCollisions = false;
        base.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        this.sedan.SetActive(false);
        yield return new WaitForSeconds(delay);
        this.sedan.SetActive(true);
        yield return new WaitForSeconds(delay);
        this.sedan.SetActive(false);
        yield return new WaitForSeconds(delay);
        this.sedan.SetActive(true);
        yield return new WaitForSeconds(delay);
        this.sedan.SetActive(false);
        yield return new WaitForSeconds(delay);
        this.sedan.SetActive(true);
        yield return new WaitForSeconds(delay);
        this.sedan.SetActive(false);
        yield return new WaitForSeconds(delay);
        this.sedan.SetActive(true);
        yield return new WaitForSeconds(delay);
        this.rigidBody.detectCollisions = true;
        this.isCarBlinking = false;
        base.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, 0f), 0.6f);
        yield return null;
    }
    /// <summary>
    /// Same pattern as BlinkPlayerCar, but with six off/on toggles at 0.1 s steps, giving about 1.2
    /// s without collisions.
    /// </summary>
    public IEnumerator BlinkPlayerCarAfterRevive()
    {
        this.isCarBlinking = true;
        float delay = 0.1f;
        this.rigidBody.detectCollisions = false;
        base.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        this.sedan.SetActive(false);
        yield return new WaitForSeconds(delay);
        this.sedan.SetActive(true);
        yield return new WaitForSeconds(delay);
        this.sedan.SetActive(false);
        yield return new WaitForSeconds(delay);
        this.sedan.SetActive(true);
        yield return new WaitForSeconds(delay);
        this.sedan.SetActive(false);
        yield return new WaitForSeconds(delay);
        this.sedan.SetActive(true);
        yield return new WaitForSeconds(delay);
        this.sedan.SetActive(false);
        yield return new WaitForSeconds(delay);
        this.sedan.SetActive(true);
        yield return new WaitForSeconds(delay);
        this.sedan.SetActive(false);
        yield return new WaitForSeconds(delay);
        this.sedan.SetActive(true);
        yield return new WaitForSeconds(delay);
        this.sedan.SetActive(false);
        yield return new WaitForSeconds(delay);
        this.sedan.SetActive(true);
        yield return new WaitForSeconds(delay);
        this.rigidBody.detectCollisions = true;
        this.isCarBlinking = false;
        base.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, 0f), 0.6f);
        yield return null;
    }
    /// <summary>
    /// Adds a signed amount and clamps the result into the range 0 to originalHealth. For example,
    /// 10 plus -15 gives 0, and 90 plus 20 gives 100 when the maximum is 100.
    /// </summary>
    public void SetHealth(int heal)
    {
        this.health += heal;
        if (this.health > this.originalHealth)
        {
            this.health = this.originalHealth;
        }
        else if (this.health < 0f)
        {
            this.health = 0f;
        }
    }
    private void OnCollisionEnter(Collision incomingCollision)
    {
        if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
        {
            return;
        }
        // Outside the four hunt and challenge modes, hits on a traffic car already marked
        // isJustCollided are ignored.
        if ((MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE && MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE && MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE && MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE) && incomingCollision.gameObject.GetComponent<trafficCar>() != null && incomingCollision.gameObject.GetComponent<trafficCar>().isJustCollided)
        {
            return;
        }
        // The tag is read from the hit collider, while the checks further down read the tag of the
        // hit game object. JustCollided is sent to any car tagged as a sedan in every mode, before
        // the multiplayer return. Because this SendMessage uses the default options, Unity logs an
        // error if nothing on that object receives it.
        string name = incomingCollision.collider.tag;
        if (name.Contains("TrafficCar_Sedan"))
        {
            incomingCollision.gameObject.SendMessage("JustCollided");
        }
        // In multiplayer, a crash does nothing beyond the JustCollided message.
        if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.MULTIPLAYER)
        {
            return;
        }
        // Dash modes: any hit outside a blink resets the speed target. A sedan hit also spins the
        // traffic car to a yaw of -20, 0 or 20 degrees, because Random.Range(-1, 2) returns -1, 0
        // or 1 (160, 180 or 200 for a reversed car). It also stops that car, restarts the blink
        // and costs 15 health, so starting from 100 the seventh hit reaches 0.
        if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE)
        {
            if (this.isCarBlinking)
            {
                return;
            }
            PoliceAsPlayer_DeathMode.CAR_SPEED = this.DEFAULT_CAR_SPEED;
            if (incomingCollision.gameObject.tag.Equals("TrafficCar_Sedan"))
            {
                iTween.ShakePosition(this.gamePlayController.main3DCamera.gameObject, new Vector3(1f, 1f, 1f), 0.6f);
                GameObject gameObject = incomingCollision.gameObject;
                this.collidedTrafficCar = gameObject;
                if (gameObject.GetComponent<trafficCar>().isThisReversed)
                {
                    iTween.RotateTo(gameObject, new Vector3(0f, (float)(180 - UnityEngine.Random.Range(-1, 2) * 20), 0f), 0.6f);
                }
                else
                {
                    iTween.RotateTo(gameObject, new Vector3(0f, (float)(UnityEngine.Random.Range(-1, 2) * 20), 0f), 0.6f);
                }
                gameObject.SendMessage("StopCar", SendMessageOptions.DontRequireReceiver);
                SoundController.Static.PlayCarCrashSound();
                Vibration.Vibrate(50L);
                base.StopCoroutine(this.BlinkPlayerCar());
                base.StartCoroutine(this.BlinkPlayerCar());
                // The penalty label appears 4 units above the car that was hit.
                Vector3 position = new Vector3(incomingCollision.gameObject.transform.position.x, incomingCollision.gameObject.transform.position.y + 4f, incomingCollision.gameObject.transform.position.z);
                this.gamePlayController.ShowCollidePenalty(position);
                this.SetHealth(-15);
                this.ShowRedRedParticles();
                if (this.health <= 0f)
                {
                    if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE)
                    {
                        base.StartCoroutine(this.ShowChallengeResult());
                    }
                    else
                    {
                        this.EndGame(true);
                    }
                }
            }
            return;
        }
        // Death modes: a hit on a sedan or on an object tagged "Opponent" costs 100 health. With
        // health capped at 100 in the endless modes, one hit reaches 0. An Opponent hit does not
        // blink the car and does not record a collided car.
        if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE)
        {
            if (this.isCarBlinking)
            {
                return;
            }
            PoliceAsPlayer_DeathMode.CAR_SPEED = this.DEFAULT_CAR_SPEED;
            if (incomingCollision.gameObject.tag.Equals("TrafficCar_Sedan"))
            {
                iTween.ShakePosition(this.gamePlayController.main3DCamera.gameObject, new Vector3(1f, 1f, 1f), 0.6f);
                GameObject gameObject2 = incomingCollision.gameObject;
                this.collidedTrafficCar = gameObject2;
                if (gameObject2.GetComponent<trafficCar>().isThisReversed)
                {
                    iTween.RotateTo(gameObject2, new Vector3(0f, (float)(180 - UnityEngine.Random.Range(-1, 2) * 20), 0f), 0.6f);
                }
                else
                {
                    iTween.RotateTo(gameObject2, new Vector3(0f, (float)(UnityEngine.Random.Range(-1, 2) * 20), 0f), 0.6f);
                }
                gameObject2.SendMessage("StopCar", SendMessageOptions.DontRequireReceiver);
                SoundController.Static.PlayCarCrashSound();
                Vibration.Vibrate(50L);
                base.StopCoroutine(this.BlinkPlayerCar());
                base.StartCoroutine(this.BlinkPlayerCar());
                Vector3 position2 = new Vector3(incomingCollision.gameObject.transform.position.x, incomingCollision.gameObject.transform.position.y + 4f, incomingCollision.gameObject.transform.position.z);
                this.gamePlayController.ShowCollidePenalty(position2);
                this.SetHealth(-100);
                if (this.health <= 0f)
                {
                    if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE)
                    {
                        base.StartCoroutine(this.ShowChallengeResult());
                    }
                    else
                    {
                        this.EndGame(true);
                    }
                }
            }
            else if (incomingCollision.gameObject.tag.Equals("Opponent"))
            {
                iTween.ShakePosition(this.gamePlayController.main3DCamera.gameObject, new Vector3(1f, 1f, 1f), 0.6f);
                SoundController.Static.PlayCarCrashSound();
                Vibration.Vibrate(50L);
                this.SetHealth(-100);
                if (this.health <= 0f)
                {
                    if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE)
                    {
                        base.StartCoroutine(this.ShowChallengeResult());
                    }
                    else
                    {
                        this.EndGame(true);
                    }
                }
            }
            return;
        }
        // In all other sub-modes, hitting a sedan ends the run right here: it does what EndGame
        // does, then spins the traffic car to -20, 0 or 20 degrees and the player car to -25, 0 or
        // 25 degrees.
        if (name.Contains("TrafficCar_Sedan"))
        {
            this.rigidBody.velocity = Vector3.zero;
            PoliceAsPlayer_DeathMode.CAR_SPEED = this.DEFAULT_CAR_SPEED;
            GamePlayController.isGameEnded = true;
            if (PoliceAsPlayer_DeathMode.gameEnded != null)
            {
                PoliceAsPlayer_DeathMode.gameEnded(null, null);
            }
            iTween.ShakePosition(this.gamePlayController.main3DCamera.gameObject, new Vector3(1f, 1f, 1f), 0.6f);
            this.rigidBody.constraints = RigidbodyConstraints.FreezeAll;
            GameObject gameObject3 = incomingCollision.collider.gameObject;
            this.collidedTrafficCar = gameObject3;
            gameObject3.SendMessage("StopCar", SendMessageOptions.DontRequireReceiver);
            iTween.RotateTo(gameObject3, new Vector3(0f, (float)(UnityEngine.Random.Range(-1, 2) * 20), 0f), 0.6f);
            iTween.RotateTo(base.gameObject, new Vector3(0f, (float)(UnityEngine.Random.Range(-1, 2) * 25), 0f), 0.5f);
            SoundController.Static.PlayCarCrashSound();
        }
    }
    private void ShowRedRedParticles()
    {
        base.StartCoroutine(this.EnableRedParticles());
    }
    /// <summary>
    /// Shows the red particles for 2 s; ShowRedRedParticles calls this after a dash-mode crash.
    /// </summary>
    private IEnumerator EnableRedParticles()
    {
        this.selectionParticlesRed.SetActive(true);
        yield return new WaitForSeconds(2f);
        this.selectionParticlesRed.SetActive(false);
        yield break;
    }
    public void ShowGreenParticles()
    {
        base.StartCoroutine(this.EnableGreenParticles());
    }
    /// <summary>
    /// Shows the green particles for 2 s; ShowGreenParticles calls this.
    /// </summary>
    private IEnumerator EnableGreenParticles()
    {
        this.selectionParticlesGreen.SetActive(true);
        yield return new WaitForSeconds(2f);
        this.selectionParticlesGreen.SetActive(false);
        yield break;
    }
    /// <summary>
    /// After 0.7 s, moves the last collided traffic car to its local origin with zero rotation and
    /// deactivates it. ReviveGame only starts this when that car is not null.
    /// </summary>
    private IEnumerator DeactivateAftersometime()
    {
        yield return new WaitForSeconds(0.7f);
        this.collidedTrafficCar.transform.localPosition = new Vector3(0f, 0f, 0f);
        this.collidedTrafficCar.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        this.collidedTrafficCar.SetActive(false);
        yield break;
    }
    /// <summary>
    /// Restores full health, resets the drain timer and unfreezes the rigidbody. It drops the last
    /// crashed car 999 units down so it is out of the way until it is deactivated, then straightens
    /// this car.
    /// </summary>
    public void ReviveGame()
    {
        this.health = this.originalHealth;
        this.elapsedTime = 0f;
        this.rigidBody.constraints = RigidbodyConstraints.None;
        if (this.collidedTrafficCar != null)
        {
            this.collidedTrafficCar.transform.localPosition = new Vector3(this.collidedTrafficCar.transform.localPosition.x, this.collidedTrafficCar.transform.localPosition.y - 999f, this.collidedTrafficCar.transform.localPosition.z);
            base.StartCoroutine(this.DeactivateAftersometime());
        }
        base.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
    }
    private void FixedUpdate()
    {
        // The warp object is shown whenever the rigidbody is moving and hidden when it is still.
        // This runs even while the game is paused or ended.
        if (this.gamePlayController != null)
        {
            if (this.rigidBody.velocity.magnitude <= 0f)
            {
                if (this.gamePlayController.warpObject.activeSelf)
                {
                    this.gamePlayController.warpObject.SetActive(false);
                }
            }
            else if (!this.gamePlayController.warpObject.activeSelf)
            {
                this.gamePlayController.warpObject.SetActive(true);
            }
        }
        if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
        {
            // Putting the rigidbody to sleep keeps physics from moving the car while play is
            // halted.
            this.rigidBody.Sleep();
            return;
        }
        if (GeneralManager.instance.isAutoAcceleration)
        {
            GamePlayController.isNitrousOn = true;
        }
        PoliceAsPlayer_DeathMode.thisPosition = this.thisTrans.position;
        // Braking ramps brakeSpeed down toward 0.1, and releasing the brakes ramps it back to 1.
        if (UIControl.isBrakesOn)
        {
            if (this.brakeSpeed >= 0.1f)
            {
                this.brakeSpeed -= 0.02f;
            }
            else
            {
                this.brakeSpeed = 0.1f;
            }
        }
        else if (this.brakeSpeed < 1f)
        {
            this.brakeSpeed += 0.02f;
        }
        else
        {
            this.brakeSpeed = 1f;
        }
        // Nitrous raises the nose 0.25 degrees per step for five steps, 1.25 degrees in total, and
        // undoes it step by step when nitrous ends. The brake branch below does the opposite with
        // the same counter.
        if (GamePlayController.isNitrousOn)
        {
            if (!this.bodyRoatedUpwards)
            {
                this.carBody.Rotate(new Vector3(1f, 0f, 0f), -0.25f);
                this.carAccRotationCounter += 1f;
                if (this.carAccRotationCounter >= 5f)
                {
                    this.bodyRoatedUpwards = true;
                    this.carAccRotationCounter = 5f;
                }
            }
        }
        else if (this.bodyRoatedUpwards)
        {
            this.carBody.Rotate(new Vector3(1f, 0f, 0f), 0.25f);
            this.carAccRotationCounter -= 1f;
            if (this.carAccRotationCounter <= 0f)
            {
                this.bodyRoatedUpwards = false;
                this.carAccRotationCounter = 0f;
            }
        }
        if (UIControl.isBrakesOn)
        {
            if (!this.bodyRoatedDownwards)
            {
                this.carBody.Rotate(new Vector3(1f, 0f, 0f), 0.25f);
                this.carAccRotationCounter -= 1f;
                if (this.carAccRotationCounter <= -5f)
                {
                    this.bodyRoatedDownwards = true;
                    this.carAccRotationCounter = -5f;
                }
            }
        }
        else if (this.bodyRoatedDownwards)
        {
            this.carBody.Rotate(new Vector3(1f, 0f, 0f), -0.25f);
            this.carAccRotationCounter += 1f;
            if (this.carAccRotationCounter >= 0f)
            {
                this.bodyRoatedDownwards = false;
                this.carAccRotationCounter = 0f;
            }
        }
        foreach (Transform transform in this.wheelObjs)
        {
            // Spins each wheel by 12 × currCarSpeed × brakeSpeed degrees per step; at a speed of
            // 3.5 with no braking that is 42 degrees.
            transform.Rotate(12f * this.currCarSpeed * this.brakeSpeed, 0f, 0f);
        }
        float moveHorizontal = this.GetMoveHorizontal();
        // The power booster wins over everything else, and it resets PREV_CAR_SPEED on every step
        // without resetting time. Switching to nitrous or back to default happens only on a
        // change: it records the current speed as the lerp start, resets time and picks the lerp
        // duration.
        if (this.isPowerBoosterOn)
        {
            this.PREV_CAR_SPEED = this.currCarSpeed;
            PoliceAsPlayer_DeathMode.CAR_SPEED = this.POWERBOOSTER_CAR_SPEED;
        }
        else if (GamePlayController.isNitrousOn)
        {
            if (PoliceAsPlayer_DeathMode.CAR_SPEED != this.NITROUS_CAR_SPEED)
            {
                this.PREV_CAR_SPEED = this.currCarSpeed;
                PoliceAsPlayer_DeathMode.CAR_SPEED = this.NITROUS_CAR_SPEED;
                this.time = 0f;
                this.divisionFactor = 3f;
            }
        }
        else if (PoliceAsPlayer_DeathMode.CAR_SPEED != this.DEFAULT_CAR_SPEED)
        {
            this.PREV_CAR_SPEED = this.currCarSpeed;
            PoliceAsPlayer_DeathMode.CAR_SPEED = this.DEFAULT_CAR_SPEED;
            this.time = 0f;
            this.divisionFactor = 2f;
        }
        this.time += Time.deltaTime;
        // Lerp clamps its t value at 1. For example, going from 1 toward a nitrous target of 3.5
        // with a duration of 3, the speed is 2.25 after 1.5 s and holds at 3.5 from 3 s onward.
        this.currCarSpeed = Mathf.Lerp(this.PREV_CAR_SPEED, PoliceAsPlayer_DeathMode.CAR_SPEED, this.time / this.divisionFactor);
        // Steering is clamped to ±0.4. Sideways velocity is currCarSpeed × x × 2.5 and forward
        // velocity is carSpeed × currCarSpeed × brakeSpeed, both multiplied by turnSpeed. The road
        // receives the forward value without turnSpeed.
        float x = Mathf.Clamp(moveHorizontal, -0.4f, 0.4f);
        Vector3 a = new Vector3(this.currCarSpeed * x * 2.5f, 0f, this.carSpeed * this.currCarSpeed * this.brakeSpeed);
        LevelMovement.movementForRoad = new Vector3(0f, 0f, this.carSpeed * this.currCarSpeed * this.brakeSpeed);
        this.rigidBody.velocity = a * this.turnSpeed;
        this.rigidBody.angularVelocity = Vector3.zero;
        // The car is pinned to y 0 and z 0 with x clamped between limits[0] and limits[1], while
        // the road moves instead. Distance adds forward velocity times the step time, since
        // Time.deltaTime gives the fixed step inside FixedUpdate.
        this.rigidBody.position = new Vector3(Mathf.Clamp(this.rigidBody.position.x, this.limits[0], this.limits[1]), 0f, 0f);
        GamePlayController.distanceTravelled += this.rigidBody.velocity.z * Time.deltaTime;
        // The target lean is x × 10 scaled by currCarSpeed, which is capped at 1. For example, x =
        // 0.4 at speed 3.5 gives 4 degrees. The upper body takes that yaw plus 0.65 of it as roll,
        // and the lower body takes half the yaw.
        float z = x * 10f * ((this.currCarSpeed <= 1f) ? this.currCarSpeed : 1f);
        this.oldAngle = Mathf.Lerp(this.oldAngle, z, Time.deltaTime * 15f);
        Quaternion rotation = Quaternion.Euler(0f, this.oldAngle, this.oldAngle * 0.65f);
        this.carUpperBody.transform.rotation = rotation;
        this.carLowerBody.transform.rotation = Quaternion.Euler(0f, this.oldAngle * 0.5f, 0f);
        // The root and rigidbody are kept at identity rotation, so only the child body parts show
        // the lean.
        this.rigidBody.rotation = Quaternion.identity;
        base.transform.rotation = Quaternion.identity;
        // Keeps the scene object named "Child" at the car's local position.
        this.child.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y, base.transform.localPosition.z);
        if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.MULTIPLAYER)
        {
            // In multiplayer, the lateral position and the distance travelled are sent on every
            // running physics step.
            MultiplayerManager.instance.SendPosition(base.transform.position.x, GamePlayController.distanceTravelled);
        }
    }
    private float GetMoveHorizontal()
    {
        float result;
        // STEERING_MODE defaults to 0, which means tilt steering: the accelerometer x is
        // multiplied by 4, so a tilt of 0.1 already reaches the 0.4 clamp in FixedUpdate.
        if (PlayerPrefs.GetInt("STEERING_MODE") == 0)
        {
            float x = Input.acceleration.x;
            result = x * 4f;
        }
        else
        {
            if (GamePlayController.isLeftArrowButtonPressed || GamePlayController.isRightArrowButtonPressed)
            {
                GamePlayController.inputFactor = GamePlayController.inputFactor;
            }
            else if (GamePlayController.inputFactor != 0f)
            {
                if (GamePlayController.inputFactor < 0.01f && GamePlayController.inputFactor > -0.01f)
                {
                    GamePlayController.inputFactor = 0f;
                }
                else if (GamePlayController.inputFactor < 0f)
                {
                    GamePlayController.inputFactor += GamePlayController.slotMovementFactor;
                    if (GamePlayController.inputFactor >= 0f)
                    {
                        GamePlayController.inputFactor = 0f;
                    }
                }
                else if (GamePlayController.inputFactor > 0f)
                {
                    GamePlayController.inputFactor -= GamePlayController.slotMovementFactor;
                    if (GamePlayController.inputFactor <= 0f)
                    {
                        GamePlayController.inputFactor = 0f;
                    }
                }
            }
            // Beyond ±0.3 the value is eased slightly toward ±1 before being multiplied by 4. Any
            // button factor above about 0.134 ends up at the 0.4 clamp.
            float num = GamePlayController.inputFactor * 0.75f;
            if (num < -0.3f && num < 0f)
            {
                num = Mathf.Lerp(num, -1f, Time.deltaTime / 6f);
            }
            else if (num > 0.3f)
            {
                num = Mathf.Lerp(num, 1f, Time.deltaTime / 6f);
            }
            result = num * 4f;
        }
        return result;
    }
    /// <summary>
    /// Raises switchOFFMagnetPower with a null sender and null args for any listeners.
    /// </summary>
    public void switchoffmagnet()
    {
        if (PoliceAsPlayer_DeathMode.switchOFFMagnetPower != null)
        {
            PoliceAsPlayer_DeathMode.switchOFFMagnetPower(null, null);
        }
    }
    /// <summary>
    /// Update calls this or hideNitrousParticle on every running frame, so the particles and the
    /// boost audio component simply follow the current speed target.
    /// </summary>
    private void showNitrousParticle()
    {
        if (this.particleParent != null)
        {
            this.particleParent.SetActive(true);
        }
        SoundController.Static.boostAudioControl.enabled = true;
    }
    private void hideNitrousParticle()
    {
        if (this.particleParent != null)
        {
            this.particleParent.SetActive(false);
        }
        SoundController.Static.boostAudioControl.enabled = false;
    }
}
