using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TaxiAsOpponent : MonoBehaviour
{
	public enum ROLE_TYPE
	{
		PLAYER,
		OPPONENT,
		NONE
	}

	public enum TrackChageDir
	{
		GOING_LEFT,
		GOING_RIGHT,
		NONE
	}

	[HideInInspector]
	public float CAR_SPEED;


	/// <summary>
	/// Shared by every instance because it is static. OnEnable sets it per mode, each player hit
	/// takes 15 and an endless-mode elimination puts it back to 100. For example, at 200 health
	/// thirteen hits leave 5 and the fourteenth drops it to -10, which ends the challenge.
	/// </summary>
	public static float health=100;

	[HideInInspector]
	private float PREV_CAR_SPEED;

	private float currCarSpeed;

	[HideInInspector]
	private int cnt;

	[HideInInspector]
	private int nextSlot;

	private float nextXPos;

	[HideInInspector]
	private bool isChangingTrack;

	private TrackChageDir changeDir = TrackChageDir.NONE;

	private float originalHealth;

	[HideInInspector]
	private bool isBrakesOn;

	public GameObject colliders;

	/// <summary>
	/// Counts the pitch steps taken in FixedUpdate. It stays between 0 (level) and -5 (fully
	/// dipped).
	/// </summary>
	private float carAccRotationCounter = 0f;

	private bool bodyRoatedUpwards;

	private bool bodyRoatedDownwards;

	/// <summary>
	/// Index 0 is the lowest and index 1 the highest x the rigidbody may reach in FixedUpdate, so
	/// the array needs at least two entries.
	/// </summary>
	public float[] limits;

	public Transform carBodyWithoutTyres;

	public Transform[] wheelObjs;

	private Transform thisTrans;

	[HideInInspector]
	public Vector3 thisRotation = default(Vector3);

	public GameObject particleParent;

	[HideInInspector]
	public Vector3 thisPosition;

	private float brakeSpeed;

	private GamePlayController gamePlayController;

	private PoliceAsPlayer policeCarCntrl;

	public Rigidbody rigidBody;

	[HideInInspector]
	public float tilt = 0.09f;

	[HideInInspector]
	public float wheelSpeed = 800f;

	/// <summary>
	/// The step inputFactor takes per held frame in Update and per release step in
	/// GetMoveHorizontal. At 0.025 it takes 20 frames to go from 0 to the 0.5 cap.
	/// </summary>
	[HideInInspector]
	public float slotMovementFactor = 0.025f;

	private float ACCELERATED_SPEED;

	/// <summary>
	/// Steering amount between -0.5 (left) and 0.5 (right).
	/// </summary>
	private float inputFactor;

	private bool isLeftArrowButtonPressed;

	private bool isRightArrowButtonPressed;

	private float time;

	private bool isJustCollided;

	public GameObject sedan;

	public Transform carBody;

	private float curVelocity;

	public GameObject selectionParticlesGreen;

	public GameObject selectionParticlesRed;

	public GameObject smokeEffect;

	public Transform posOfHealthBar;

	/// <summary>
	/// Set while ChangeTrack runs. StartTrackChange then neither begins a random steer nor clears
	/// the forced arrow flags when its own hold ends.
	/// </summary>
	private bool lockGeneralTrackChange;

	private bool isForcedTrackChangeGoingOn;

	/// <summary>
	/// Turns on when the player is more than 300 units ahead and off once the taxi is more than 100
	/// units ahead. Between those gaps it keeps its last value. While on, UpdateSpeed rolls only
	/// the higher speeds.
	/// </summary>
	[HideInInspector]
	public bool isBoostScheduled;

	private bool isHealthBarBlinking;

	/// <summary>
	/// Gates the random speed rolls in UpdateSpeed. It is cleared with NEW_SPEED set to 0 once the
	/// taxi is more than 1000 units ahead.
	/// </summary>
	private bool enableSpeedChange;

	private bool flag;

	private float speedFactor;

	/// <summary>
	/// How much brakeSpeed falls per physics step while braking. ApplyBrakes also compares against
	/// it, so only a stronger brake can replace one already running.
	/// </summary>
	private float brakeReduceFactor = 0.3f;

	/// <summary>
	/// Target speed. FixedUpdate moves currSpeedFactor toward it at 3 units per second, so changes
	/// are gradual.
	/// </summary>
	private float NEW_SPEED;

	private bool isVelResetGoingOn;

	private float currSpeedFactor;

	private bool isCarBlinking;

	public static event EventHandler gameEnded;

	public static event EventHandler switchOnMagnetPower;

	public static event EventHandler switchOFFMagnetPower;

	private void Awake()
	{
	}

	/// <summary>
	/// Shows the red hit effect for two seconds. Overlapping calls each run their own timer, so the
	/// first to finish hides it.
	/// </summary>
	private void ShowRedRedParticles()
	{
		StartCoroutine(EnableRedParticles());
	}

	private IEnumerator EnableRedParticles()
	{
		selectionParticlesRed.SetActive(true);
		yield return new WaitForSeconds(2f);
		selectionParticlesRed.SetActive(false);
	}

	/// <summary>
	/// Public counterpart for the green effect, with the same two-second timing.
	/// </summary>
	public void ShowGreenParticles()
	{
		StartCoroutine(EnableGreenParticles());
	}

	private IEnumerator EnableGreenParticles()
	{
		selectionParticlesGreen.SetActive(true);
		yield return new WaitForSeconds(2f);
		selectionParticlesGreen.SetActive(false);
	}

	private void OnEnable()
	{
		selectionParticlesGreen.SetActive(false);
		selectionParticlesRed.SetActive(false);
		smokeEffect.SetActive(false);
		// GameObject.Find needs an active object named exactly "PlayerCar" here and
		// "GameController" below, or GetComponent is called on null.
		policeCarCntrl = GameObject.Find("PlayerCar").GetComponent<PoliceAsPlayer>();
		tilt *= 2f * 1.25f;
		base.transform.localPosition = new Vector3(10f, base.transform.localPosition.y, base.transform.localPosition.z);
		thisTrans = base.transform;
		// The last child whose name contains "Effect" becomes particleParent, which the nitrous
		// show and hide methods toggle.
		Transform[] componentsInChildren = base.gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform transform in componentsInChildren)
		{
			if (transform.name.Contains("Effect"))
			{
				particleParent = transform.gameObject;
			}
		}
		StartCoroutine(StartTrackChange());
		gamePlayController = GameObject.Find("GameController").GetComponent<GamePlayController>();
		// Rotation is frozen so collisions cannot spin the body. FixedUpdate sets the visible tilt
		// on the sedan model itself.
		rigidBody.constraints = RigidbodyConstraints.FreezeRotation;
		colliders.SetActive(true);
		rigidBody.freezeRotation = true;
		// Starting health depends on the mode and, in challenge mode, on the bet. Any other mode
		// keeps whatever health and originalHealth were already set.
		if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE)
		{
			health = 100f;
			originalHealth = 100f;
		}
		else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE)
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
		// The fill is the fraction of starting health left, so 350 of 350 gives 1.
		gamePlayController.taxiHealthBarImage.fillAmount = health / originalHealth;
		StartCoroutine(UpdateSpeed());
		gamePlayController.healthBarTaxiPanel.SetActive(true);
	}

	/// <summary>
	/// Waits one frame and then opens a 0.8 s window in which OnCollisionEnter ignores further
	/// player contacts. This keeps one crash from costing 15 several times.
	/// </summary>
	private IEnumerator EnableJustCollided()
	{
		yield return null;
		isJustCollided = true;
		yield return new WaitForSeconds(0.8f);
		isJustCollided = false;
		yield return null;
	}

	public void InitiateTrackChange(string side)
	{
		// Only starts the coroutine on an active object, because Unity cannot start a coroutine on
		// an inactive one.
		if (base.gameObject.activeSelf)
		{
			StartCoroutine(ChangeTrack(side));
		}
	}

	/// <summary>
	/// Forces a steer to one side for 0.7–0.9 s. A call made while one is already running does
	/// nothing. Any side other than "LEFT" or "RIGHT" still takes the lock but leaves the arrow
	/// flags unchanged.
	/// </summary>
	private IEnumerator ChangeTrack(string side)
	{
		if (!isForcedTrackChangeGoingOn)
		{
			// Centres the steering first so the forced move starts from zero rather than from a
			// turn in the other direction.
			inputFactor = 0f;
			isForcedTrackChangeGoingOn = true;
			lockGeneralTrackChange = true;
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
			float activeTime = UnityEngine.Random.Range(0.7f, 0.9f);
			yield return new WaitForSeconds(activeTime);
			isLeftArrowButtonPressed = false;
			isRightArrowButtonPressed = false;
			lockGeneralTrackChange = false;
			isForcedTrackChangeGoingOn = false;
		}
	}

	/// <summary>
	/// Every 1–3.5 s, unless a boost is scheduled, it releases the brakes at full multiplier when
	/// the player is ahead. Otherwise it calls ApplyBrakes with the random value and 0.02.
	/// </summary>
	private IEnumerator StartSpeedChange()
	{
		while (base.gameObject.activeSelf)
		{
			float wait = UnityEngine.Random.Range(1f, 3.5f);
			yield return new WaitForSeconds(wait);
			if (!isBoostScheduled)
			{
				float reduceFactor = UnityEngine.Random.Range(0.1f, 0.2f);
				if (PoliceAsPlayer.thisPosition.z > thisPosition.z)
				{
					isBrakesOn = false;
					brakeSpeed = 1f;
				}
				else
				{
					ApplyBrakes(reduceFactor, 0.02f);
				}
			}
		}
		yield return null;
	}

	/// <summary>
	/// Random steering loop. One number drawn from 1–200 sets both the wait (the number divided by
	/// 200, so 0.005–1 s) and the side (below 100 is left). For example, 150 waits 0.75 s and then
	/// steers right.
	/// </summary>
	private IEnumerator StartTrackChange()
	{
		while (base.gameObject.activeSelf)
		{
			if (!lockGeneralTrackChange && !isLeftArrowButtonPressed && !isRightArrowButtonPressed)
			{
				float delay = UnityEngine.Random.Range(1f, 200f);
				yield return new WaitForSeconds(delay / 200f);
				isRightArrowButtonPressed = false;
				isLeftArrowButtonPressed = false;
				if (delay < 100f)
				{
					isLeftArrowButtonPressed = true;
				}
				else
				{
					isRightArrowButtonPressed = true;
				}
				// Near the edges the random side is overridden: at x ≤ -20 it goes right and at x
				// ≥ 20 it goes left. This turns the car back before FixedUpdate's ±30 hard stop.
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
				float activeTime = 0f;
				slotMovementFactor = 0.025f;
				activeTime = UnityEngine.Random.Range(0.2f, 0.8f);
				yield return new WaitForSeconds(activeTime);
				// If ChangeTrack took the lock during the hold, its arrow flags are left for it to
				// clear.
				if (!lockGeneralTrackChange)
				{
					isLeftArrowButtonPressed = false;
					isRightArrowButtonPressed = false;
				}
			}
			// Yields every frame so the loop does not spin without pausing while steering is
			// locked.
			yield return null;
		}
		yield return null;
	}

	public void ApplyBrakes(float delay, float reduceFactor)
	{
		// Ignored during a forced track change or while inactive. A brake already on is replaced
		// only by a larger reduceFactor, which starts at 0.3.
		if (!isForcedTrackChangeGoingOn && (!isBrakesOn || reduceFactor > brakeReduceFactor) && base.gameObject.activeSelf)
		{
			StartCoroutine(ApplyBrake(delay, reduceFactor));
		}
	}

	/// <summary>
	/// Linear mapping from one range to another. Update maps x from -32..32 onto 0..Screen.width,
	/// so x = 0 on a 1080-pixel screen gives 540. If from1 equals to1 the float division yields
	/// infinity or NaN.
	/// </summary>
	public float Remap(float value, float from1, float to1, float from2, float to2)
	{
		return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
	}

	private void Update()
	{
		// Steering, the HUD arrow and the health bar all freeze during the countdown, a pause or
		// game end.
		if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
		{
			return;
		}
		// A held arrow ramps inputFactor by slotMovementFactor each frame up to ±0.5, and right
		// wins when both are set. The decay after release happens in GetMoveHorizontal.
		if (!isLeftArrowButtonPressed && !isRightArrowButtonPressed)
		{
		}
		else if (isRightArrowButtonPressed)
		{
			inputFactor += slotMovementFactor;
			if (inputFactor > 0.5f)
			{
				inputFactor = 0.5f;
			}
		}
		else if (isLeftArrowButtonPressed)
		{
			inputFactor -= slotMovementFactor;
			if (inputFactor < -0.5f)
			{
				inputFactor = -0.5f;
			}
		}
		// The off-screen arrow appears once the player is more than 50 units ahead. It is placed
		// horizontally at the taxi's x.
		if (PoliceAsPlayer.thisPosition.z - thisTrans.position.z > 50f && PoliceAsPlayer.thisPosition.z > thisTrans.position.z)
		{
			if (!gamePlayController.opponentBackArrow.gameObject.activeSelf)
			{
				gamePlayController.opponentBackArrow.gameObject.SetActive(true);
			}
			float num = Remap(thisPosition.x, -32f, 32f, 0f, Screen.width);
			gamePlayController.opponentBackArrow.rectTransform.anchoredPosition = new Vector2(num, 0f);
		}
		else if (gamePlayController.opponentBackArrow.gameObject.activeSelf)
		{
			gamePlayController.opponentBackArrow.gameObject.SetActive(false);
		}
		if (gamePlayController.opponentBackArrow.gameObject.activeSelf)
		{
			// Shows the gap as a negative whole number, so a gap of 73.6 reads "-73".
			gamePlayController.opponentBackArrowText.text = "-" + (int)(PoliceAsPlayer.thisPosition.z - thisPosition.z);
		}
		if (PoliceAsPlayer.thisPosition.z - thisTrans.position.z > 300f && PoliceAsPlayer.thisPosition.z > thisTrans.position.z)
		{
			isBoostScheduled = true;
			enableSpeedChange = true;
		}
		else if (thisTrans.position.z - PoliceAsPlayer.thisPosition.z > 100f)
		{
			isBoostScheduled = false;
		}
		// More than 1000 units ahead, the target speed drops to 0 and the taxi coasts to a stop.
		// Once it is back within 1000 and still ahead, movement restarts at 8 with random speed
		// changes on.
		if (thisTrans.position.z - PoliceAsPlayer.thisPosition.z > 1000f)
		{
			NEW_SPEED = 0f;
			enableSpeedChange = false;
		}
		else if (thisTrans.position.z - PoliceAsPlayer.thisPosition.z < 1000f && thisTrans.position.z > PoliceAsPlayer.thisPosition.z && !enableSpeedChange)
		{
			enableSpeedChange = true;
			NEW_SPEED = 8f;
		}
		if (health <= 20f)
		{
			if (!isHealthBarBlinking)
			{
				isHealthBarBlinking = true;
				// Started by name so StopCoroutine by the same name can end it when health
				// recovers or the object is disabled.
				StartCoroutine("BlinkHealthBar");
			}
		}
		else if (isHealthBarBlinking)
		{
			StopCoroutine("BlinkHealthBar");
			gamePlayController.healthBarTaxiPanel.SetActive(true);
			isHealthBarBlinking = false;
		}
		if (!gamePlayController.opponentBackArrow.gameObject.activeSelf)
		{
			// Converts the car's marker from world space to screen space and then to canvas units.
			// The bar is eased toward that point at 20 × deltaTime, so it trails slightly.
			Vector3 vector = gamePlayController.main3DCamera.WorldToViewportPoint(posOfHealthBar.position);
			Vector3 vector2 = gamePlayController.mainUICamera.ViewportToScreenPoint(vector);
			Vector2 endValue = new Vector2(vector2.x * (gamePlayController.canvasUIRectTransform.rect.width / (float)Screen.width), gamePlayController.canvasUIRectTransform.rect.height / (float)Screen.height * vector2.y);
			gamePlayController.healthBGTaxi.rectTransform.anchoredPosition = Vector2.Lerp(gamePlayController.healthBGTaxi.rectTransform.anchoredPosition, endValue, Time.deltaTime * 20f);
			// Shrinks the bar with distance: z = 0 gives scale 1, z = 659 gives 0.75, and z ≥ 1318
			// stays at 0.5 because Lerp clamps.
			float num2 = Mathf.Lerp(1f, 0.5f, base.transform.position.z / 1318f);
			gamePlayController.healthBGTaxi.rectTransform.localScale = new Vector3(num2, num2, num2);
		}
		else
		{
			// Parks the bar off-screen while the back arrow is showing.
			gamePlayController.healthBGTaxi.rectTransform.anchoredPosition = new Vector2(-1000f, -1000f);
		}
	}

	private void OnDisable()
	{
		// Stops the blink so a later enable can start it fresh. The panel is left in whatever
		// visible state it had.
		StopCoroutine("BlinkHealthBar");
		isHealthBarBlinking = false;
	}

	/// <summary>
	/// One-second on/off cycle. The flag is checked only once per cycle, so a stop by flag alone
	/// can take up to a second.
	/// </summary>
	private IEnumerator BlinkHealthBar()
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

	/// <summary>
	/// Random.Range with ints excludes the maximum. The wait is therefore 1, 2 or 3 s, boosted
	/// speed is 10 or 11, and normal speed is 7–11. With speed changes off it rechecks every second
	/// and leaves NEW_SPEED alone.
	/// </summary>
	private IEnumerator UpdateSpeed()
	{
		while (base.gameObject.activeSelf)
		{
			float delay = 1f;
			if (enableSpeedChange)
			{
				delay = UnityEngine.Random.Range(1, 4);
				if (isBoostScheduled)
				{
					NEW_SPEED = UnityEngine.Random.Range(10, 12);
				}
				else
				{
					NEW_SPEED = UnityEngine.Random.Range(7, 12);
				}
			}
			yield return new WaitForSeconds(delay);
		}
	}

	/// <summary>
	/// Removes one twentieth of the starting velocity each frame for 20 frames and then zeroes it.
	/// For example, a z-velocity of 10 drops by 0.5 per frame. The flag keeps runs from
	/// overlapping, and movement itself comes from MovePosition.
	/// </summary>
	private IEnumerator ResetVelocity()
	{
		if (!isVelResetGoingOn)
		{
			isVelResetGoingOn = true;
			float xVel = 0f;
			float yVel = 0f;
			float zVel = 0f;
			float numOframes = 20f;
			xVel = rigidBody.velocity.x / numOframes;
			yVel = rigidBody.velocity.y / numOframes;
			zVel = rigidBody.velocity.z / numOframes;
			for (int i = 0; i < numOframes; i++)
			{
				rigidBody.velocity -= new Vector3(xVel, yVel, zVel);
				yield return null;
			}
			rigidBody.velocity = Vector3.zero;
			isVelResetGoingOn = false;
		}
		yield return null;
	}

	/// <summary>
	/// Holds the brake for delay seconds. brakeReduceFactor keeps its new value after the brake
	/// ends.
	/// </summary>
	private IEnumerator ApplyBrake(float delay, float reduceFactor)
	{
		brakeReduceFactor = reduceFactor;
		isBrakesOn = true;
		yield return new WaitForSeconds(delay);
		isBrakesOn = false;
	}

	/// <summary>
	/// With no arrow held, inputFactor decays toward 0 by slotMovementFactor per call and snaps to
	/// 0 inside ±0.01. It is then scaled by 0.75, pulled a little toward ±1 beyond ±0.3, and
	/// multiplied by 4. For example, 0.5 gives 0.375, then about 0.377 after the pull, and about
	/// 1.51 in the end.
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
		num = inputFactor * 0.75f;
		if (num < -0.3f && num < 0f)
		{
			// Called from FixedUpdate, where Time.deltaTime equals the fixed step, so the pull per
			// step is very small.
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
		if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
		{
			return;
		}
		Transform[] array = wheelObjs;
		foreach (Transform transform in array)
		{
			transform.Rotate(wheelSpeed * Time.deltaTime, 0f, 0f);
		}
		// brakeSpeed multiplies forward movement. Braking lowers it by brakeReduceFactor each step
		// until it is reset to 0. After release it climbs 0.05 per step, so going from 0 back to 1
		// takes 20 steps.
		if (isBrakesOn)
		{
			if (brakeSpeed > 0f)
			{
				brakeSpeed -= brakeReduceFactor;
			}
			else
			{
				brakeSpeed = 0f;
			}
		}
		else if (brakeSpeed < 1f)
		{
			brakeSpeed += 0.05f;
		}
		else
		{
			brakeSpeed = 1f;
		}
		if (isBrakesOn)
		{
			// The nose dips 0.25° per step until the counter reaches -5, and each release runs
			// the same 5 steps back.
			if (!bodyRoatedDownwards)
			{
				carBody.Rotate(new Vector3(1f, 0f, 0f), 0.25f);
				carAccRotationCounter -= 1f;
				if (carAccRotationCounter <= -5f)
				{
					bodyRoatedDownwards = true;
					carAccRotationCounter = -5f;
				}
			}
		}
		else if (bodyRoatedDownwards)
		{
			carBody.Rotate(new Vector3(1f, 0f, 0f), -0.25f);
			carAccRotationCounter += 1f;
			if (carAccRotationCounter >= 0f)
			{
				bodyRoatedDownwards = false;
				carAccRotationCounter = 0f;
			}
		}
		if (GamePlayController.isGameEnded || UIControl.isGamePaused)
		{
			rigidBody.velocity = Vector3.zero;
		}
		else
		{
			float @float = GetMoveHorizontal();
			// Dividing by 10 means a full steer of about 1.5 becomes 0.15 sideways per unit
			// forward.
			@float /= 10f;
			time += Time.fixedDeltaTime;
			currSpeedFactor = Mathf.MoveTowards(currSpeedFactor, NEW_SPEED, Time.deltaTime * 3f);
			// The step is (steer, 0, 1) × speed × brake. For example, speed 10 with no braking and
			// full steer moves 1.5 in x and 10 in z.
			rigidBody.MovePosition(base.transform.position + new Vector3(@float, 0f, 1f) * currSpeedFactor * brakeSpeed);
			// The x value is clamped to limits, and y is pinned to 0 so the car stays on the road
			// plane.
			rigidBody.position = new Vector3(Mathf.Clamp(rigidBody.position.x, limits[0], limits[1]), 0f, rigidBody.position.z - PoliceAsPlayer.thisPosition.z);
			// At ±30 the car is held at the edge and the arrow pushing it outward is released.
			if (rigidBody.position.x <= -30f)
			{
				rigidBody.position = new Vector3(-30f, 0f, rigidBody.position.z);
				isLeftArrowButtonPressed = false;
			}
			else if (rigidBody.position.x >= 30f)
			{
				rigidBody.position = new Vector3(30f, 0f, rigidBody.position.z);
				isRightArrowButtonPressed = false;
			}
			else
			{
				rigidBody.position = new Vector3(rigidBody.position.x, 0f, rigidBody.position.z);
			}
			// Only the sedan model tilts, by up to 6° of yaw and roll. time keeps growing, so
			// after one second the Lerp reaches its target fully. The rigidbody and transform are
			// reset to identity each step.
			float num = Mathf.Clamp(@float, -0.06f, 0.06f) * 100f;
			Quaternion quaternion = Quaternion.Euler(0f, num, num);
			Quaternion quaternion2 = Quaternion.Lerp(rigidBody.rotation, quaternion, time);
			sedan.transform.rotation = quaternion2;
			rigidBody.rotation = Quaternion.identity;
			base.transform.rotation = Quaternion.identity;
			// Any velocity left by collisions is bled off, so the position comes only from
			// MovePosition.
			if (rigidBody.velocity != Vector3.zero && !isVelResetGoingOn)
			{
				StopCoroutine(ResetVelocity());
				StartCoroutine(ResetVelocity());
			}
		}
		thisPosition = base.transform.position;
	}

	/// <summary>
	/// Turns on the effect object found in OnEnable together with the boost audio;
	/// hideNitrousParticle turns both off.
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
	/// Endless-mode elimination: updates the counters and the saved total, sets the player's health
	/// to 20, and moves the taxi to x 0, 2500 units ahead of the player. After one frame health is
	/// restored to 100 with a full bar.
	/// </summary>
	private IEnumerator BlinkOpponentCar()
	{
		isCarBlinking = true;
		rigidBody.velocity = Vector3.zero;
		gamePlayController.numOfSuspectsEliminated++;
		PlayerPrefs.SetInt("TotalSuspectsEliminated", PlayerPrefs.GetInt("TotalSuspectsEliminated", 0) + 1);
		gamePlayController.enemiesEliminatedCount++;
		gamePlayController.UpdateEnemiesEliminatedCount();
		gamePlayController.taxiEliminateBonus.gameObject.SetActive(true);
		policeCarCntrl.SetHealth(20);
		gamePlayController.suspectNeutralizedPanel.SetActive(true);
		rigidBody.detectCollisions = false;
		base.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		rigidBody.detectCollisions = true;
		isCarBlinking = false;
		base.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		Forge3D.F3DFXController.instance.ShowCarExplosionEffect(base.transform.position);
		base.transform.localPosition = new Vector3(0f, base.transform.localPosition.y, PoliceAsPlayer.thisPosition.z + 2500f);
		gamePlayController.helicoptor.GetComponent<Helicoptor>().repositionAgain = true;
		smokeEffect.SetActive(false);
		yield return null;
		health = 100f;
		gamePlayController.taxiHealthBarImage.fillAmount = 1f;
		yield return new WaitForSeconds(2f);
		gamePlayController.suspectNeutralizedPanel.GetComponent<SuspectEliminatedPanel>().RemoveAnim();
		GoogleAnalyticsV4.instance.LogEvent("SuspectEliminated:" + gamePlayController.numOfSuspectsEliminated);
	}

	/// <summary>
	/// Marks the game ended first so Update and FixedUpdate stop moving the car. After 3 s it calls
	/// EndGame on the player's controller.
	/// </summary>
	private IEnumerator EndChallengeMode()
	{
		rigidBody.velocity = Vector3.zero;
		GamePlayController.isGameEnded = true;
		gamePlayController.numOfSuspectsEliminated++;
		PlayerPrefs.SetInt("TotalSuspectsEliminated", PlayerPrefs.GetInt("TotalSuspectsEliminated", 0) + 1);
		gamePlayController.suspectNeutralizedPanel.SetActive(true);
		gamePlayController.challengeModeResult.SetActive(true);
		gamePlayController.isGameWon = true;
		gamePlayController.challengeModeResultText.text = "Challenge Completed";
		GoogleAnalyticsV4.instance.LogEvent("ChallengeModeResult:Challenge Completed");
		gamePlayController.challengeModeResultText.color = Color.green;
		// The bet maps to the reward: 1000 pays 2000, 1500 pays 3000, and 2000 pays 4000.
		if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_1000)
		{
			gamePlayController.challengeModeRewardText.text = "Reward - 2000";
			GeneralManager.instance.SetTotalCoins(GeneralManager.instance.GetTotalCoins() + 2000);
			GoogleAnalyticsV4.instance.LogResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Earn", "BetPoliceAsPlayer_NOVICE", "Coins", 2000f);
		}
		else if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_1500)
		{
			gamePlayController.challengeModeRewardText.text = "Reward - 3000";
			GeneralManager.instance.SetTotalCoins(GeneralManager.instance.GetTotalCoins() + 3000);
			GoogleAnalyticsV4.instance.LogResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Earn", "BetPoliceAsPlayer_SEMIPRO", "Coins", 3000f);
		}
		else if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_2000)
		{
			gamePlayController.challengeModeRewardText.text = "Reward - 4000";
			GeneralManager.instance.SetTotalCoins(GeneralManager.instance.GetTotalCoins() + 4000);
			GoogleAnalyticsV4.instance.LogResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Earn", "BetPoliceAsPlayer_PRO", "Coins", 4000f);
		}
		rigidBody.detectCollisions = false;
		base.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		rigidBody.detectCollisions = true;
		base.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, 0f), 0.6f);
		yield return new WaitForSeconds(3f);
		policeCarCntrl.EndGame();
	}

	/// <summary>
	/// Only contact with "PlayerCar" counts, and each counted hit costs 15 health.
	/// </summary>
	private void OnCollisionEnter(Collision incomingCollision)
	{
		ContactPoint contactPoint = incomingCollision.contacts[0];
		if (incomingCollision.gameObject.name.Equals("PlayerCar"))
		{
			if (isJustCollided)
			{
				return;
			}
			StartCoroutine(EnableJustCollided());
			iTween.ShakePosition(gamePlayController.main3DCamera.gameObject, new Vector3(1f, 1f, 1f), 0.6f);
			health -= 15f;
			gamePlayController.ToggleTaxiHealthReducedTexts(true, "-15");
			ShowRedRedParticles();
			smokeEffect.SetActive(true);
			TaxiPoliceCollisionTextsParent.instance.ShowNextTaxiPoliceCollisionText(contactPoint.point);
			// The bar is updated only while health is still zero or more.
			if (health >= 0f)
			{
				gamePlayController.taxiHealthBarImage.fillAmount = health / originalHealth;
			}
			SoundController.Static.PlayCarCrashSound();
			Vector3 vector = thisPosition - PoliceAsPlayer.thisPosition;
			// Raises the target speed to 12 after a hit until UpdateSpeed rolls again.
			NEW_SPEED = 12f;
			if (!isVelResetGoingOn)
			{
				StopCoroutine(ResetVelocity());
				StartCoroutine(ResetVelocity());
			}
			// At zero or below, endless modes respawn the taxi and challenge modes end the game.
			// Other modes do nothing here.
			if (health <= 0f)
			{
				if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE)
				{
					StartCoroutine(BlinkOpponentCar());
				}
				else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE)
				{
					StartCoroutine(EndChallengeMode());
				}
			}
			else
			{
				Vibration.Vibrate(50L);
			}
		}
	}

	/// <summary>
	/// Every contact that ends makes the taxi steer away: if the other object's local x is greater,
	/// it goes left, otherwise right.
	/// </summary>
	private void OnCollisionExit(Collision incomingCollision)
	{
		string tag = incomingCollision.collider.tag;
		slotMovementFactor = 0.025f;
		if (incomingCollision.gameObject.transform.localPosition.x > thisPosition.x)
		{
			InitiateTrackChange("LEFT");
		}
		else
		{
			InitiateTrackChange("RIGHT");
		}
	}
}
