/*
 * Drives the player's car in a Unity driving game where the car stays at the origin and only
 * slides sideways while the road moves past it. OnEnable sets up references and starting health,
 * which depends on the sub-mode and, in challenge mode, on the bet, whose coins it deducts. Each
 * physics step, FixedUpdate picks a target speed (power booster, then nitrous, then default),
 * eases the current speed toward it, and sets the rigidbody's velocity, distance travelled and
 * body tilt. Update watches health for the health bar and the end of the game, and collisions in
 * the dash modes cost health. State is shared through static flags on GamePlayController,
 * UIControl and MainMenuNew, and Update needs gamePlayController assigned before it runs.
 */
using System;
using UnityEngine;
using GameAnalyticsSDK;
using UnityEngine.UI;
using System.Collections;

public class TaxiAsPlayer : MonoBehaviour
{
	/// <summary>
	/// Current health: set in OnEnable, changed through UpdateHealth, and reset to 100 by
	/// ReviveGame; Update ends the run once it reaches 0.
	/// </summary>
	[HideInInspector]public float health;
	/// <summary>
	/// Full health for this run, used as the clamp ceiling in UpdateHealth and as the denominator
	/// of the health bar fill.
	/// </summary>
	private float originalHealth;
	/// <summary>
	/// Counts 0.25° pitch steps of carBody, shared by the nitrous tilt (0 up to 5) and the brake
	/// tilt (0 down to -5).
	/// </summary>
	private float carAccRotationCounter = 0;
	public float turnSpeed;
	public float carSpeed;
	public float tilt;
	/// <summary>
	/// limits[0] and limits[1] are the minimum and maximum x the rigidbody is clamped to in
	/// FixedUpdate.
	/// </summary>
	public float[] limits;
	public Transform carBody;
	public Transform[] wheelObjs;
	public float wheelSpeed;
	private float nextFire;
	/// <summary>
	/// The speed multiplier actually applied, eased from PREV_CAR_SPEED toward CAR_SPEED.
	/// </summary>
	[HideInInspector]public float currCarSpeed;
	private float DEFAULT_CAR_SPEED;
	[HideInInspector]public bool isPowerBoosterOn = false;
	private Transform thisTrans;
	public GameObject particleParent;
	public float magnetPowerTime = 6f;
	/// <summary>
	/// Copy of the car's position, refreshed each unpaused physics step.
	/// </summary>
	public static Vector3 thisPosition;
	[HideInInspector]
	public float brakeSpeed;
	carCamera camScript;
	Camera mainCamera;
	/// <summary>
	/// Static target speed multiplier shared across scripts; OnEnable, EndGame and dash-mode
	/// collisions reset it to the default.
	/// </summary>
	public static float CAR_SPEED = 1f;
	[HideInInspector]
	public float NITROUS_CAR_SPEED1 = 3.5f;
	public float POWERBOOSTER_CAR_SPEED = 5f;
	/// <summary>
	/// Start value of the speed lerp, captured from currCarSpeed whenever the target changes.
	/// </summary>
	public float PREV_CAR_SPEED = TaxiAsPlayer.CAR_SPEED;
	bool bodyRoatedUpwards,bodyRoatedDownwards;
	[HideInInspector] public Transform child;
    public static event EventHandler gameEnded;
    [HideInInspector]
    public GamePlayController gamePlayController;
	[HideInInspector]
	public Rigidbody rigidBody;
	/// <summary>
	/// Seconds the speed lerp takes to reach its target: 3 when switching to nitrous, 2 when
	/// returning to default.
	/// </summary>
	private float divisionFactor = 2f;

	public static event EventHandler switchOnMagnetPower;
	public static event EventHandler switchOFFMagnetPower;

	public GameObject sedan;
	public bool isThisPoliceCar;
	public GameObject flashLight;

	void OnEnable()
	{
        rigidBody = GetComponent<Rigidbody>();
		child = GameObject.Find ("Child").transform;
		tilt *= 2f * 1.25f;

		thisTrans = transform;

		mainCamera = Camera.main;

		// Resets the target speed and the lerp start so a new run begins at the default speed.
		TaxiAsPlayer.CAR_SPEED = DEFAULT_CAR_SPEED;
		PREV_CAR_SPEED = TaxiAsPlayer.CAR_SPEED;
        camScript = Camera.main.GetComponent<carCamera>();
        camScript.targetTrans = thisTrans;

		// Destroys every child transform whose name contains "Shadow".
		foreach(var xxx in transform.GetComponentsInChildren<Transform> ()){
			if (xxx.name.Contains ("Shadow")) {
				Debug.Log (xxx.name);
				Destroy (xxx.gameObject);
			}
		}
	
		GamePlayController.distanceTravelled = 0f;
		if (isThisPoliceCar) {
			StartCoroutine (FlashLights ());
		}
		// Endless dash starts at 100 health. In challenge dash, bets of 1000, 1500 and 2000 coins
		// give 200, 350 and 500 health, and the bet is deducted and logged as a resource sink.
		// Other modes leave health unchanged.
		if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE) {
			health = 100f;
			originalHealth = 100f;
		} else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE) {
			if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_1000) {
				health = 200f;
				originalHealth = 200f;
                GeneralManager.instance.SetTotalCoins(GeneralManager.instance.GetTotalCoins() - 1000);
				GoogleAnalyticsV4.instance.LogResourceEvent (GAResourceFlowType.Sink, "ChallengeModeBet", "BetTaxiAsPlayer_NOVICE", "Coins", 1000f);
			}
			else if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_1500) {
				health = 350f;
				originalHealth = 350f;
                GeneralManager.instance.SetTotalCoins(GeneralManager.instance.GetTotalCoins() - 1500);
				GoogleAnalyticsV4.instance.LogResourceEvent (GAResourceFlowType.Sink, "ChallengeModeBet", "BetTaxiAsPlayer_SEMIPRO", "Coins", 1500f);
			}
			else if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_2000) {
				health = 500f;
				originalHealth = 500f;
                GeneralManager.instance.SetTotalCoins(GeneralManager.instance.GetTotalCoins() - 2000);
				GoogleAnalyticsV4.instance.LogResourceEvent (GAResourceFlowType.Sink, "ChallengeModeBet", "BetTaxiAsPlayer_PRO", "Coins", 2000f);
			}
		}
		if(gamePlayController != null)
			gamePlayController.healthBarTaxiPanel.SetActive(true);
	}


	/// <summary>
	/// Toggles the police light every 0.25 s, one on/off cycle per half second, while the object is
	/// active.
	/// </summary>
	IEnumerator FlashLights () {
		while (gameObject.activeSelf) {
			yield return new WaitForSeconds (0.25f);
			flashLight.SetActive (true);
			yield return new WaitForSeconds (0.25f);
			flashLight.SetActive (false);	
		}
	}

	void Awake()
	{
		name = "PlayerCar";

		// ACCELERATION_MODE defaults to 1, so auto acceleration is on unless the preference is set
		// to another value.
		if (PlayerPrefs.GetInt ("ACCELERATION_MODE", 1) == 1) {
			GeneralManager.instance.isAutoAcceleration = true;
		} else {
			GeneralManager.instance.isAutoAcceleration = false;
		}
		

	}

	void Update()
	{
		// Nothing runs during the countdown, the pause, or after the game has ended.
		if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
			return;

		// Nitrous effects show whenever the target speed differs from the default, which includes
		// the power booster.
		if (TaxiAsPlayer.CAR_SPEED == DEFAULT_CAR_SPEED) {
			hideNitrousParticle ();
		} else {
			showNitrousParticle ();
		}
		if (health >= 0f) {
			// For example, 350 health out of 500 fills the bar to 0.7.
			gamePlayController.healthFillbar_Police.fillAmount = health/originalHealth;
		}
		// The flag makes the blink coroutine start only once; when health rises above 20 it is
		// stopped and the panel is forced visible, since it may have been left hidden.
		if (health <=  20f) {
			if (!isHealthBarBlinking)
			{
				isHealthBarBlinking = true;
				StartCoroutine ("BlinkHealthBar");
			}
		}
		else {
			if(isHealthBarBlinking)
			{
				StopCoroutine ("BlinkHealthBar");
				gamePlayController.healthBarTaxiPanel.SetActive (true);
				isHealthBarBlinking = false;
			}
		}
		// ShowChallengeResult sets isGameEnded at once, so the next Update returns early and does
		// not start it a second time.
		if (health <= 0f) {
			if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE) {
				StartCoroutine (ShowChallengeResult ());
			}
			else {
				EndGame ();
			}
		}
	}

	/// <summary>
	/// Shows the failed challenge with a zero reward, then waits 3 s before ending the game so the
	/// result stays visible.
	/// </summary>
	IEnumerator ShowChallengeResult () {
		GamePlayController.isGameEnded = true;
		gamePlayController.challengeModeResult.SetActive(true);
		gamePlayController.isGameWon = false;
		gamePlayController.challengeModeResultText.text = "Challenge Failed";
		GoogleAnalyticsV4.instance.LogEvent ("ChallengeModeResult:Challenge Failed");
		gamePlayController.challengeModeResultText.color = Color.red;
		gamePlayController.challengeModeRewardText.text = "Reward - 0";
		yield return new WaitForSeconds (3f);
		EndGame ();

	}

	/// <summary>
	/// Stops the car, resets the target speed, flags the end, raises gameEnded with a null sender
	/// and null args, shakes the camera for 0.6 s and freezes all rigidbody motion until ReviveGame
	/// lifts the constraints.
	/// </summary>
	public void EndGame()
	{
		rigidBody.velocity = Vector3.zero;
		TaxiAsPlayer.CAR_SPEED = DEFAULT_CAR_SPEED;
		GamePlayController.isGameEnded = true;
		if(gameEnded != null)
			gameEnded(null, null);
        
		iTween.ShakePosition(gamePlayController.main3DCamera.gameObject, new Vector3(1f, 1f, 1f), 0.6f);
		rigidBody.constraints = RigidbodyConstraints.FreezeAll;
	}

	void OnDisable()
	{
		// Clearing the flag lets the low-health blink start again after the car is re-enabled.
		StopCoroutine ("BlinkHealthBar");
		isHealthBarBlinking = false;
	}

	/// <summary>
	/// Must be run with StartCoroutine. It counts the use, and for 10 s turns off collision
	/// detection while FixedUpdate drives the car at POWERBOOSTER_CAR_SPEED.
	/// </summary>
	public IEnumerator EnablePowerBooster()
	{
		DataManager.instance.SetNumberOfPowerBoosterUsed (DataManager.instance.GetNumberOfPowerBoosterUsed () + 1);
		isPowerBoosterOn = true;
		rigidBody.detectCollisions = false;
		yield return new WaitForSeconds (10f);
		isPowerBoosterOn = false;
		rigidBody.detectCollisions = true;
	}

	void OnCollisionExit(Collision incomingCollision)
	{
	}
	/// <summary>
	/// Freezes rotation for 1 s, then removes every constraint.
	/// </summary>
	IEnumerator TakeCareOfRotation () {
		rigidBody.constraints = RigidbodyConstraints.FreezeRotation;
		yield return new WaitForSeconds (1f);
		rigidBody.constraints = RigidbodyConstraints.None;
	}

	/// <summary>
	/// Guards against starting a second BlinkHealthBar while one is running.
	/// </summary>
	bool isHealthBarBlinking = false;
	IEnumerator BlinkHealthBar () {
		while (isHealthBarBlinking) {
			yield return new WaitForSeconds (0.5f);
			gamePlayController.healthBarTaxiPanel.SetActive (false);	
			yield return new WaitForSeconds (0.5f);
			gamePlayController.healthBarTaxiPanel.SetActive (true);	
		}
		yield return null;
	}

	public bool isCarBlinking = false;
	/// <summary>
	/// Short invulnerability after a hit: collisions are off while the sedan model toggles 8 times
	/// at 0.05 s intervals (0.4 s in all), ending visible. isCarBlinking also makes
	/// OnCollisionEnter ignore dash-mode hits.
	/// </summary>
	public IEnumerator BlinkPlayerCar () {
		isCarBlinking = true;
		float delay = 0.05f;
		rigidBody.detectCollisions = false;
		transform.localRotation = Quaternion.Euler (0, 0, 0);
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
		transform.localRotation = Quaternion.Euler (0, 0, 0);
		iTween.RotateTo(gameObject, new Vector3 (0f, 0f, 0f), 0.6f);
		yield return null;
	}

	/// <summary>
	/// Longer version for after a revive: 12 toggles at 0.1 s (1.2 s in all), ending with the sedan
	/// visible and collisions on again.
	/// </summary>
	public IEnumerator BlinkPlayerCarAfterRevive () {
		isCarBlinking = true;
		float delay = 0.1f;
		rigidBody.detectCollisions = false;
		transform.localRotation = Quaternion.Euler (0, 0, 0);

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
		transform.localRotation = Quaternion.Euler (0, 0, 0);
		iTween.RotateTo(gameObject, new Vector3 (0f, 0f, 0f), 0.6f);
		yield return null;
	}
	/// <summary>
	/// Keeps health within 0 and originalHealth; for example, 10 health with a heal of -15 gives
	/// -5, which is clamped to 0.
	/// </summary>
	public void UpdateHealth(int heal)
	{
		health += heal;
		if (health > originalHealth) health = originalHealth;
		else if (health < 0) health = 0;
	}
	void OnCollisionEnter(Collision incomingCollision)
	{
		if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
			return;

		// Outside the dash and challenge modes, a traffic car already marked as just collided is
		// ignored.
		if (MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE && MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE && incomingCollision.gameObject.GetComponent<trafficCar> () != null && incomingCollision.gameObject.GetComponent<trafficCar> ().isJustCollided) {
			return;
		}
		// Any collider whose tag contains "TrafficCar_Sedan" is marked as just collided, so in the
		// other modes later contacts with it return early above.
		string incomingObjTag = incomingCollision.collider.tag;

		if (incomingObjTag.Contains("TrafficCar_Sedan"))
		{
			incomingCollision.gameObject.GetComponent<trafficCar> ().JustCollided ();
		}

		if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE)
		{

			if (isCarBlinking)
				return;

			// Any contact in the dash modes resets the target speed, so FixedUpdate chooses its
			// target again on the next step.
			TaxiAsPlayer.CAR_SPEED = DEFAULT_CAR_SPEED;

			if (incomingCollision.gameObject.tag.Equals ("TrafficCar_Sedan"))
			{
				// From 100 health, six hits leave 10, which starts the blinking bar, and a seventh
				// hit clamps health to 0 and ends the run.
				UpdateHealth (-15);

				iTween.ShakePosition(gamePlayController.main3DCamera.gameObject, new Vector3(1f, 1f, 1f), 0.6f);
				// Kept so that ReviveGame can move this car out of the way.
				collidedTrafficCar = incomingCollision.collider.gameObject;
                collidedTrafficCar.SendMessage("StopCar", SendMessageOptions.DontRequireReceiver);

                SoundController.Static.PlayCarCrashSound ();
				Vibration.Vibrate (50);
                StopCoroutine(BlinkPlayerCar());
				StartCoroutine (BlinkPlayerCar ());
				// The penalty popup appears 4 units above the car that was hit.
				Vector3 collidedAt = new Vector3 (incomingCollision.gameObject.transform.position.x,incomingCollision.gameObject.transform.position.y + 4f,incomingCollision.gameObject.transform.position.z);
				gamePlayController.ShowCollidePenalty (collidedAt);
                
			}
			// In the dash modes, handling stops here; other modes only get the just-collided
			// marking.
			return;

		}
	}

	/// <summary>
	/// After 0.7 s, resets the stored traffic car's local position and rotation and deactivates it.
	/// </summary>
	IEnumerator DeactivateAftersometime () {
		yield return new WaitForSeconds (0.7f);
		collidedTrafficCar.transform.localPosition = new Vector3 (0f, 0f, 0f);
		collidedTrafficCar.transform.rotation = Quaternion.Euler (0f, 0f, 0f);
		collidedTrafficCar.SetActive (false);
	}

	GameObject collidedTrafficCar;

	/// <summary>
	/// Restores 100 health whatever the mode's starting value was, lifts the freeze set by EndGame,
	/// and drops the last car hit 999 units down at once before it is deactivated 0.7 s later.
	/// </summary>
	public void ReviveGame () {
		health = 100f;
		rigidBody.constraints = RigidbodyConstraints.None;
		if (collidedTrafficCar != null) {
			collidedTrafficCar.transform.localPosition = new Vector3 (collidedTrafficCar.transform.localPosition.x, collidedTrafficCar.transform.localPosition.y - 999, collidedTrafficCar.transform.localPosition.z);
			StartCoroutine (DeactivateAftersometime ());
		}
		transform.localRotation = Quaternion.Euler (0, 0, 0);
	}


	void FixedUpdate ()
	{
		// The warp effect follows whether the rigidbody is moving, and this check runs even while
		// the game is paused.
		if (gamePlayController != null) {
			if (rigidBody.velocity.magnitude <= 0f) {
				if (gamePlayController.warpObject.activeSelf)
				{
					gamePlayController.warpObject.SetActive(false);
				}
			} else {
				if (!gamePlayController.warpObject.activeSelf)
				{
					gamePlayController.warpObject.SetActive(true);	
				}
			}
		}
		if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
		{
			rigidBody.Sleep ();
			return;
		}

		// With auto acceleration, nitrous is forced on every step.
		if (GeneralManager.instance.isAutoAcceleration) {
			GamePlayController.isNitrousOn = true;
		}

		thisPosition = thisTrans.position;
		
		if (UIControl.isBrakesOn)
		{
			if (brakeSpeed >= 0.1f)
			{
				brakeSpeed -= 0.02f;
			}
			else
			{
				brakeSpeed = 0.1f;
			}
		}
		else
		{
			if (brakeSpeed < 1f)
			{
				brakeSpeed += 0.02f;
			}
			else
			{
				brakeSpeed = 1f;
			}
		}
		
		// Nitrous pitches carBody by -0.25° per step for five steps (-1.25° in all) and back again
		// when it ends; brakes do the mirror image with the same counter.
		if(GamePlayController.isNitrousOn)
		{	
			if(!bodyRoatedUpwards)
			{
				carBody.Rotate(new Vector3(1f,0f,0f), -0.25f);
				carAccRotationCounter++;
				if(carAccRotationCounter >= 5f)
				{
					bodyRoatedUpwards = true;
					carAccRotationCounter = 5f;
				}
			}
		}
		else
		{
			if(bodyRoatedUpwards)
			{
				carBody.Rotate(new Vector3(1f,0f,0f), 0.25f);
				carAccRotationCounter--;
				if(carAccRotationCounter <= 0f)
				{
					bodyRoatedUpwards = false;
					carAccRotationCounter = 0f;
				}
			}
		}
		
		if(UIControl.isBrakesOn)
		{
			if(!bodyRoatedDownwards)
			{
				carBody.Rotate(new Vector3(1f,0f,0f), 0.25f);
				carAccRotationCounter--;
				if(carAccRotationCounter <= -5f)
				{
					bodyRoatedDownwards = true;
					carAccRotationCounter = -5f;
				}
			}
		}
		else
		{
			if(bodyRoatedDownwards)
			{
				carBody.Rotate(new Vector3(1f,0f,0f), -0.25f);
				carAccRotationCounter++;
				if(carAccRotationCounter >= 0)
				{
					bodyRoatedDownwards = false;
					carAccRotationCounter = 0f;
				}
			}
		}
		
		// Wheel spin per step is 8 × currCarSpeed × brakeSpeed degrees; for example, 3.5 × 1 gives
		// 28°.
		foreach(Transform wheel in wheelObjs)
		{
			wheel.Rotate((8 * currCarSpeed * brakeSpeed), 0, 0);
		}

		float moveHorizontal = GetMoveHorizontal ();
		// The power booster takes precedence and refreshes PREV_CAR_SPEED every step without
		// resetting time; nitrous and default reset time only when the target actually changes.
		if(isPowerBoosterOn)
		{
			PREV_CAR_SPEED = currCarSpeed;
			TaxiAsPlayer.CAR_SPEED = POWERBOOSTER_CAR_SPEED;
		}
		else if(GamePlayController.isNitrousOn)
		{	
			if(TaxiAsPlayer.CAR_SPEED != NITROUS_CAR_SPEED1)
			{	
				PREV_CAR_SPEED = currCarSpeed;
				TaxiAsPlayer.CAR_SPEED = NITROUS_CAR_SPEED1;
				time = 0;
				divisionFactor = 3f;
			}
		}
		else if(TaxiAsPlayer.CAR_SPEED != DEFAULT_CAR_SPEED)
		{
			PREV_CAR_SPEED = currCarSpeed;
			TaxiAsPlayer.CAR_SPEED = DEFAULT_CAR_SPEED;
			time = 0;
			divisionFactor = 2f;
		}
		time += Time.deltaTime;
		// Mathf.Lerp clamps its fraction to 1. For example, nitrous from 1 toward 3.5 with
		// divisionFactor 3 gives 2.25 after 1.5 s and 3.5 from 3 s onward.
		currCarSpeed = Mathf.Lerp(PREV_CAR_SPEED,TaxiAsPlayer.CAR_SPEED,time/divisionFactor);	
		// GetMoveHorizontal scales its result by 4, so any raw input of 0.1 or more reaches this
		// ±0.4 limit.
		var movement = Mathf.Clamp (moveHorizontal, -0.4f, 0.4f);
		// Sideways speed grows with currCarSpeed; for example, speed 2 at full steer 0.4 gives x =
		// 2.0 before the turnSpeed factor.
		Vector3 new_Movement = new Vector3 (currCarSpeed * movement * 2.5f, 0f, carSpeed * currCarSpeed * brakeSpeed);
		// The road uses the same forward value, without turnSpeed.
		LevelMovement.movementForRoad = new Vector3 (0,0,carSpeed * currCarSpeed * brakeSpeed);
		
		rigidBody.velocity = new_Movement * turnSpeed;

		rigidBody.angularVelocity = Vector3.zero;
		
		// Only x may change; y and z are pinned to 0 because forward motion is expressed through
		// the road and distanceTravelled.
		rigidBody.position 
		= new Vector3 (Mathf.Clamp (rigidBody.position.x, limits [0], limits [1]),0,0);
	
		GamePlayController.distanceTravelled += rigidBody.velocity.z * Time.deltaTime;
		// Visual yaw is movement × 10, scaled down below speed 1 and capped at ±4°, then smoothed
		// by deltaTime × 15, with roll at 0.65 of the yaw; only the sedan model turns, and the
		// physics body is kept at identity.
		float new_angle = movement * 10 * (currCarSpeed > 1 ? 1 : currCarSpeed);
		oldAngle = Mathf.Lerp (oldAngle, new_angle, Time.deltaTime * 15);
		Quaternion angle = Quaternion.Euler( 0f, oldAngle, oldAngle*0.65f);
		sedan.transform.rotation = angle;
		rigidBody.rotation = Quaternion.identity;
		transform.rotation = Quaternion.identity;
		child.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.MULTIPLAYER)
		{
			// In multiplayer, the x position and distance are sent every physics step.
			MultiplayerManager.instance.SendPosition (transform.position.x, GamePlayController.distanceTravelled);
		}
			
	}

	/// <summary>
	/// oldAngle is the smoothed visual yaw; time is the seconds since the speed target last
	/// changed.
	/// </summary>
	float oldAngle;
	float time;
	/// <summary>
	/// STEERING_MODE 0, which is also the value when the key is unset, reads accelerometer x.
	/// Otherwise a held arrow uses inputFactor directly; after release, inputFactor moves toward 0
	/// by slotMovementFactor per call, snapping to 0 inside ±0.01 or when it crosses zero. Both
	/// button cases are scaled by 0.75.
	/// </summary>
	float GetMoveHorizontal()
	{
		float moveHorizontal = 0f;
		if (PlayerPrefs.GetInt ("STEERING_MODE") == 0) {
			moveHorizontal = Input.acceleration.x;
		} else {
			if (GamePlayController.isLeftArrowButtonPressed || GamePlayController.isRightArrowButtonPressed) {
				moveHorizontal = GamePlayController.inputFactor;
			} else if (GamePlayController.inputFactor != 0) {
				if (GamePlayController.inputFactor < 0.01f && GamePlayController.inputFactor > -0.01f) {
					GamePlayController.inputFactor = 0f;

				} else {
					if (GamePlayController.inputFactor < 0f) {
						GamePlayController.inputFactor += GamePlayController.slotMovementFactor;
						if (GamePlayController.inputFactor >= 0f) {
							GamePlayController.inputFactor = 0f;
						}
					} else if (GamePlayController.inputFactor > 0) {
						GamePlayController.inputFactor -= GamePlayController.slotMovementFactor;
						if (GamePlayController.inputFactor <= 0f) {
							GamePlayController.inputFactor = 0f;
						}
					}
				}
			}
			moveHorizontal = GamePlayController.inputFactor * 0.75f;
		}		
		
		// Inputs beyond ±0.3 are eased slightly further toward ±1; for example, 0.5 with deltaTime
		// 0.02 becomes about 0.5017 before the ×4 below.
		if (moveHorizontal < -0.3f) {
			if (moveHorizontal < 0f) {
				moveHorizontal = Mathf.Lerp (moveHorizontal, -1f, Time.deltaTime / 6);
			}
		} else if (moveHorizontal > 0.3f) {
			moveHorizontal = Mathf.Lerp (moveHorizontal, 1f, Time.deltaTime / 6);
		}
		
		
		return moveHorizontal * 4f;
	}


	/// <summary>
	/// particleParent is optional, but the boost audio control is always toggled.
	/// </summary>
	void showNitrousParticle()
	{
		if(particleParent != null)
			particleParent.SetActive (true);
		SoundController.Static.boostAudioControl.enabled = true;
	}
	void hideNitrousParticle()
	{
		if(particleParent != null)
			particleParent.SetActive (false);
		SoundController.Static.boostAudioControl.enabled = false;
	}
}
