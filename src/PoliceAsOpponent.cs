using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PoliceAsOpponent : MonoBehaviour
{
    public GameObject colliders;
    /// <summary>
    /// Two-element range for the car's x position. FixedUpdate clamps x with limits[0] as the lower
    /// bound and limits[1] as the upper, so the array needs at least two entries with the lower one
    /// first.
    /// </summary>
    public float[] limits;
    public Transform carBodyWithoutTyres;
    /// <summary>
    /// Each wheel turns about its local x axis by wheelSpeed times the frame time on every physics
    /// step while play is running.
    /// </summary>
    public Transform[] wheelObjs;
    [HideInInspector]
    public float tilt = 0.09f;
    [HideInInspector]
    public float wheelSpeed = 800f;
    private float NORMAL_SPEED = 500f;
    private Transform thisTrans;
    public GameObject particleParent;
    /// <summary>
    /// Static, so every instance shares one value. OnEnable resets it only in the two dash modes.
    /// Update drains it by one per second of non-RELAX time and handles elimination when it reaches
    /// zero.
    /// </summary>
    public static float health = 100f;
    /// <summary>
    /// Static copy of this car's position, written at the end of each running FixedUpdate.
    /// UpdateState, the follow coroutine, the UI arrow and the speed choice all read it instead of
    /// the transform.
    /// </summary>
    public static Vector3 thisPosition;
    private TrackChageDir changeDir = TrackChageDir.NONE;
    private PoliceAsOpponent.POLICE_STATE state;
    /// <summary>
    /// Forward-motion multiplier in the range 0 to 1. It starts at 0, so a fresh car ramps up by
    /// 0.05 per physics step and reaches full speed after 20 steps unless a brake is on.
    /// </summary>
    private float brakeSpeed;
    private GamePlayController gamePlayController;
    private TaxiAsPlayer taxiCarCntrl;
    private float nextXPos;
    [HideInInspector]
    public float slotMovementFactor = 0.025f;
    /// <summary>
    /// Set while a ChangeTrack coroutine runs. It blocks a second one from starting and pauses the
    /// player-following coroutine so the two do not fight over the arrow flags.
    /// </summary>
    private bool isChangingTrack;
    [HideInInspector]
    private bool isBrakesOn;
    public Rigidbody rigidBody;
    private float ACCELERATED_SPEED;
    /// <summary>
    /// Amount taken from brakeSpeed each physics step while braking. ApplyBrakes also compares new
    /// requests against it, and it keeps the last value set.
    /// </summary>
    private float brakeReduceFactor = 0.3f;
    private bool bodyRoatedUpwards;
    private bool bodyRoatedDownwards;
    /// <summary>
    /// Steering value. Update pushes it toward the pressed side and clamps it to ±0.5.
    /// GetMoveHorizontal eases it back to zero when neither side is pressed.
    /// </summary>
    private float inputFactor;
    /// <summary>
    /// Simulated left/right inputs shared by the attack, track-change and follow coroutines,
    /// Update, GetMoveHorizontal and the edge checks in FixedUpdate. Whichever writer ran last
    /// wins.
    /// </summary>
    private bool isLeftArrowButtonPressed;
    private bool isRightArrowButtonPressed;
    /// <summary>
    /// Running sum of physics time, used as the interpolation factor for the sedan tilt. Once it
    /// passes 1 second, the tilt snaps straight to its target each step.
    /// </summary>
    private float time;
    private bool isJustCollided;
    public Transform carBody;
    /// <summary>
    /// Counts 0.25-degree pitch steps while braking, going down to -5 (1.25 degrees) and back up to
    /// 0 on release, so the body returns to exactly its starting pitch.
    /// </summary>
    private float carAccRotationCounter = 0f;
    /// <summary>
    /// Health at spawn, used as the denominator for the health bar fill. It is only assigned for
    /// the two dash modes handled in OnEnable.
    /// </summary>
    private float originalHealth;
    /// <summary>
    /// World point projected each frame to place the floating health bar over the car.
    /// </summary>
    public Transform posOfHealthBar;
    public GameObject sedan;
    public GameObject flashLight;
    /// <summary>
    /// Accumulates frame time outside RELAX. When it reaches one second, one point of health is
    /// removed and it restarts at zero.
    /// </summary>
    private float elapsedTime;
    /// <summary>
    /// Guards against starting a second BlinkHealthBar and serves as that coroutine's loop
    /// condition.
    /// </summary>
    private bool isHealthBarBlinking;
    private bool flag;
    private float speedFactor;
    /// <summary>
    /// Target speed picked by UpdateSpeed. currSpeedFactor moves toward it gradually, so changes
    /// never take effect in a single step.
    /// </summary>
    private float NEW_SPEED;
    /// <summary>
    /// Prevents overlapping ResetVelocity runs. A run only starts when this is false.
    /// </summary>
    private bool isVelResetGoingOn;
    /// <summary>
    /// Current forward distance moved per physics step before the brake multiplier, eased toward
    /// NEW_SPEED in FixedUpdate.
    /// </summary>
    private float currSpeedFactor;
    private float carSpeedConstFactor = 2f;
    private bool isCarBlinking;

    public static event EventHandler gameEnded;

    /// <summary>
    /// Loops until stopped, with the light off for 0.25 s and then on for 0.25 s, giving a
    /// half-second flash cycle.
    /// </summary>
    private IEnumerator FlashLights()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.25f);
            flashLight.SetActive(true);
            yield return new WaitForSeconds(0.25f);
            flashLight.SetActive(false);
        }
    }

    /// <summary>
    /// Cancels both attack coroutines by name, which works because they are started by name. It
    /// then restores the normal steering step and releases both inputs so no sideways push is left
    /// over.
    /// </summary>
    public void StopAttact()
    {
        StopCoroutine("AttackOnLeft");
        StopCoroutine("AttackOnRight");
        slotMovementFactor = 0.025f;
        isLeftArrowButtonPressed = false;
        isRightArrowButtonPressed = false;
    }

    /// <summary>
    /// Restarting instead of stacking means repeated calls extend the one-second attack window, and
    /// only one coroutine writes the flags at a time.
    /// </summary>
    public void AttackOnRightSide()
    {
        StopCoroutine("AttackOnRight");
        StartCoroutine("AttackOnRight");
    }

    /// <summary>
    /// For one second the car steers right with the larger 0.2 step. While state is CHASING and no
    /// track change runs, the follow coroutine also rewrites these same fields every frame, so the
    /// attack only dominates in the other states.
    /// </summary>
    private IEnumerator AttackOnRight()
    {
        slotMovementFactor = 0.2f;
        isRightArrowButtonPressed = true;
        yield return new WaitForSeconds(1f);
        slotMovementFactor = 0.025f;
        isRightArrowButtonPressed = false;
    }

    public void AttackOnLeftSide()
    {
        StopCoroutine("AttackOnLeft");
        StartCoroutine("AttackOnLeft");
    }

    /// <summary>
    /// Mirror of AttackOnRight: one second of fast steering to the left, then the normal step and a
    /// released input.
    /// </summary>
    private IEnumerator AttackOnLeft()
    {
        slotMovementFactor = 0.2f;
        isLeftArrowButtonPressed = true;
        yield return new WaitForSeconds(1f);
        slotMovementFactor = 0.025f;
        isLeftArrowButtonPressed = false;
    }

    private void OnEnable()
    {
        StartCoroutine(FlashLights());
        state = POLICE_STATE.CHASING;
        gamePlayController = GeneralManager.instance.gamePlayController;
        gamePlayController.opponentBackArrow.gameObject.SetActive(true);
        taxiCarCntrl = GameObject.Find("PlayerCar").GetComponent<TaxiAsPlayer>();
        tilt = tilt* 2f * 1.25f;
        // Every spawn or re-enable starts at local x = 10, whatever the previous lateral position
        // was.
        transform.localPosition = new Vector3(10f, transform.localPosition.y, transform.localPosition.z);
        thisTrans = transform;
        // GetComponentsInChildren includes this object itself, and the loop overwrites on each
        // match, so the last transform whose name contains "Effect" becomes particleParent.
        foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
        {
            if (child.name.Contains("Effect"))
            {
                this.particleParent = child.gameObject;
            }
        }
        StartCoroutine(StartFollowPlayersXPos());
        gamePlayController = GeneralManager.instance.gamePlayController;
        rigidBody.constraints = RigidbodyConstraints.FreezeRotation;
        colliders.SetActive(true);
        rigidBody.freezeRotation = true;
        // Spawn health depends on mode and bet. Endless dash gets 100. Challenge dash gets 200,
        // 350 or 500 for the three bet tiers. Any other combination keeps the static value left
        // from before.
        if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE)
        {
            health = 100f;
            originalHealth = 100f;
        }
        else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE)
        {
            if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_1000)
            {
                health = 200f;
                originalHealth = 200f;
            }
            else if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_1500)
            {
                health = 350f;
                originalHealth = 350f;
            }
            else if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_2000)
            {
                health = 500f;
                originalHealth = 500f;
            }
        }
        // Shows the bar full at spawn (for example 350/350 = 1) before the first Update drains
        // anything.
        gamePlayController.healthFillbar_Taxi.fillAmount = health / originalHealth;
        StartCoroutine(UpdateSpeed());
        gamePlayController.healthBarPolicePanel.SetActive(true);
    }

    private IEnumerator EnableJustCollided()
    {
        yield return null;
        isJustCollided = true;
        yield return new WaitForSeconds(2f);
        isJustCollided = false;
        yield return null;
    }

    /// <summary>
    /// Ignores the request when a change is already running or the object is inactive, so at most
    /// one ChangeTrack is active.
    /// </summary>
    public void InitiateTrackChange(string side)
    {
        if (gameObject.activeSelf && !isChangingTrack)
        {
            StartCoroutine(ChangeTrack(side));
        }
    }

    /// <summary>
    /// Steering restarts from zero. The side string sets the direction (only the exact texts "LEFT"
    /// and "RIGHT" do anything). Near the edges, x ≤ -20 or x ≥ 20, the direction is overridden to
    /// point back toward the centre. The press is held for a random 0.7–0.9 s and then both inputs
    /// are released.
    /// </summary>
    private IEnumerator ChangeTrack(string side)
    {
        inputFactor = 0f;
        isChangingTrack = true;
        if (side.Equals("LEFT"))
        {
            isLeftArrowButtonPressed = true;
            isRightArrowButtonPressed = false;
        }
        else if (side.Equals("RIGHT"))
        {
            isLeftArrowButtonPressed = false;
            isRightArrowButtonPressed = true;
        }
        if (rigidBody.position.x <= -20f)
        {
            isLeftArrowButtonPressed = false;
            isRightArrowButtonPressed = true;
        }
        else if (rigidBody.position.x >= 20f)
        {
            isLeftArrowButtonPressed = true;
            isRightArrowButtonPressed = false;
        }
        float activeTime = UnityEngine.Random.Range(0.7f, 0.9f);
        yield return new WaitForSeconds(activeTime);
        isLeftArrowButtonPressed = false;
        isRightArrowButtonPressed = false;
        isChangingTrack = false;
    }

    /// <summary>
    /// Runs for the lifetime of the coroutine. While CHASING and not changing track, it presses
    /// toward the player's x for one frame, then leaves a frame with no press, so Update sees a
    /// press every other frame. Equal x steers right, and there is no dead zone, so the car keeps
    /// nudging back and forth across the player's line.
    /// </summary>
    private IEnumerator StartFollowPlayersXPos()
    {
        while (true)
        {
            if (!isChangingTrack)
            {
                if (state == POLICE_STATE.CHASING)
                {
                    slotMovementFactor = 0.025f;
                    if (TaxiAsPlayer.thisPosition.x < thisPosition.x)
                    {
                        isLeftArrowButtonPressed = true;
                        isRightArrowButtonPressed = false;
                    }
                    else
                    {
                        isLeftArrowButtonPressed = false;
                        isRightArrowButtonPressed = true;
                    }
                    yield return null;
                    isLeftArrowButtonPressed = false;
                    isRightArrowButtonPressed = false;
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// A new brake starts if none is active, or if the new reduceFactor is stronger than the
    /// current one. An earlier brake coroutine still waiting will clear isBrakesOn when its own
    /// delay ends.
    /// </summary>
    public void ApplyBrakes(float delay, float reduceFactor)
    {
        if (!isBrakesOn || reduceFactor > brakeReduceFactor)
        {
            if (gameObject.activeSelf)
            {
                StartCoroutine(ApplyBrake(delay, reduceFactor));
            }
        }
    }

    /// <summary>
    /// Linear map from one range to another. For example, x = 0 in -32..32 mapped to 0..1080 gives
    /// (32/64)·1080 = 540. Values outside the input range extrapolate past the output range.
    /// </summary>
    public float Remap(float value, float from1, float to1, float from2, float to2)
    {
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }

    /// <summary>
    /// Only the z gap picks the state; the switch has no effect. Police more than 20 ahead gives
    /// RELAX. The player more than 150 ahead gives CHASING. The player ahead by less than 150 gives
    /// ATTACK. Other gaps keep the current state: for example, player z 100 and police z 110 leaves
    /// it unchanged, while player z 300 and police z 100 gives CHASING.
    /// </summary>
    private void UpdateState()
    {
        switch (state)
        {
            case POLICE_STATE.CHASING:
                break;
            case POLICE_STATE.READY_TO_ATTACK:
                break;
            case POLICE_STATE.ATTACK:
                break;
            case POLICE_STATE.RELAX:
                break;
        }
        if (thisPosition.z - TaxiAsPlayer.thisPosition.z > 20f)
        {
            state = POLICE_STATE.RELAX;
        }
        else if (TaxiAsPlayer.thisPosition.z - thisPosition.z > 150f)
        {
            state = POLICE_STATE.CHASING;
        }
        else if (TaxiAsPlayer.thisPosition.z > thisPosition.z && TaxiAsPlayer.thisPosition.z - thisPosition.z < 150f)
        {
            state = POLICE_STATE.ATTACK;
        }
    }

    private void Update()
    {
        if (!UIControl.isCountdownGoingOn && !UIControl.isGamePaused && !GamePlayController.isGameEnded)
        {
            UpdateState();
            // Right takes precedence when both flags are set. The ±0.5 clamp caps
            // GetMoveHorizontal at about ±2.
            if (this.isRightArrowButtonPressed)
            {
                this.inputFactor += this.slotMovementFactor;
                if (this.inputFactor > 0.5f)
                {
                    this.inputFactor = 0.5f;
                }
            }
            else if (this.isLeftArrowButtonPressed)
            {
                this.inputFactor -= this.slotMovementFactor;
                if (this.inputFactor < -0.5f)
                {
                    this.inputFactor = -0.5f;
                }
            }
            // When the player is more than 50 units ahead, the arrow sits on the bottom edge of
            // the screen. Its horizontal place is the car's x mapped from -32..32 to the screen
            // width.
            if (TaxiAsPlayer.thisPosition.z - this.thisTrans.position.z > 50f && TaxiAsPlayer.thisPosition.z > this.thisTrans.position.z)
            {
                if (!this.gamePlayController.opponentBackArrow.gameObject.activeSelf)
                {
                    this.gamePlayController.opponentBackArrow.gameObject.SetActive(true);
                }
                float num = this.Remap(PoliceAsOpponent.thisPosition.x, -32f, 32f, 0f, Screen.width);
                this.gamePlayController.opponentBackArrow.rectTransform.position = new Vector2(num, 0f);
            }
            else if (this.gamePlayController.opponentBackArrow.gameObject.activeSelf)
            {
                this.gamePlayController.opponentBackArrow.gameObject.SetActive(false);
            }
            if (this.gamePlayController.opponentBackArrow.gameObject.activeSelf)
            {
                // Shows the gap as a negative whole number; for example, a gap of 73.8 is
                // displayed as "-73".
                this.gamePlayController.opponentBackArrowText.text = "-" + (int)(TaxiAsPlayer.thisPosition.z - PoliceAsOpponent.thisPosition.z);
            }
            // When the police car is more than 300 ahead, the same arrow is reused and projected
            // through the UI camera from a point offset by (-10, +10) from the car. Closer than
            // that, while still ahead, it is hidden.
            if (this.thisTrans.position.z - TaxiAsPlayer.thisPosition.z > 300f)
            {
                if (!this.gamePlayController.opponentBackArrow.gameObject.activeSelf)
                {
                    this.gamePlayController.opponentBackArrow.gameObject.SetActive(true);
                }
                Vector3 vector = new Vector3(gameObject.transform.localPosition.x - 10f, gameObject.transform.localPosition.y + 10f, gameObject.transform.localPosition.z);
                Vector2 vector2 = RectTransformUtility.WorldToScreenPoint(gamePlayController.mainUICamera, vector);
                gamePlayController.opponentBackArrow.rectTransform.position = new Vector3(vector2.x, vector2.y, 0f);
            }
            else if (this.thisTrans.position.z - TaxiAsPlayer.thisPosition.z < 300f && this.thisTrans.position.z > TaxiAsPlayer.thisPosition.z)
            {
                this.gamePlayController.opponentBackArrow.gameObject.SetActive(false);
            }
            // The blink starts once at or below 20 health. It is started by name so the else
            // branch can stop it by name. The panel is then forced visible, because the coroutine
            // may have stopped during a hidden phase.
            if (PoliceAsOpponent.health <= 20f)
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
            // Health drains one point per second of non-RELAX time. Any time past one second is
            // dropped when the timer resets, so 100 health lasts slightly over 100 s.
            if (this.state != POLICE_STATE.RELAX)
            {
                this.elapsedTime += Time.deltaTime;
            }
            if (this.elapsedTime >= 1f)
            {
                PoliceAsOpponent.health -= 1f;
                this.elapsedTime = 0f;
            }
            if (PoliceAsOpponent.health >= 0f)
            {
                this.gamePlayController.healthFillbar_Taxi.fillAmount = PoliceAsOpponent.health / this.originalHealth;
            }
            // This runs on each frame that health is at or below zero. BlinkPoliceCar restores
            // health before its first yield, and EndChallengeMode sets isGameEnded before its
            // first yield, so the Update gate stops a second start on the next frame in either
            // case.
            if (PoliceAsOpponent.health <= 0f)
            {
                if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE)
                {
                    base.StartCoroutine(this.BlinkPoliceCar());
                }
                else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE)
                {
                    base.StartCoroutine(this.EndChallengeMode());
                }
            }
            else if (PoliceAsOpponent.thisPosition.z > TaxiAsPlayer.thisPosition.z)
            {
                // Health bar placement: world to viewport through the 3D camera, then viewport to
                // screen through the UI camera, then scaled into canvas units by the
                // canvas-to-screen size ratio. The result is smoothed with t = 20·deltaTime, about
                // 0.33 per frame at 60 fps.
                Vector3 vector3 = this.gamePlayController.main3DCamera.WorldToViewportPoint(this.posOfHealthBar.position);
                vector3 = this.gamePlayController.mainUICamera.ViewportToScreenPoint(vector3);
                this.gamePlayController.healthBGTaxi.rectTransform.anchoredPosition = Vector2.Lerp(this.gamePlayController.healthBGTaxi.rectTransform.anchoredPosition, new Vector2(vector3.x * (this.gamePlayController.canvasUIRectTransform.rect.width / Screen.width), vector3.y * (this.gamePlayController.canvasUIRectTransform.rect.height / Screen.height)), Time.deltaTime * 20f);
            }
            else
            {
                // While the car is not ahead of the player, the bar is parked far off-canvas
                // instead of being hidden.
                this.gamePlayController.healthBGTaxi.rectTransform.anchoredPosition = new Vector2(-1000f, -1000f);
            }
        }
    }

    private void OnDisable()
    {
        base.StopCoroutine(this.FlashLights());
        base.StopCoroutine("BlinkHealthBar");
        // Clearing the flag lets the next OnEnable or low-health Update start the blink again.
        this.isHealthBarBlinking = false;
    }

    /// <summary>
    /// Alternates 0.5 s hidden and 0.5 s shown. The flag is checked only after the shown phase, so
    /// an exit through the flag leaves the panel visible.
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

    /// <summary>
    /// Every 1–1.5 s it picks a new target speed for the current state. CHASING picks 8.5–9.5.
    /// ATTACK picks 6 when the police car is ahead of the player, otherwise 7.5–9.5. RELAX picks
    /// 0.1. READY_TO_ATTACK keeps the previous speed and delay.
    /// </summary>
    private IEnumerator UpdateSpeed()
    {
        float delay = 1f;
        while (base.gameObject.activeSelf)
        {
            switch (this.state)
            {
                case POLICE_STATE.CHASING:
                    delay = UnityEngine.Random.Range(1f, 1.5f);
                    this.NEW_SPEED = UnityEngine.Random.Range(8500f, 9500f) / 1000f;
                    break;
                case POLICE_STATE.READY_TO_ATTACK:
                    break;
                case POLICE_STATE.ATTACK:
                    delay = UnityEngine.Random.Range(1f, 1.5f);
                    if (PoliceAsOpponent.thisPosition.z > TaxiAsPlayer.thisPosition.z)
                    {
                        this.NEW_SPEED = 6f;
                    }
                    else
                    {
                        this.NEW_SPEED = UnityEngine.Random.Range(7500f, 9500f) / 1000f;
                    }
                    break;
                case POLICE_STATE.RELAX:
                    delay = UnityEngine.Random.Range(1f, 1.5f);
                    this.NEW_SPEED = 0.1f;
                    break;
            }
            yield return new WaitForSeconds(delay);
        }
    }

    /// <summary>
    /// Drains whatever velocity the physics body has picked up over 20 frames, so movement comes
    /// only from MovePosition. Each frame subtracts a twentieth of the velocity captured at the
    /// start, for example 0.5 per frame from a z velocity of 10, and the velocity is then set
    /// exactly to zero.
    /// </summary>
    private IEnumerator ResetVelocity()
    {
        if (!this.isVelResetGoingOn)
        {
            this.isVelResetGoingOn = true;
            float xVel = 0f;
            float yVel = 0f;
            float zVel = 0f;
            float numOframes = 20f;
            xVel = this.rigidBody.velocity.x / numOframes;
            yVel = this.rigidBody.velocity.y / numOframes;
            zVel = this.rigidBody.velocity.z / numOframes;
            int i = 0;
            while (i < numOframes)
            {
                this.rigidBody.velocity -= new Vector3(xVel, yVel, zVel);
                i++;
                yield return null;
            }
            this.rigidBody.velocity = Vector3.zero;
            this.isVelResetGoingOn = false;
        }
        yield return null;
    }

    /// <summary>
    /// Stores the strength first so FixedUpdate uses it from the next step, and holds the brake for
    /// delay seconds.
    /// </summary>
    private IEnumerator ApplyBrake(float delay, float reduceFactor)
    {
        brakeReduceFactor = reduceFactor;
        isBrakesOn = true;
        yield return new WaitForSeconds(delay);
        isBrakesOn = false;
    }

    /// <summary>
    /// Only while neither side is pressed, inputFactor eases toward zero by one slotMovementFactor
    /// per physics step. It snaps to zero within ±0.01 or on crossing zero; for example, 0.1 goes
    /// to 0.075, 0.05, 0.025, then 0.
    /// </summary>
    private float GetMoveHorizontal()
    {
        float result = 0f;
        float num = 0f;
        if (isLeftArrowButtonPressed || isRightArrowButtonPressed)
        {
        }
        else if (inputFactor != 0f)
        {
            if (inputFactor < 0.01f && inputFactor > -0.01f)
            {
                inputFactor = 0f;
            }
            else if (inputFactor < 0f)
            {
                inputFactor += slotMovementFactor;
                if (inputFactor >= 0f)
                {
                    inputFactor = 0f;
                }
            }
            else if (inputFactor > 0f)
            {
                inputFactor -= slotMovementFactor;
                if (inputFactor <= 0f)
                {
                    inputFactor = 0f;
                }
            }
        }
        num = inputFactor * 1f;
        // Beyond ±0.3 the value is nudged slightly toward ±1 (0.5 becomes about 0.5017 at a 0.02 s
        // step). This is not written back, so it does not build up over steps.
        if (num < -0.3f && num < 0f)
        {
            num = Mathf.Lerp(num, -1f, Time.deltaTime / 6f);
        }
        else if (num > 0.3f)
        {
            num = Mathf.Lerp(num, 1f, Time.deltaTime / 6f);
        }
        result = num * 4f;
        return result;
    }

    private void FixedUpdate()
    {
        if (!UIControl.isCountdownGoingOn && !UIControl.isGamePaused && !GamePlayController.isGameEnded)
        {
            Transform[] array = this.wheelObjs;
            for (int i = 0; i < array.Length; i++)
            {
                Transform wheel = array[i];
                wheel.Rotate(this.wheelSpeed * Time.deltaTime, 0f, 0f);
            }
            // Braking removes brakeReduceFactor from brakeSpeed each step, and the value is set to
            // zero on the step after it reaches or passes zero. Without a brake it climbs 0.05 per
            // step to a cap of 1, taking 20 steps from a stop.
            if (this.isBrakesOn)
            {
                if (this.brakeSpeed > 0f)
                {
                    this.brakeSpeed -= this.brakeReduceFactor;
                }
                else
                {
                    this.brakeSpeed = 0f;
                }
            }
            else if (this.brakeSpeed < 1f)
            {
                this.brakeSpeed += 0.05f;
            }
            else
            {
                this.brakeSpeed = 1f;
            }
            // While braking, the body pitches 0.25 degrees per step for at most five steps. It
            // rotates back by the same amount once the brake ends.
            if (this.isBrakesOn)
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
            if (GamePlayController.isGameEnded || UIControl.isGamePaused)
            {
                this.rigidBody.velocity = Vector3.zero;
            }
            else
            {
                float num = this.GetMoveHorizontal();
                // Dividing by 10 turns the ±2 steering into up to ±0.2 units sideways per unit
                // forward.
                num /= 10f;
                this.time += Time.fixedDeltaTime;
                // Inside FixedUpdate, deltaTime equals the fixed step, so speed changes by 6 per
                // second. Going from 0 to 9 takes 1.5 s.
                this.currSpeedFactor = Mathf.MoveTowards(this.currSpeedFactor, this.NEW_SPEED, Time.deltaTime * 6f);
                // Displacement per step is (sideways, 0, 1) × speed × brake. For example, steering
                // 0.2, speed 9 and brake 1 move the car (1.8, 0, 9).
                this.rigidBody.MovePosition(base.transform.position + new Vector3(num, 0f, 1f) * this.currSpeedFactor * this.brakeSpeed);
                // Height is flattened to zero and x is held inside limits. The ±30 checks below
                // also release the press toward the edge the car has reached.
                this.rigidBody.position = new Vector3(Mathf.Clamp(this.rigidBody.position.x, this.limits[0], this.limits[1]), 0f, this.rigidBody.position.z - TaxiAsPlayer.thisPosition.z);
                if (this.rigidBody.position.x <= -30f)
                {
                    this.rigidBody.position = new Vector3(-30f, 0f, this.rigidBody.position.z);
                    this.isLeftArrowButtonPressed = false;
                }
                else if (this.rigidBody.position.x >= 30f)
                {
                    this.rigidBody.position = new Vector3(30f, 0f, this.rigidBody.position.z);
                    this.isRightArrowButtonPressed = false;
                }
                else
                {
                    this.rigidBody.position = new Vector3(this.rigidBody.position.x, 0f, this.rigidBody.position.z);
                }
                // Steering is clamped to ±0.06 and scaled by 100, giving at most ±6 degrees of
                // combined yaw and roll. The result is applied only to the sedan child, while the
                // body and root are reset to no rotation below.
                float num2 = Mathf.Clamp(num, -0.06f, 0.06f) * 100f;
                Quaternion quaternion = Quaternion.Euler(0f, num2, num2);
                Quaternion rotation = Quaternion.Lerp(this.rigidBody.rotation, quaternion, this.time);
                this.sedan.transform.rotation = rotation;
                this.rigidBody.rotation = Quaternion.identity;
                base.transform.rotation = Quaternion.identity;
                // Any velocity the body picked up starts a drain unless one is already running.
                if (this.rigidBody.velocity != Vector3.zero && !this.isVelResetGoingOn)
                {
                    base.StopCoroutine(this.ResetVelocity());
                    base.StartCoroutine(this.ResetVelocity());
                }
            }
            // Published after the move so other scripts and the next frame's state logic read the
            // updated position.
            PoliceAsOpponent.thisPosition = base.transform.position;
        }
    }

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

    /// <summary>
    /// Handles an elimination in endless mode. It updates the session counters and the stored
    /// lifetime total, shows the bonus and the panel, and gives the player 20 health. The car is
    /// then straightened and moved to x = 0, 1000 units behind the player, so it re-enters as a
    /// chaser.
    /// </summary>
    private IEnumerator BlinkPoliceCar()
    {
        this.isCarBlinking = true;
        this.rigidBody.velocity = Vector3.zero;
        this.gamePlayController.numOfPoliceEliminated++;
        this.gamePlayController.enemiesEliminatedCount++;
        this.gamePlayController.UpdateEnemiesEliminatedCount();
        PlayerPrefs.SetInt("TotalPoliceEliminated", PlayerPrefs.GetInt("TotalPoliceEliminated", 0) + 1);
        this.gamePlayController.policeEliminateBonus.gameObject.SetActive(true);
        this.taxiCarCntrl.UpdateHealth(20);
        this.gamePlayController.policeNeutralizedPanel.SetActive(true);
        float delay = 0.25f;
        this.rigidBody.detectCollisions = false;
        base.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        this.rigidBody.detectCollisions = true;
        this.isCarBlinking = false;
        base.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, 0f), 0.6f);
        base.transform.localPosition = new Vector3(0f, base.transform.localPosition.y, TaxiAsPlayer.thisPosition.z - 1000f);
        this.elapsedTime = 0f;
        // Health is restored in the frame of the move, so Update does not see it still at zero
        // on the next frame and count the elimination twice.
        PoliceAsOpponent.health = this.originalHealth;
        yield return null;
        yield return new WaitForSeconds(2f);
        this.gamePlayController.policeNeutralizedPanel.GetComponent<PoliceEliminatedPanel>().RemoveAnim();
        GoogleAnalyticsV4.instance.LogEvent("PoliceEliminated:" + this.gamePlayController.numOfPoliceEliminated.ToString());
    }

    /// <summary>
    /// Handles a challenge win. Setting isGameEnded first freezes both update loops. The coin
    /// reward is 2000, 3000 or 4000 for the three bet tiers, and other bets award nothing. The
    /// player's EndGame runs after a 3 s delay.
    /// </summary>
    private IEnumerator EndChallengeMode()
    {
        GamePlayController.isGameEnded = true;
        this.isCarBlinking = true;
        this.rigidBody.velocity = Vector3.zero;
        this.gamePlayController.numOfPoliceEliminated++;
        this.gamePlayController.enemiesEliminatedCount++;
        PlayerPrefs.SetInt("TotalPoliceEliminated", PlayerPrefs.GetInt("TotalPoliceEliminated", 0) + 1);
        this.gamePlayController.policeNeutralizedPanel.SetActive(true);
        this.gamePlayController.challengeModeResult.SetActive(true);
        gamePlayController.isGameWon = true;
        this.gamePlayController.challengeModeResultText.text = "Challenge Completed";
        GoogleAnalyticsV4.instance.LogEvent("ChallengeModeResult:Challenge Completed");
        this.gamePlayController.challengeModeResultText.color = Color.green;
        if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_1000)
        {
            this.gamePlayController.challengeModeRewardText.text = "Reward - 2000";
            GeneralManager.instance.SetTotalCoins(GeneralManager.instance.GetTotalCoins() + 2000);
            GoogleAnalyticsV4.instance.LogResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Earn", "BetTaxiAsPlayer_NOVICE", "Coins", 2000f);
        }
        else if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_1500)
        {
            this.gamePlayController.challengeModeRewardText.text = "Reward - 3000";
            GeneralManager.instance.SetTotalCoins(GeneralManager.instance.GetTotalCoins() + 3000);
            GoogleAnalyticsV4.instance.LogResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Earn", "BetTaxiAsPlayer_SEMIPRO", "Coins", 3000f);
        }
        else if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_2000)
        {
            this.gamePlayController.challengeModeRewardText.text = "Reward - 4000";
            GeneralManager.instance.SetTotalCoins(GeneralManager.instance.GetTotalCoins() + 4000);
            GoogleAnalyticsV4.instance.LogResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Earn", "BetTaxiAsPlayer_PRO", "Coins", 4000f);
        }
        this.rigidBody.detectCollisions = false;
        base.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        this.rigidBody.detectCollisions = true;
        this.isCarBlinking = false;
        base.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, 0f), 0.6f);
        this.elapsedTime = 0f;
        yield return null;
        yield return new WaitForSeconds(3f);
        this.gamePlayController.policeNeutralizedPanel.GetComponent<PoliceEliminatedPanel>().RemoveAnim();
        GoogleAnalyticsV4.instance.LogEvent("PoliceEliminated:" + this.gamePlayController.numOfPoliceEliminated.ToString());
        this.taxiCarCntrl.EndGame();
    }

    /// <summary>
    /// Only a contact with an object named exactly "PlayerCar" counts. It shakes the camera,
    /// vibrates for 50 ms, takes 20 health from the player and applies a 0.1 s brake with strength
    /// 0.1. Starting from full speed, that drops brakeSpeed by 0.1 per step for about five 0.02 s
    /// steps.
    /// </summary>
    private void OnCollisionEnter(Collision incomingCollision)
    {
        if (incomingCollision.gameObject.name.Equals("PlayerCar"))
        {
            iTween.ShakePosition(gamePlayController.main3DCamera.gameObject, new Vector3(1f, 1f, 1f), 0.6f);
            Vibration.Vibrate(50L);
            taxiCarCntrl.UpdateHealth(-20);
            SoundController.Static.PlayCarCrashSound();
            ApplyBrakes(0.1f, 0.1f);
        }
        if (incomingCollision.gameObject.tag.Contains("TrafficCar_Sedan"))
        {
        }
    }

    /// <summary>
    /// Whatever it touched, the car resets its steering step and swerves away from the other
    /// object's side: left when that object's x is greater, otherwise right. The swerve is skipped
    /// if a track change is already running.
    /// </summary>
    private void OnCollisionExit(Collision incomingCollision)
    {
        string tag = incomingCollision.collider.tag;
        slotMovementFactor = 0.025f;
        if (incomingCollision.gameObject.transform.localPosition.x > PoliceAsOpponent.thisPosition.x)
        {
            InitiateTrackChange("LEFT");
        }
        else
        {
            InitiateTrackChange("RIGHT");
        }
    }

    public enum TrackChageDir
    {
        GOING_LEFT,
        GOING_RIGHT,
        NONE
    }

    /// <summary>
    /// UpdateState only ever assigns CHASING, ATTACK and RELAX. READY_TO_ATTACK is never set in
    /// this class, and UpdateSpeed leaves the speed unchanged for it.
    /// </summary>
    private enum POLICE_STATE
    {
        CHASING,
        READY_TO_ATTACK,
        ATTACK,
        RELAX
    }
}
