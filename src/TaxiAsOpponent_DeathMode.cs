/*
 * Drives a computer-controlled opponent car that runs ahead of the player's car, drifts between
 * lanes on its own, varies its speed by how far ahead it is, and takes damage from the player.
 * OnEnable sets health from the game mode and bet, places the floating health bar, and starts the
 * lane-change and speed coroutines. Update turns the simulated left and right presses into
 * inputFactor and picks the target speed NEW_SPEED. FixedUpdate moves the rigidbody toward that
 * speed. HandleCollisionWithPlayer lowers the static health, and at zero in the endless modes
 * BlinkOpponentCar counts the kill and moves the car 3500 units ahead of the player.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TaxiAsOpponent_DeathMode : MonoBehaviour
{
	/// <summary>
	/// Static, so one value is shared by every instance and can be read or written from other
	/// classes without a reference. OnEnable resets it for each mode and HandleCollisionWithPlayer
	/// lowers it.
	/// </summary>
	public static float health = 100f;
	public GameObject colliders;
	/// <summary>
	/// Lower and upper x bounds. FixedUpdate clamps the car between limits[0] and limits[1] on
	/// every physics step, so both entries must exist.
	/// </summary>
	public float[] limits;
	public Transform carBodyWithoutTyres;
	/// <summary>
	/// Each of these is spun about its local x axis by wheelSpeed degrees per second in
	/// FixedUpdate.
	/// </summary>
	public Transform[] wheelObjs;
	Transform thisTrans;
	/// <summary>
	/// OnEnable reassigns this to the last child whose name contains Effect, and
	/// showNitrousParticle shows it.
	/// </summary>
	public GameObject particleParent;
	[HideInInspector]
	public Vector3 thisPosition;
	#region ENUM declarations
	public enum ROLE_TYPE
	{
		PLAYER = 0,
		OPPONENT = 1,
		NONE = 2
	}

	public enum TrackChageDir
	{
		GOING_LEFT = 0,
		GOING_RIGHT = 1,
		NONE = 2
	}
	#endregion
	#region Private Member Variables
	[HideInInspector]
	private int cnt = 0;
	[HideInInspector]
	private int nextSlot = 0;
	private float nextXPos = 0f;

	private TrackChageDir changeDir = TrackChageDir.NONE;

	[HideInInspector]
	private bool isChangingTrack = false;

	[HideInInspector]
	public Vector3 thisRotation = new Vector3 ();
	[HideInInspector]
	public float CAR_SPEED = 0;
	[HideInInspector]
	private float PREV_CAR_SPEED = 0;
	/// <summary>
	/// Multiplier on movement, kept between 0 and 1 by FixedUpdate. It starts at 0, so after
	/// enabling the car ramps up over 20 physics steps.
	/// </summary>
	private float brakeSpeed;
	private float currCarSpeed = 0;
	private float originalHealth;
	/// <summary>
	/// Counts body pitch steps while braking, from 0 down to -5 and back.
	/// </summary>
	private float carAccRotationCounter = 0f;
	[HideInInspector]
	public float tilt = 0.09f;
	[HideInInspector]
	public float wheelSpeed = 800f;
	[HideInInspector]
	public float slotMovementFactor = 0.025f;
	[HideInInspector]
	private bool isBrakesOn = false;
	private bool bodyRoatedUpwards = false;
	private bool bodyRoatedDownwards = false;
	private GamePlayController gamePlayController;
	private PoliceAsPlayer_DeathMode policeCarCntrl;
	public Rigidbody rigidBody;
	private float ACCELERATED_SPEED;
	/// <summary>
	/// Lateral input from -0.5 (left) to 0.5 (right). It is built up in Update and decayed in
	/// GetMoveHorizontal.
	/// </summary>
	private float inputFactor;
	private bool isLeftArrowButtonPressed;
	private bool isRightArrowButtonPressed;
	#endregion

	void Awake ()
	{
	}

	/// <summary>
	/// Shows the red hit particles for two seconds. A second hit inside that window starts another
	/// coroutine, and whichever finishes first hides them.
	/// </summary>
	private System.Collections.IEnumerator EnableRedParticles()
	{
		selectionParticlesRed.SetActive (true);
		yield return new WaitForSeconds (2f);
		selectionParticlesRed.SetActive (false);
	}

	void ShowRedRedParticles()
	{
		StartCoroutine (EnableRedParticles ());
	}

	public void ShowGreenParticles()
	{
		StartCoroutine (EnableGreenParticles ());
	}

	private System.Collections.IEnumerator EnableGreenParticles()
	{
		selectionParticlesGreen.SetActive (true);
		yield return new WaitForSeconds (2f);
		selectionParticlesGreen.SetActive (false);
	}

	void OnEnable ()
	{
		selectionParticlesGreen.SetActive (false);
		selectionParticlesRed.SetActive (false);
		smokeEffect.SetActive (false);

		// PlayerCar and GameController are looked up by name, so both objects must exist in the
		// scene when this object enables.
		policeCarCntrl = GameObject.Find ("PlayerCar").GetComponent<PoliceAsPlayer_DeathMode> ();
		// Each enable multiplies tilt by 2.5. The first time, 0.09 becomes 0.225; the field is not
		// reset, so a second enable gives 0.5625.
		tilt = tilt*2*1.25f;
		transform.localPosition = new Vector3 (10f, transform.localPosition.y, transform.localPosition.z);

		thisTrans = transform;


		// GetComponentsInChildren includes this object itself. If several names contain Effect,
		// the last one found wins.
		foreach (Transform trans in gameObject.GetComponentsInChildren<Transform>()) {
			
			if (trans.name.Contains ("Effect")) {
				particleParent = trans.gameObject;
			}
		}
		StartCoroutine (StartTrackChange ());

		gamePlayController = GameObject.Find ("GameController").GetComponent<GamePlayController> ();


		// Y position and all rotation are frozen so hits cannot lift or spin the root. The visual
		// tilt goes on the sedan child instead.
		rigidBody.constraints  = (RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation);
		colliders.SetActive (true);
		rigidBody.freezeRotation = true;

		// Endless modes start at 100, and challenge modes scale health with the bet to 200, 350 or
		// 500. originalHealth keeps the starting value, and the bar fill is health divided by it,
		// so 175 of 350 gives 0.5. Any other mode or bet leaves both fields as they were.
		if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE ||
		    MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE) {
			health = 100f;
			originalHealth = health;
		} else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE
		           || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE) {


			if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_1000) {
				health = 200f;
				originalHealth = health;
			} else if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_1500) {
				health = 350f;
				originalHealth = health;
			} else if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_2000) {
				health = 500f;
				originalHealth = health;
			}
	
		}

		gamePlayController.taxiHealthBarImage.fillAmount = (health / originalHealth);

		StartCoroutine (UpdateSpeed ());
		gamePlayController.healthBarTaxiPanel.SetActive (true);

		// The bar anchor goes from world to viewport with the 3D camera, then to screen pixels
		// with the UI camera, then to canvas units by the canvas-to-screen size ratio. With a
		// 1920-wide canvas on a 960-pixel screen, x doubles.
		Vector3 healthScreenPoint = gamePlayController.main3DCamera.WorldToViewportPoint (posOfHealthBar.position);
		Vector3 healthBarScreenPos = gamePlayController.mainUICamera.ViewportToScreenPoint (healthScreenPoint);
		Vector2 healthBarWorldPoint = new Vector2 (healthBarScreenPos.x * (gamePlayController.canvasUIRectTransform.rect.width / Screen.width), (gamePlayController.canvasUIRectTransform.rect.height / Screen.height) * healthBarScreenPos.y);
		gamePlayController.healthBGTaxi.rectTransform.anchoredPosition = (healthBarWorldPoint);

		// Scales the bar from 1 at z 0 down to 0.5 at z 1318 and beyond, because Mathf.Lerp clamps
		// t; z 659 gives 0.75.
		float m = Mathf.Lerp (1f, 0.5f, transform.position.z / 1318f);
		gamePlayController.healthBGTaxi.rectTransform.localScale = new Vector3 (m, m, m);
	}
	/// <summary>
	/// True for 0.8 seconds after a car collision. Further car collisions inside that window deal
	/// no damage.
	/// </summary>
	private bool isJustCollided = false;
	private System.Collections.IEnumerator EnableJustCollided()
	{
		// Waits one frame before raising the flag, so the window begins on the frame after the
		// collision.
		yield return null;
		isJustCollided = true;
		yield return new WaitForSeconds (0.8f);
		isJustCollided = false;
		yield return null;
	}

	public GameObject sedan;
	public Transform carBody;
	float curVelocity = 0;


	public GameObject selectionParticlesGreen;
	public GameObject selectionParticlesRed;
	public GameObject smokeEffect;
	public Transform posOfHealthBar;

	/// <summary>
	/// Public entry for a forced lane change. StartCoroutine cannot run on an inactive object,
	/// hence the activeSelf check.
	/// </summary>
	public void InitiateTrackChange(string side)
	{
		if (gameObject.activeSelf) {
			StartCoroutine (ChangeTrack (side));
		}
	}
	/// <summary>
	/// lockGeneralTrackChange pauses the random lane changer. isForcedTrackChangeGoingOn turns away
	/// overlapping forced changes and brakes.
	/// </summary>
	bool lockGeneralTrackChange = false;
	bool isForcedTrackChangeGoingOn = false;
	/// <summary>
	/// Holds the chosen side for 0.7 to 0.9 seconds and locks out random changes meanwhile; a call
	/// while one is running does nothing. inputFactor is zeroed first so the move starts from
	/// centre. Only the exact strings LEFT and RIGHT choose a side.
	/// </summary>
	System.Collections.IEnumerator ChangeTrack(string side)
	{
		if (!isForcedTrackChangeGoingOn) {
			inputFactor = 0;
			isForcedTrackChangeGoingOn = true;
			lockGeneralTrackChange = true;
			if (side.Equals ("LEFT")) {
				isLeftArrowButtonPressed = true;
				isRightArrowButtonPressed = false;
			} else if (side.Equals ("RIGHT")) {
				isLeftArrowButtonPressed = false;
				isRightArrowButtonPressed = true;
			}

			float activeTime;
			activeTime = UnityEngine.Random.Range (0.7f, 0.9f);
		
			yield return new WaitForSeconds (activeTime);
			isLeftArrowButtonPressed = false;
			isRightArrowButtonPressed = false;

			lockGeneralTrackChange = false;
			isForcedTrackChangeGoingOn = false;
		}

		yield return null;
	}

	/// <summary>
	/// Makes random lane changes while no forced change holds the lock. The wait is delay/200
	/// seconds, from 0.005 to 1. The same delay picks the side: left below 100, right otherwise, so
	/// each is about equally likely.
	/// </summary>
	IEnumerator StartTrackChange ()
	{
		while (gameObject.activeSelf) {
			if (!lockGeneralTrackChange) {
				float delay = UnityEngine.Random.Range (1f, 200f);
				yield return new WaitForSeconds (delay / 200f);

				if (!isLeftArrowButtonPressed && !isRightArrowButtonPressed) {
					
					isRightArrowButtonPressed = false;
					isLeftArrowButtonPressed = false;

					if (delay < 100f) {
						isLeftArrowButtonPressed = true;
					
					} else {
						isRightArrowButtonPressed = true;
					}
					// Near the edges the side is overridden to steer back toward the middle: x of
					// -20 or less goes right, 20 or more goes left.
					if (rigidBody.position.x <= -20f) {
						isLeftArrowButtonPressed = false;
						isRightArrowButtonPressed = true;
					} else if (rigidBody.position.x >= 20f) {
						isLeftArrowButtonPressed = true;
						isRightArrowButtonPressed = false;
					}

					float activeTime = 0f;
					// Restores the lateral step to 0.025 per frame, at which inputFactor reaches
					// its ±0.5 cap in 20 frames.
					slotMovementFactor = 0.025f;
					activeTime = UnityEngine.Random.Range (0.2f, 0.8f);

					yield return new WaitForSeconds (activeTime);
					// If a forced change took the lock during the hold, its flags are left for
					// ChangeTrack to clear.
					if (!lockGeneralTrackChange) {
						
						isLeftArrowButtonPressed = false;
						isRightArrowButtonPressed = false;
					}
				}
			}
			// Yields one frame per pass, so the loop does not spin while locked.
			yield return null;
		}
		yield return null;
	}

	float brakeReduceFactor = 0.3f;

	/// <summary>
	/// Ignored during a forced lane change. Otherwise a brake starts when none is on, or when its
	/// reduceFactor is larger than the one in use, so a stronger brake can replace a weaker one but
	/// not the reverse.
	/// </summary>
	public void ApplyBrakes(float delay, float reduceFactor)
	{
		if (isForcedTrackChangeGoingOn) {
			return;
		}

		if (!isBrakesOn || reduceFactor > brakeReduceFactor) {
			if (gameObject.activeSelf) {
				StartCoroutine (ApplyBrake (delay, reduceFactor));
			}
		}
	}

	/// <summary>
	/// Maps value linearly from [from1, to1] onto [from2, to2] without clamping. Remap(5, 0, 10,
	/// 100, 200) gives 150, and 15 gives 250. Equal from1 and to1 divide by zero.
	/// </summary>
	public float Remap (float value, float from1, float to1, float from2, float to2)
	{
		return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
	}

	/// <summary>
	/// Target speed. currSpeedFactor eases toward it in FixedUpdate.
	/// </summary>
	private float NEW_SPEED = 0f;
	private bool isVelResetGoingOn = false;
	#region UnityFunctions
	float currSpeedFactor = 0f;

	public static event System.EventHandler gameEnded;
	public static event System.EventHandler switchOnMagnetPower;
	public static event System.EventHandler switchOFFMagnetPower;
	private void Update ()
	{
		// Skipped during countdown, pause and after the game ends, so inputs and speed targets
		// freeze then.
		if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
			return;
		
		// While a side is held, inputFactor moves by slotMovementFactor each frame toward its ±0.5
		// cap. Right is tested first if both flags are set.
		if (!isLeftArrowButtonPressed && !isRightArrowButtonPressed) {
		} else if (isRightArrowButtonPressed) {
			inputFactor += slotMovementFactor;
			if (inputFactor > 0.5f) {
				inputFactor = 0.5f;
			}
		
		} else if (isLeftArrowButtonPressed) {
			inputFactor -= slotMovementFactor;
			if (inputFactor < -0.5f) {
				inputFactor = -0.5f;
			}
		}

		// The gap is taxi z minus player z. Within 200 units, or anywhere behind the player, a
		// boost picks a whole-number target from 15 to 19 once when it switches on; integer
		// Random.Range excludes the upper bound.
		if ((thisTrans.position.z - PoliceAsPlayer_DeathMode.thisPosition.z) > 200f) {
			isBoostActive = false;
		} else {
			Debug.LogError ("isBoostActive = true");
			if (!isBoostActive) {
				isBoostActive = true;
				NEW_SPEED = UnityEngine.Random.Range (15, 20);
			}
		}
		

		// Runs after the boost check and can override it. Beyond 800 ahead the target drops to 0
		// until the player closes in. Back within 800 and still ahead, the target is set to 12
		// once. A gap of exactly 800 changes nothing; for example, 900 gives 0 and then 500 gives
		// 12.
		if ((thisTrans.position.z - PoliceAsPlayer_DeathMode.thisPosition.z) > 800f) {
			NEW_SPEED = 0f;
			enableSpeedChange = false;
		} else {
			if ((thisTrans.position.z - PoliceAsPlayer_DeathMode.thisPosition.z) < 800f) {
				if (thisTrans.position.z > PoliceAsPlayer_DeathMode.thisPosition.z) {
					if (!enableSpeedChange) {
						enableSpeedChange = true;
						NEW_SPEED = 12;
					}
				}
			}
		}

		// At 20 health or less the taxi bar blinks. Above that the blink loop is stopped and the
		// panel shown.
		if (health <= 20f) {
			if (!isHealthBarBlinking) {
				isHealthBarBlinking = true;
				// Started by name because StopCoroutine with a string only stops coroutines that
				// were started the same way.
				StartCoroutine ("BlinkHealthBar");
			}
		} else {
			if (isHealthBarBlinking) {
				// The panel may have been hidden mid-blink, so it is shown again after the blink
				// stops.
				StopCoroutine ("BlinkHealthBar");
				gamePlayController.healthBarTaxiPanel.SetActive (true);
				isHealthBarBlinking = false;
			}
		}


		// While opponentBackArrow is active, the bar is parked out of view at -1000, -1000.
		// Otherwise it eases toward the car's screen point; Time.deltaTime * 20 is about 0.33 at
		// 60 frames per second.
		if (!gamePlayController.opponentBackArrow.gameObject.activeSelf) {
			Vector3 healthScreenPoint = gamePlayController.main3DCamera.WorldToViewportPoint (posOfHealthBar.position);
			Vector3 healthBarScreenPos = gamePlayController.mainUICamera.ViewportToScreenPoint (healthScreenPoint);
			Vector2 healthBarWorldPoint = new Vector2 (healthBarScreenPos.x * (gamePlayController.canvasUIRectTransform.rect.width / Screen.width), (gamePlayController.canvasUIRectTransform.rect.height / Screen.height) * healthBarScreenPos.y);
			gamePlayController.healthBGTaxi.rectTransform.anchoredPosition = Vector2.Lerp (gamePlayController.healthBGTaxi.rectTransform.anchoredPosition, healthBarWorldPoint, Time.deltaTime * 20f);

			float m = Mathf.Lerp (1f, 0.5f, transform.position.z / 1318f);
			gamePlayController.healthBGTaxi.rectTransform.localScale = new Vector3 (m, m, m);
		} else {
			gamePlayController.healthBGTaxi.rectTransform.anchoredPosition = new Vector2 (-1000f, -1000f);
		}
	}

	/// <summary>
	/// Clearing the flag lets Update start the blink again on the next low-health frame.
	/// </summary>
	void OnDisable ()
	{
		StopCoroutine ("BlinkHealthBar");
		isHealthBarBlinking = false;
	}

	private bool isHealthBarBlinking = false;

	/// <summary>
	/// One-second cycle, hidden for half and shown for half. It exits once the flag is cleared,
	/// after its current wait.
	/// </summary>
	IEnumerator BlinkHealthBar ()
	{
		while (isHealthBarBlinking) {
			yield return new WaitForSeconds (0.5f);
			gamePlayController.healthBarTaxiPanel.SetActive (false);
			yield return new WaitForSeconds (0.5f);
			gamePlayController.healthBarTaxiPanel.SetActive (true);
		}
		yield return null;
	}

	private bool enableSpeedChange = false;
	bool flag = false;
	private float speedFactor = 0;

	/// <summary>
	/// While enableSpeedChange is set and no boost is active, this retargets every 1 to 3 whole
	/// seconds: 15 to 19 when isBoostScheduled is set, else 9 to 12. In any other state it checks
	/// again after one second.
	/// </summary>
	IEnumerator UpdateSpeed ()
	{
		while (gameObject.activeSelf) {
			
			float delay = 1f;

			if (enableSpeedChange) {
				if (!isBoostActive) {
					delay = UnityEngine.Random.Range (1, 4);
					if (isBoostScheduled) {
						NEW_SPEED = UnityEngine.Random.Range (15, 20);
						Debug.LogError ("boosting:" + NEW_SPEED);
					} else {
						NEW_SPEED = UnityEngine.Random.Range (9, 13);
						Debug.LogError ("normal speed change:" + NEW_SPEED);
					}
				}
			}
			yield return new WaitForSeconds (delay);

		}
	}

	/// <summary>
	/// Bleeds off rigidbody velocity over 20 frames: (0, 0, 10) loses 0.5 per frame, then is set
	/// exactly to zero. isVelResetGoingOn keeps a second run from overlapping.
	/// </summary>
	IEnumerator ResetVelocity ()
	{
		if (!isVelResetGoingOn) {
			isVelResetGoingOn = true;
			float xVel = 0f;
			float yVel = 0f;
			float zVel = 0f;
			float numOframes = 20f;

			xVel = (rigidBody.velocity.x / numOframes);
			yVel = (rigidBody.velocity.y / numOframes);
			zVel = (rigidBody.velocity.z / numOframes);

			for (int i = 0; i < numOframes; i++) {
				rigidBody.velocity -= new Vector3 (xVel, yVel, zVel);
				yield return null;
			}
			rigidBody.velocity = Vector3.zero;
			isVelResetGoingOn = false;
		}

		yield return null;
	}

	[HideInInspector]
	public bool isBoostScheduled = false;
	/// <summary>
	/// True while the taxi is no more than 200 ahead of the player, or behind; it stops UpdateSpeed
	/// from retargeting.
	/// </summary>
	private bool isBoostActive = false;

	/// <summary>
	/// Stores the amount FixedUpdate subtracts from brakeSpeed on each step, and keeps the brakes
	/// on for delay seconds.
	/// </summary>
	IEnumerator ApplyBrake (float delay, float reduceFactor)
	{
		brakeReduceFactor = reduceFactor;
		isBrakesOn = true;
		yield return new WaitForSeconds (delay);
		isBrakesOn = false;

	}


	#endregion



	#region PrivateFunctions
	/// <summary>
	/// Returns the sideways step before FixedUpdate divides it by 10. With no press held,
	/// inputFactor eases back to 0 by slotMovementFactor per call, snapping to 0 inside ±0.01.
	/// </summary>
	private float GetMoveHorizontal ()
	{
		
		float temp = 0f;
		float inp = 0f;

		if (isLeftArrowButtonPressed || isRightArrowButtonPressed) {
		

		} else {
		
			if (inputFactor != 0f) {
				
				if ((inputFactor < 0.01f) && (inputFactor > -0.01f)) {
					inputFactor = 0f;
				} else if (inputFactor < 0) {
					
					inputFactor += slotMovementFactor;

					if (inputFactor >= 0f) {
						inputFactor = 0f;
					}
				} else if (inputFactor > 0) {
					inputFactor -= slotMovementFactor;

					if (inputFactor <= 0f) {
						inputFactor = 0f;
					}
				}
			}
		
		}

		// The value is scaled by 0.75, pulled slightly toward ±1 beyond ±0.3, then multiplied by
		// 4. For example, inputFactor 0.5 gives 0.375; a 0.02 step moves it 1/300 of the way to 1,
		// about 0.377, so the result is about 1.51.
		inp = inputFactor * 0.75f;
		if (inp < -0.3f && inp < 0) {
			inp = Mathf.Lerp (inp, -1f, Time.deltaTime / 6f);
		} else if (inp > 0.3f) {
			inp = Mathf.Lerp (inp, 1f, Time.deltaTime / 6f);
		}
		temp = inp * 4f;
				
		return temp;
	}

	private bool isCarBlinking = false;
	private bool isHitByBazooka;
	private bool isHitByMachineGun;
	void FixedUpdate ()
	{
		if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
			return;

		// At a 0.02 physics step, 800 degrees per second turns each wheel 16 degrees per step.
		foreach (Transform t in wheelObjs) {
			t.Rotate (wheelSpeed * Time.deltaTime, 0f, 0f);
		}



		// While braking, brakeSpeed drops by brakeReduceFactor each step; at 0.3 it goes 1, 0.7,
		// 0.4, 0.1, then 0. When released it climbs 0.05 per step back to 1.
		if (isBrakesOn) {
			if (brakeSpeed > 0f) {
				brakeSpeed -= brakeReduceFactor;
			} else {
				brakeSpeed = 0f;
			}
		} else {
			if (brakeSpeed < 1f) {
				brakeSpeed += 0.05f;
			} else {
				brakeSpeed = 1f;
			}
		}

		// Pitches the body 0.25 degrees per step for five steps, 1.25 degrees in all, and returns
		// it the same way when the brakes release.
		if (isBrakesOn) {
			if (!bodyRoatedDownwards) {
				carBody.Rotate (new Vector3 (1f, 0f, 0f), 0.25f);

				carAccRotationCounter--;
				if (carAccRotationCounter <= -5f) {
					bodyRoatedDownwards = true;
					carAccRotationCounter = -5f;
				}
			}
		} else {
			if (bodyRoatedDownwards) {
				carBody.Rotate (new Vector3 (1f, 0f, 0f), -0.25f);
				carAccRotationCounter++;
				if (carAccRotationCounter >= 0f) {
					bodyRoatedDownwards = false;
					carAccRotationCounter = 0f;
				}
			}
		}

		if (GamePlayController.isGameEnded || UIControl.isGamePaused) {
			rigidBody.velocity = Vector3.zero;
			return;
		}
		// GetMoveHorizontal gives about ±1.5 at most, so this becomes about ±0.15.
		float moveHorizontal = GetMoveHorizontal ();
		moveHorizontal = moveHorizontal / 10f;
		float moveForward = 1f;
		time += Time.fixedDeltaTime;

		// Speed eases toward NEW_SPEED by 6 per second, or 0.12 per 0.02 step, so going from 0 to
		// 12 takes two seconds. The step is (moveHorizontal, 0, 1) times speed times brakeSpeed:
		// 12 units forward per step at full speed with no brake.
		currSpeedFactor = UnityEngine.Mathf.MoveTowards (currSpeedFactor, NEW_SPEED, Time.deltaTime * 6f);
		rigidBody.MovePosition (transform.position + new Vector3 (moveHorizontal, 0f, moveForward) * currSpeedFactor * brakeSpeed);
		// Clamps x to the inspector limits, forces y to 0, and rewrites z relative to the player's
		// stored z.
		rigidBody.position = new Vector3 (Mathf.Clamp (rigidBody.position.x, limits [0], limits [1]), 0f, rigidBody.position.z - PoliceAsPlayer_DeathMode.thisPosition.z);


		// Hard bounds at ±30 on top of the limits. Reaching one releases the press toward that
		// side, ending the lane change there.
		if (rigidBody.position.x <= -30f) {
			rigidBody.position = (new Vector3 (-30f, 0f, rigidBody.position.z));
			isLeftArrowButtonPressed = false;
		} else if (rigidBody.position.x >= 30f) {
			rigidBody.position = (new Vector3 (30f, 0f, rigidBody.position.z));
			isRightArrowButtonPressed = false;
		} else {
			rigidBody.position = (new Vector3 (rigidBody.position.x, 0f, rigidBody.position.z));
		}

		// Up to ±6 degrees of yaw and roll on the sedan child only, while the root is held at
		// identity. Because time only grows and Quaternion.Lerp clamps t, after one second of play
		// the full tilt applies each step.
		float side = UnityEngine.Mathf.Clamp (moveHorizontal, -0.06f, 0.06f) * 100;
		Quaternion from = Quaternion.Euler (0f, side, side);
		Quaternion to = Quaternion.identity;
		Quaternion result = Quaternion.Lerp (rigidBody.rotation, from, time);


		sedan.transform.rotation = result;
		rigidBody.rotation = to;
		transform.rotation = to;

		if (rigidBody.velocity != Vector3.zero) {
			if (!isVelResetGoingOn) {
				StopCoroutine (ResetVelocity ());
				StartCoroutine (ResetVelocity ());
			}
		}

		// Stored after movement each step, so other classes can read this car's position.
		thisPosition = transform.position;

	}

	/// <summary>
	/// Accumulated physics time, used as the tilt Lerp weight.
	/// </summary>
	float time = 0f;
	private void showNitrousParticle ()
	{
		if (particleParent != null) {
			particleParent.SetActive (true);
		}
		SoundController.Static.boostAudioControl.enabled = true;
	}

	/// <summary>
	/// Kill sequence run from HandleCollisionWithPlayer. It updates the round and lifetime kill
	/// counts and sets the player's health to 80 with green particles. It then moves the taxi 3500
	/// units ahead of the player at x 0 and flags the helicopter to reposition. After a frame and
	/// two seconds, it removes the panel animation and logs analytics.
	/// </summary>
	private System.Collections.IEnumerator BlinkOpponentCar ()
	{
		isCarBlinking = true;

		rigidBody.velocity = Vector3.zero;


		gamePlayController.numOfSuspectsEliminated++;

		// Lifetime total kept in PlayerPrefs; TrackFirst10Deaths reads it afterwards.
		PlayerPrefs.SetInt ("TotalSuspectsEliminated", PlayerPrefs.GetInt ("TotalSuspectsEliminated", 0) + 1);
		gamePlayController.enemiesEliminatedCount++;
		gamePlayController.UpdateEnemiesEliminatedCount ();

		gamePlayController.taxiEliminateBonus.gameObject.SetActive (true);
		policeCarCntrl.SetHealth (80);
		policeCarCntrl.ShowGreenParticles ();

		gamePlayController.suspectNeutralizedPanel.SetActive (true);

		float delay = 0.25f;
		rigidBody.detectCollisions = false;
		transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
		rigidBody.detectCollisions = true;
		isCarBlinking = false;
		transform.localRotation = Quaternion.Euler (0f, 0f, 0f);

		transform.localPosition = new Vector3 (0f, transform.localPosition.y, PoliceAsPlayer_DeathMode.thisPosition.z + 3500f);
		gamePlayController.helicoptor.GetComponent<Helicoptor>().repositionAgain=true;
		smokeEffect.SetActive (false);

		// Applied in the frame of the move, so a hit landing before the next frame does not count
		// the kill again. This only runs in the endless modes, where 100 is also the starting
		// health, so a full bar matches.
		health = 100f;
		gamePlayController.taxiHealthBarImage.fillAmount = 1f;

		yield return null;
		yield return new WaitForSeconds (2f);
		gamePlayController.suspectNeutralizedPanel.GetComponent<SuspectEliminatedPanel> ().RemoveAnim ();


		TrackFirst10Deaths ();
	}

	/// <summary>
	/// Only in death mode, this logs one event for each lifetime kill total from 1 to 10, tagged
	/// with the game number (the stored counter plus one). Totals above 10 log nothing. The total
	/// is saved before this runs, so the first kill reads 1.
	/// </summary>
	void TrackFirst10Deaths ()
	{
		if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE) {
			int gameCounter = PlayerPrefs.GetInt ("GameCounter_DeathMode", 0);

			int enemiesKilled = PlayerPrefs.GetInt ("TotalSuspectsEliminated", 0);
			if (enemiesKilled <= 10) {
				if (enemiesKilled == 1) {
					GoogleAnalyticsV4.instance.LogEvent ("DeathModeFirstKill_1:" + (gameCounter + 1));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("DeathModeKill_1st");
				} else if (enemiesKilled == 2) {
					GoogleAnalyticsV4.instance.LogEvent ("DeathModeFirstKill_2:" + (gameCounter + 1));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("DeathModeKill_2nd");
				} else if (enemiesKilled == 3) {
					GoogleAnalyticsV4.instance.LogEvent ("DeathModeFirstKill_3:" + (gameCounter + 1));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("DeathModeKill_3rd");
				} else if (enemiesKilled == 4) {
					GoogleAnalyticsV4.instance.LogEvent ("DeathModeFirstKill_4:" + (gameCounter + 1));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("DeathModeKill_4th");
				} else if (enemiesKilled == 5) {
					GoogleAnalyticsV4.instance.LogEvent ("DeathModeFirstKill_5:" + (gameCounter + 1));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("DeathModeKill_5th");
				} else if (enemiesKilled == 6) {
					GoogleAnalyticsV4.instance.LogEvent ("DeathModeFirstKill_6:" + (gameCounter + 1));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("DeathModeKill_6th");
				} else if (enemiesKilled == 7) {
					GoogleAnalyticsV4.instance.LogEvent ("DeathModeFirstKill_7:" + (gameCounter + 1));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("DeathModeKill_7th");
				} else if (enemiesKilled == 8) {
					GoogleAnalyticsV4.instance.LogEvent ("DeathModeFirstKill_8:" + (gameCounter + 1));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("DeathModeKill_8th");
				} else if (enemiesKilled == 9) {
					GoogleAnalyticsV4.instance.LogEvent ("DeathModeFirstKill_9:" + (gameCounter + 1));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("DeathModeKill_9th");
				} else if (enemiesKilled == 10) {
					GoogleAnalyticsV4.instance.LogEvent ("DeathModeFirstKill_10:" + (gameCounter + 1));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("DeathModeKill_10th");
				}
			}
		}

	}

	/// <summary>
	/// Waits one frame and ends with no other effect.
	/// </summary>
	IEnumerator EndChallengeMode ()
	{
		yield return null;
	}
	#endregion
	/// <summary>
	/// Applies one hit; po is the world point where the explosion effect appears. A negative
	/// healthReduction, the default, takes the weapon's damage from WeaponManager, while 0 or more
	/// is used as given.
	/// </summary>
	public void HandleCollisionWithPlayer (Vector3 po, bool isCollisionWithCar, WeaponManager.WEAPON_TYPE weaponType, float healthReduction = -1f)
	{
		// The camera shakes on every car collision, even one the 0.8-second window below then
		// ignores. Weapon hits are never debounced.
		if (isCollisionWithCar) {
			iTween.ShakePosition (gamePlayController.main3DCamera.gameObject, new Vector3 (1f, 1f, 1f), 0.6f);
		}




		if (isCollisionWithCar) {
			if (isJustCollided) {
				return;
			}
			StartCoroutine (EnableJustCollided ());
		}

		if (healthReduction < 0) {
			healthReduction = WeaponManager.instance.GetDamageAmount (weaponType);
		}
		health -= healthReduction;
		gamePlayController.ToggleTaxiHealthReducedTexts (true, "-" + healthReduction.ToString ());
		smokeEffect.SetActive (true);

		ShowRedRedParticles ();

		// The fill updates only while health is not negative, so the bar keeps its last value
		// instead of going below empty.
		if (health >= 0) {
			gamePlayController.taxiHealthBarImage.fillAmount = (health / originalHealth);
		}

		if (isCollisionWithCar) {
			SoundController.Static.PlayCarCrashSound ();
			Vibration.Vibrate (50L);
		}

		// Every hit sets the target speed to 15 and bleeds off velocity.
		NEW_SPEED = 15;
		Debug.LogError ("NEW_SPEED = 15");
		if (!isVelResetGoingOn) {
			StopCoroutine (ResetVelocity ());
			StartCoroutine (ResetVelocity ());
		}

		// In endless modes this logs the killing weapon, and some weapons also shake the camera
		// and show an explosion at po before the kill sequence runs. The bazooka test stands apart
		// from the chain after it; the values differ, so at most one branch matches. Challenge
		// modes do nothing here at zero health.
		if (health <= 0) {
			if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE ||
			    MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE) {
				
				if (weaponType == WeaponManager.WEAPON_TYPE.BAZOOKA) {
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:Bazooka");
					iTween.ShakePosition (GameObject.Find ("GameController").GetComponent<GamePlayController> ().main3DCamera.gameObject, new Vector3 (1f, 1f, 1f), 0.6f);
					Forge3D.F3DFXController.instance.ShowCarExplosionEffect (po);
				}
	
				if(weaponType == WeaponManager.WEAPON_TYPE.MACHINE_GUN){
					iTween.ShakePosition (GameObject.Find ("GameController").GetComponent<GamePlayController> ().main3DCamera.gameObject, new Vector3 (1f, 1f, 1f), 0.6f);
					Forge3D.F3DFXController.instance.ShowCarExplosionEffect (po);
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:MachineGun");
				}

				else if(weaponType == WeaponManager.WEAPON_TYPE.SOLO_GUN){
					iTween.ShakePosition (GameObject.Find ("GameController").GetComponent<GamePlayController> ().main3DCamera.gameObject, new Vector3 (1f, 1f, 1f), 0.6f);
					Forge3D.F3DFXController.instance.ShowCarExplosionEffect (po);
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:SoloGun");
				}

				else if(weaponType == WeaponManager.WEAPON_TYPE.PLASMA_MINIGUN){
					iTween.ShakePosition (GameObject.Find ("GameController").GetComponent<GamePlayController> ().main3DCamera.gameObject, new Vector3 (1f, 1f, 1f), 0.6f);
					Forge3D.F3DFXController.instance.ShowCarExplosionEffect (po);
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:PlasmaMiniGun");
				}

				else if(weaponType == WeaponManager.WEAPON_TYPE.PLASMA_GUN){
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:PlasmaGun");
					iTween.ShakePosition (GameObject.Find ("GameController").GetComponent<GamePlayController> ().main3DCamera.gameObject, new Vector3 (1f, 1f, 1f), 0.6f);
					Forge3D.F3DFXController.instance.ShowCarExplosionEffect (po);
				}

				else if (weaponType == WeaponManager.WEAPON_TYPE.LASER_GUN) {
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:LaserImpulse");
				}

				else if(weaponType == WeaponManager.WEAPON_TYPE.TASER_GUN){
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:TaserGun");
				}

				else if(weaponType == WeaponManager.WEAPON_TYPE.ROCKET_LAUNCHER){
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:RocketLauncher");
				}

				else if(weaponType == WeaponManager.WEAPON_TYPE.DUAL_ROCKET_LAUNCHER){
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:DualRocketLauncher");
				}

				else if(weaponType == WeaponManager.WEAPON_TYPE.QUAD_ROCKET_LAUNCHER){
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:QUADRocketLauncher");
				}
				else if (weaponType == WeaponManager.WEAPON_TYPE.PLASMA_BEAM) {
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:PlasmaBeam");
					Forge3D.F3DFXController.instance.ShowCarExplosionEffect (po);
				} else if (weaponType == WeaponManager.WEAPON_TYPE.PLASMA_BEAM_HEAVY) {
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:PlasmaBeamHeavy");
					Forge3D.F3DFXController.instance.ShowCarExplosionEffect (po);
				}

				StartCoroutine (BlinkOpponentCar ());
			} else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE
			           || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE) {

			}
			return;
		}
	}
}
