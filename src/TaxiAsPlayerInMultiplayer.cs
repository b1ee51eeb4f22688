using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

// This is the main car controller script for the Taxi as the player
public class TaxiAsPlayerInMultiplayer : MonoBehaviour
{
	// ####################################################################################################### ENUM DECLARATIONS ########################################################################################################
	public enum ROLE_TYPE{PLAYER = 0, OPPONENT = 1, NONE};

	// ####################################################################################################### EVENTS & DELEGATES DECLARATIONS ########################################################################################################
	// Event and Delegate to fire when the game ends
	public static event EventHandler gameEnded = null;
	public static event EventHandler switchOnMagnetPower = null;
	public static event EventHandler switchOFFMagnetPower = null;

	// ####################################################################################################### PUBLIC VARIABLES ########################################################################################################
	[HideInInspector]
	public int health = 0; // var to manage the car's health
	public GameObject nitroParticleEffect; // var to hold the nitro power Effect
	private float carAccRotationCounter = 0f; // var to help in the rotation of the car body on acceleration
	public float magnetPowerTime = 6f; // the power time duration of magnet
	public float turnSpeed; // var to hold the speed at which car moves and turns
	public float carSpeed; // var to hold the value of the car's forward speed
	public float tilt; // to control the speed of the tilt of the car
	public float[] limits; // to define the limits
	public Transform carBody; // the car body transform
	public Transform[] wheelObjs; // transform of the wheels of the car
	public float wheelSpeed; // car wheel rotation speed
	private float nextFire = 0f; // coordinates the firing of bullets

	public static float CAR_SPEED = 1f; // It is the actual car speed variable which is used in calculation.

	[HideInInspector]
	public float NITROUS_CAR_SPEED1 = 3.5f; // variable declared to hold the nitro speed 1
	public float POWERBOOSTER_CAR_SPEED = 5f; // variable declared to hold the power booster speed

	[HideInInspector]
	public float currCarSpeed = 0f;
	public float PREV_CAR_SPEED = CAR_SPEED; // variable declared to remember the prev speed until which the characters engine speed should get increased
	private float DEFAULT_CAR_SPEED; // variable declared to hold the default speed of the car

	[HideInInspector]
	public bool isPowerBoosterOn = false; // is the power booster on
	private Transform thisTrans;
	[HideInInspector]
	public GameObject particleParent = null; // particle system reference for Booster
	public static Vector3 thisPosition; // to hold the position

	[HideInInspector]
	public float brakeSpeed; // var to control the brake speed of the car
	private carCamera camScript; // variable to hold the reference of the follow cam script
	private Camera mainCamera;
	float divisionFactor = 2f;

	private bool bodyRoatedUpwards = false; // flag to tell if the body is rotated upwards
	private bool bodyRoatedDownwards = false; // flag to tell if the body is roatated downwards

	[HideInInspector]
	public Transform child; // reference for the child of the car

	[HideInInspector]
	public GamePlayController gamePlayController; // to hold the reference of gameplay controller
	[HideInInspector]
	public Rigidbody rigidBody;

	public GameObject sedan; // reference of the sedan object. This is used to blink the car
	public bool isThisPoliceCar = false; // flag to make the car blink or flashlight on the police car
	public GameObject flashLight; // to control the flashlights on the car
	private bool isHealthBarBlinking = false;
	public bool isCarBlinking = false;
	[HideInInspector]
	public ROLE_TYPE roleType = ROLE_TYPE.NONE;

	GameObject collidedTrafficCar;
	float time = 0f;

	// ####################################################################################################### MONOBEHAVIOUR CALLBACKS ########################################################################################################
	void OnEnable ()
	{
		rigidBody = GetComponent<Rigidbody> ();

		nitroParticleEffect.SetActive (false);
		child = GameObject.Find ("Child").transform;

		// The inspector value is multiplied by 2.5 here, and every later enable multiplies it
		// again.
		tilt = tilt * 2 * 1.25f;
		thisTrans = transform;
		mainCamera = Camera.main;

		CAR_SPEED = DEFAULT_CAR_SPEED;
		PREV_CAR_SPEED = CAR_SPEED;
		camScript = Camera.main.GetComponent<carCamera> ();
		camScript.targetTrans = thisTrans;

		// GetComponentsInChildren walks the whole hierarchy, including this transform, so any
		// nested object whose name contains "Shadow" is destroyed too.
		foreach (Transform transform in transform.GetComponentsInChildren<Transform>()) {
			if (transform.name.Contains ("Shadow")) {
				Debug.Log (transform.name);
				Destroy (transform.gameObject);
			}
		}

		GamePlayController.distanceTravelled = 0f;

		if (isThisPoliceCar)
			StartCoroutine (FlashLights ());

		UpdateHealth (100);

		if (gamePlayController != null)
			gamePlayController.healthBarTaxiPanel.SetActive (true);

        // Distance starts from the spawn z rather than zero, and FixedUpdate adds forward travel
        // on top of it.
        GamePlayController.distanceTravelled = transform.position.z;
        Debug.LogError($"GamePlayController.distanceTravelled:{name}:{GamePlayController.distanceTravelled}");
	}

	IEnumerator FlashLights ()
	{

		while (gameObject.activeSelf) {
			yield return new WaitForSeconds (0.25f);
			flashLight.SetActive (true);
			yield return new WaitForSeconds (0.25f);
			flashLight.SetActive (false);
		} 
	}

	void Awake ()
	{
		name = "PlayerCar";

		// An unset ACCELERATION_MODE reads as 1, so auto acceleration is on by default.
		if (PlayerPrefs.GetInt ("ACCELERATION_MODE", 1) == 1) {
			GeneralManager.instance.isAutoAcceleration = true;
		} else {
			GeneralManager.instance.isAutoAcceleration = false;
		}
	}

	void Update ()
	{
		if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
			return;

		// The boost effect shows whenever the target speed differs from the default, which
		// includes the power booster.
		if (CAR_SPEED == DEFAULT_CAR_SPEED)
			hideNitrousParticle ();
		else
			showNitrousParticle ();

		if (health >= 0) {
			// Health 0..100 maps to red..green and to the fill amount, e.g. 50 gives the midway
			// colour and a half bar.
			gamePlayController.healthFillbar_Taxi.color = Color.Lerp (Color.red, Color.green, (float)((float)health / 100f));
			gamePlayController.healthFillbar_Taxi.fillAmount = ((float)health / 100f);
		}

		// The flag stops a new blink coroutine from starting every frame while health stays at 20
		// or below.
		if (health <= 20) {
			if (!isHealthBarBlinking) {
				isHealthBarBlinking = true;
				StartCoroutine ("BlinkHealthBar");
			}
		} else {
			// The loop may have been stopped with the panel hidden, so it is shown again.
			if (isHealthBarBlinking) {
				StopCoroutine ("BlinkHealthBar");
				gamePlayController.healthBarTaxiPanel.SetActive (true);
				isHealthBarBlinking = false;
			}
		}

		if (health <= 0) {
			StartCoroutine (BlinkOpponentCar ());
		}
	}

	IEnumerator BlinkOpponentCar ()
	{
		// The car is stopped, the elimination is counted for the session and in prefs, the car is
		// placed in lane x 0, 2500 units ahead of the police car, and its health is restored before
		// the next frame's Update checks it.
		rigidBody.velocity = Vector3.zero;

		gamePlayController.numOfSuspectsEliminated = gamePlayController.numOfSuspectsEliminated + 1;

		PlayerPrefs.SetInt ("TotalSuspectsEliminated", PlayerPrefs.GetInt ("TotalSuspectsEliminated", 0) + 1);

		gamePlayController.suspectNeutralizedPanel.SetActive (true);

		transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
		iTween.RotateTo (this.gameObject, new Vector3 (0f, 0f, 0f), 0.6f);

		transform.localPosition = new Vector3 (0f, transform.localPosition.y, PoliceAsPlayer.thisPosition.z + 2500);
		health = 100;

		yield return null;

		yield return new WaitForSeconds (2f);

		gamePlayController.suspectNeutralizedPanel.GetComponent<SuspectEliminatedPanel> ().RemoveAnim ();

		GoogleAnalyticsV4.instance.LogEvent ("SuspectEliminated:" + gamePlayController.numOfSuspectsEliminated.ToString ());
	}

	public void EndGame ()
	{
		rigidBody.velocity = Vector3.zero;
		CAR_SPEED = DEFAULT_CAR_SPEED;
		GamePlayController.isGameEnded = true;
		if (gameEnded != null)
			gameEnded (null, null);

		iTween.ShakePosition (gamePlayController.main3DCamera.gameObject, new Vector3 (1f, 1f, 1f), 0.6f);
		rigidBody.constraints = RigidbodyConstraints.FreezeAll;
	}

	void OnDisable ()
	{
		// The blink loop stops here, and the cleared flag lets it start afresh once the object is enabled again.
		StopCoroutine ("BlinkHealthBar");
		isHealthBarBlinking = false;
	}
    void OnCollisionExit(Collision incomingCollision) {

    }

    IEnumerator TakeCareOfRotation ()
	{
		// Rotation is frozen for one second, then all constraints are cleared, including any set
		// earlier.
		rigidBody.constraints = RigidbodyConstraints.FreezeRotation;

		yield return new WaitForSeconds (1f);

		rigidBody.constraints = RigidbodyConstraints.None;
	}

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

	/// <summary>
	/// Eight toggles at 0.05 s give 0.4 s with collisions off. The count is even, so the sedan ends
	/// visible.
	/// </summary>
	public IEnumerator BlinkPlayerCar ()
	{
		isCarBlinking = true;
		float delay = 0.05f;
		rigidBody.detectCollisions = false;
		transform.localRotation = Quaternion.Euler (0f, 0f, 0f);

		sedan.SetActive (false);
		yield return new WaitForSeconds (delay);
		sedan.SetActive (true);
		yield return new WaitForSeconds (delay);
		sedan.SetActive (false);
		yield return new WaitForSeconds (delay);
		sedan.SetActive (true);
		yield return new WaitForSeconds (delay);
		sedan.SetActive (false);
		yield return new WaitForSeconds (delay);
		sedan.SetActive (true);
		yield return new WaitForSeconds (delay);
		sedan.SetActive (false);
		yield return new WaitForSeconds (delay);
		sedan.SetActive (true);
		yield return new WaitForSeconds (delay);

		rigidBody.detectCollisions = true;
		isCarBlinking = false;

		transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
		iTween.RotateTo (this.gameObject, new Vector3 (0f, 0f, 0f), 0.6f);
        yield return null;
	}

	/// <summary>
	/// Twelve toggles at 0.1 s give 1.2 s with collisions off after a revive.
	/// </summary>
	public IEnumerator BlinkPlayerCarAfterRevive ()
	{
		isCarBlinking = true;
		float delay = 0.1f;
		rigidBody.detectCollisions = false;
		transform.localRotation = Quaternion.Euler (0f, 0f, 0f);

		sedan.SetActive (false);
		yield return new WaitForSeconds (delay);
		sedan.SetActive (true);
		yield return new WaitForSeconds (delay);
		sedan.SetActive (false);
		yield return new WaitForSeconds (delay);
		sedan.SetActive (true);
		yield return new WaitForSeconds (delay);
		sedan.SetActive (false);
		yield return new WaitForSeconds (delay);
		sedan.SetActive (true);
		yield return new WaitForSeconds (delay);
		sedan.SetActive (false);
		yield return new WaitForSeconds (delay);
		sedan.SetActive (true);
		yield return new WaitForSeconds (delay);

		sedan.SetActive (false);
		yield return new WaitForSeconds (delay);
		sedan.SetActive (true);
		yield return new WaitForSeconds (delay);
		sedan.SetActive (false);
		yield return new WaitForSeconds (delay);
		sedan.SetActive (true);
		yield return new WaitForSeconds (delay);

		rigidBody.detectCollisions = true;
		isCarBlinking = false;

		transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
		iTween.RotateTo (this.gameObject, new Vector3 (0f, 0f, 0f), 0.6f);
        yield return null;
	}

	/// <summary>
	/// Positive values heal and negative values damage. The clamp to 0..100 keeps the value inside
	/// one byte, e.g. 15 - 20 gives 0 and sends ['H', 0].
	/// </summary>
	public void UpdateHealth (int heal)
	{
		health += heal;

		if (health > 100) {
			health = 100;
		} else if (health < 0) {
			health = 0;
		}

		byte[] data = new byte[2];
		data[0] = (byte)'H';
		data[1] = (byte)(health);
		MultiplayerManager.instance.SendData (data);
	}

	void OnCollisionEnter (Collision incomingCollision)
	{
        Debug.LogError($"OnCollisionEnter:{name}");
        // This method is called when the collision is fired

        if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
			return;

        Debug.LogError($"OnCollisionEnter:1");

        string incomingCollisionTagName = incomingCollision.collider.tag;

		// The tag match is a substring test. isJustCollided keeps the same traffic car from
		// hurting the taxi twice, and the car needs a trafficCar component.
		if (incomingCollisionTagName.Contains ("TrafficCar_Sedan")) {
			if (incomingCollision.gameObject.GetComponent<trafficCar> ().isJustCollided) {
				Debug.LogError($"OnCollisionEnter:2");
				return;
			}
		}

		if (incomingCollisionTagName.Contains ("TrafficCar_Sedan")) {
			Debug.LogError($"OnCollisionEnter:3");
			incomingCollision.gameObject.GetComponent<trafficCar> ().JustCollided ();
		}

		if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.MULTIPLAYER) {

            Debug.LogError($"OnCollisionEnter:4");

            // if the game is multiplaier, we need to set the health if the any of the sedan car or the opponent car has collided the player
            if (isCarBlinking)
				return;

            Debug.LogError($"OnCollisionEnter:5");

            // In multiplayer, any collision that gets this far resets the target speed, including
            // collisions with untagged objects.
            CAR_SPEED = DEFAULT_CAR_SPEED;

			// Exact tag matches: the rival costs 20 health and traffic costs 10.
			if (incomingCollision.gameObject.tag.Equals ("MultiplayerOpponent")) {
				UpdateHealth (-20);

			} else if (incomingCollision.gameObject.tag.Equals ("TrafficCar_Sedan")) {
                Debug.LogError($"OnCollisionEnter:6");
                UpdateHealth (-10);

				iTween.ShakePosition (gamePlayController.main3DCamera.gameObject, new Vector3 (1f, 1f, 1f), 0.6f);
				GameObject gameObj = incomingCollision.collider.gameObject;
				collidedTrafficCar = gameObj;
				// The int Range returns -1, 0 or 1, so the traffic car turns to a yaw of -20, 0 or
				// 20 degrees.
				iTween.RotateTo (gameObj, new Vector3 (0f, UnityEngine.Random.Range (-1, 2) * (20), 0f), 0.6f);

				gameObj.SendMessage("StopCar", SendMessageOptions.DontRequireReceiver);
				SoundController.Static.PlayCarCrashSound ();
				StopCoroutine (BlinkPlayerCar ());
				StartCoroutine (BlinkPlayerCar ());

				// The penalty popup spawns 4 units above the car that was hit.
				Vector3 spawnPos = new Vector3 (incomingCollision.gameObject.transform.position.x, incomingCollision.gameObject.transform.position.y + 4f, incomingCollision.gameObject.transform.position.z);
				gamePlayController.ShowCollidePenalty (spawnPos);
			}

			return;
		}
	}
	
	IEnumerator DeactivateAftersometime ()
	{
		yield return new WaitForSeconds (0.7f);
		// This acts on whichever traffic car was hit last.
		collidedTrafficCar.transform.localPosition = new Vector3 (0f, 0f, 0f);
		collidedTrafficCar.transform.rotation = Quaternion.Euler (0f, 0f, 0f);
		collidedTrafficCar.SetActive (false);
	}

	void FixedUpdate ()
	{
		if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded) {
			// Sleeping the body while halted keeps physics from moving the car.
			rigidBody.Sleep ();
			return;
		}

		// Auto acceleration forces nitrous on at every physics step.
		if (GeneralManager.instance.isAutoAcceleration) {
			GamePlayController.isNitrousOn = true;
		}

		thisPosition = thisTrans.position;

		// brakeSpeed moves 0.02 per step. Braking keeps it near 0.1 and releasing caps it at 1, so
		// going from 1 down to 0.1 takes about 45 steps.
		if (UIControl.isBrakesOn) {
			if (brakeSpeed >= 0.1f) {
				brakeSpeed = brakeSpeed - 0.02f;
			} else {
				brakeSpeed = 0.1f;

			}
		} else {
			if (brakeSpeed < 1f) {
				brakeSpeed = brakeSpeed + 0.02f;
			} else {
				brakeSpeed = 1f;
			}
		}

		// Accelerating and braking share one counter from -5 to 5, at 0.25 degrees per step, so
		// the body pitches at most 1.25 degrees either way.
		if (GamePlayController.isNitrousOn) {
			if (!bodyRoatedUpwards) {
				carBody.Rotate (new Vector3 (1f, 0f, 0f), -0.25f);
				carAccRotationCounter++;

				if (carAccRotationCounter >= 5f) {
					bodyRoatedUpwards = true;
					carAccRotationCounter = 5f;
				}
			}            
		} else {
			if (bodyRoatedUpwards) {
				carBody.Rotate (new Vector3 (1f, 0f, 0f), 0.25f);
				carAccRotationCounter--;

				if (carAccRotationCounter <= 0f) {
					bodyRoatedUpwards = false;
					carAccRotationCounter = 0f;
				}
			}            
		}

		if (UIControl.isBrakesOn) {

            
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

		foreach (Transform wheelObj in wheelObjs) {
            wheelObj.Rotate (8 * currCarSpeed* brakeSpeed, 0f, 0f);
		}

		float moveHorizontal = GetMoveHorizontal ();


		// With the booster on, PREV_CAR_SPEED follows the current speed every step.
		if (isPowerBoosterOn) {
			PREV_CAR_SPEED = currCarSpeed;
			CAR_SPEED = POWERBOOSTER_CAR_SPEED;
			
		} else {
			if (GamePlayController.isNitrousOn) {
				// Changing the target resets the blend clock. It takes 3 s to reach nitrous speed
				// and 2 s to return to the default.
				if (CAR_SPEED != NITROUS_CAR_SPEED1) {
					PREV_CAR_SPEED = currCarSpeed;
					CAR_SPEED = NITROUS_CAR_SPEED1;
					time = 0f;
					divisionFactor = 3;
				} 
			} else {
					if (CAR_SPEED != DEFAULT_CAR_SPEED) {
						PREV_CAR_SPEED = currCarSpeed;
						CAR_SPEED = DEFAULT_CAR_SPEED;
						time = 0f;
						divisionFactor = 2;
					} 
			}
		}

		time = time + Time.deltaTime;

		// Lerp clamps t at 1, e.g. at time 1.5 with factor 3 the speed is halfway, and past 3 s it
		// holds at the target.
		currCarSpeed = Mathf.Lerp (PREV_CAR_SPEED, CAR_SPEED, time / divisionFactor);

        
		// Lateral speed uses the current speed capped at 1, so boosting does not speed up
		// steering. GetMoveHorizontal already multiplies by 4.
		Vector3 movement = new Vector3 ((currCarSpeed > 1 ? 1 : currCarSpeed) * moveHorizontal * 4  , 0f, carSpeed * currCarSpeed * brakeSpeed);

		// The road scrolls at the same forward value the car uses for z.
		LevelMovement.movementForRoad = new Vector3 (0f, 0f, carSpeed * currCarSpeed * brakeSpeed);

		rigidBody.velocity = movement * turnSpeed;
		// Zeroing the spin keeps collisions from turning the car, so only the tilt lerp rotates
		// it.
		rigidBody.angularVelocity = Vector3.zero;

		// x stays within limits[0]..limits[1], and y and z are pinned to 0. Forward motion shows
		// only through the road and distanceTravelled.
		rigidBody.position = new Vector3 (Mathf.Clamp (rigidBody.position.x, limits [0], limits [1]), 0, 0f);

			// Because z is pinned, distance is built up from the forward velocity instead.
			GamePlayController.distanceTravelled += rigidBody.velocity.z * Time.deltaTime;

		// Yaw and roll follow lateral velocity, limited to ±5 degrees.
		float tiltFactor = Mathf.Clamp (((rigidBody.velocity.x * tilt) / 2), -5f, 5f);

		Quaternion targetQuat = Quaternion.Euler (0f, tiltFactor, tiltFactor);
		// The blend uses the same clock that resets on a speed target change.
		rigidBody.rotation = Quaternion.Lerp (rigidBody.rotation, targetQuat, time / 2.5f);
		transform.rotation = rigidBody.rotation;

		child.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);

		// Position is sent to the rival every physics step.
		if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.MULTIPLAYER) {
			// send the position of this car to the opponent
			MultiplayerManager.instance.SendPosition(transform.position.x, GamePlayController.distanceTravelled);
		}
	}

	private float GetMoveHorizontal ()
	{
		float finalMove = 0f;
		float acceleration = 0f;
		// An unset STEERING_MODE reads as 0, which means accelerometer steering.
		if (PlayerPrefs.GetInt ("STEERING_MODE") == 0) {


			acceleration = Input.acceleration.x;
		} else {
			if ((GamePlayController.isLeftArrowButtonPressed || GamePlayController.isRightArrowButtonPressed)) {
				acceleration = GamePlayController.inputFactor;
			} else {
				// When no button is held, the input decays toward 0 by slotMovementFactor per call
				// and snaps to 0 near zero or on crossing it, e.g. 0.25 with 0.1 goes to 0.15,
				// 0.05, then 0.
				if (GamePlayController.inputFactor != 0f) {
					if (GamePlayController.inputFactor < 0.01f && GamePlayController.inputFactor > -0.01f) {
						GamePlayController.inputFactor = 0f;
					} else if (GamePlayController.inputFactor < 0f) {
						GamePlayController.inputFactor = GamePlayController.inputFactor + GamePlayController.slotMovementFactor;
						if (GamePlayController.inputFactor >= 0f)
							GamePlayController.inputFactor = 0f;
					} else if (GamePlayController.inputFactor > 0f) {
						GamePlayController.inputFactor = GamePlayController.inputFactor - GamePlayController.slotMovementFactor;
						if (GamePlayController.inputFactor <= 0f)
							GamePlayController.inputFactor = 0f;
					}
				}
			}
			acceleration = GamePlayController.inputFactor*0.75f;
		}
		// Input beyond ±0.3 is nudged toward ±1 by deltaTime/6 of the gap, e.g. about 0.3% at 0.02
		// s.
		if (acceleration < -0.3f && acceleration < 0f) {
			acceleration = Mathf.Lerp (acceleration, -1, Time.deltaTime / 6);
		} else if (acceleration > 0.3f) {
			acceleration = Mathf.Lerp (acceleration, 1, Time.deltaTime / 6);
		}

		finalMove = acceleration * 4;
		return finalMove;
	}

	// Method to show the Nitrous particle effect
	void showNitrousParticle ()
	{

		// particleParent is optional, but SoundController.Static must exist.
		if (particleParent != null)
			particleParent.SetActive (true);

		SoundController.Static.boostAudioControl.enabled = true;
	}

	// Method to hide the Nitrous particle effect
	void hideNitrousParticle ()
	{

		if (particleParent != null)
			particleParent.SetActive (false);
		
		SoundController.Static.boostAudioControl.enabled = false;
	}
}
