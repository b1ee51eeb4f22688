/*
 * Moves and scores a player car for a death-style mode. Each FixedUpdate reads tilt or touch
 * steering, eases the current speed toward a default, nitrous or booster target, and sets the
 * rigidbody velocity. It pins the body to a clamped x lane and writes the forward motion into
 * static road-movement and distance values that other classes read. Update drains health once a
 * second while boosting, feeds the police health bar, blinks it at 20 or below and starts an end
 * sequence at zero. In DOUBLE_ATTACK_DEATH_MODE, collisions cost 100 health and briefly blink the
 * car; in other modes, traffic contact ends the game at once.
 */
using UnityEngine;
using System.Collections;

public class PoliceAsPlayer_DeathMode_DoubleAttack : MonoBehaviour
{
	/**************Public variables***************************/
	[HideInInspector]
	public float health;
	/// <summary>
	/// Counts quarter-degree pitch steps of carBody: up to 5 while accelerating and down to -5
	/// while braking, shared by both tilts.
	/// </summary>
	float carAccRotationCounter;
	public float turnSpeed;
	public float carSpeed;
	/// <summary>
	/// Static target speed that currCarSpeed eases toward; every instance and any other class see
	/// the same value.
	/// </summary>
	public static float CAR_SPEED = 1; // From Controller
	public float tilt;
	public float magnetPowerTime = 6.0f;
	/// <summary>
	/// Lateral bounds: limits[0] is the minimum x and limits[1] the maximum, applied in
	/// FixedUpdate's position clamp.
	/// </summary>
	public float[] limits;
	public Transform carBody;
	public Transform[] wheelObjs;
	public float wheelSpeed;
	private float nextFire;
	[HideInInspector]
	public float currCarSpeed;
	private float DEFAULT_CAR_SPEED;
	[HideInInspector]
	public float NITROUS_CAR_SPEED = 3.5f;
	public float POWERBOOSTER_CAR_SPEED = 5.0f;
	/// <summary>
	/// Start value of the speed Lerp, copied from currCarSpeed whenever the target changes so the
	/// speed eases on from where it was.
	/// </summary>
	public float PREV_CAR_SPEED = CAR_SPEED;
	[HideInInspector]
	public bool isPowerBoosterOn = false;
	/**************Private variables***************************/
	private Transform thisTrans;
	[HideInInspector]
	public GameObject particleParent;
	/// <summary>
	/// Static copy of this car's position, refreshed each physics step while play is running.
	/// </summary>
	public static Vector3 thisPosition;
	[HideInInspector]
	public float brakeSpeed;

	private carCamera camScript;
	private Camera mainCamera;
	private bool bodyRoatedUpwards, bodyRoatedDownwards;
	[HideInInspector]
	public Transform child;//Child Game Object this GameObject will push
	[HideInInspector]
	public GamePlayController gamePlayController;
	[HideInInspector]
	public Rigidbody rigidBody;
	public GameObject sedan;
	public bool isThisPoliceCar;
	public GameObject flashLight;
	public static event System.EventHandler gameEnded;
	public static event System.EventHandler switchOnMagnetPower;
	public static event System.EventHandler switchOFFMagnetPower;
	const float rotationSpeed = 25f;
	float originalHealth;
	public GameObject selectionParticlesGreen, selectionParticlesRed;
	public GameObject carUpperBody, carLowerBody;
	public Renderer progressBar;
	/// <summary>
	/// Seconds spent away from the default speed; each full second costs 1 health in Update, and
	/// the remainder carries over.
	/// </summary>
	private float elapsedTime;
	private bool isHealthBarBlinking;
	private bool isEndGameShowing;
	public bool isCarBlinking;
	/// <summary>
	/// Last traffic car hit, kept so ReviveGame can move it away and deactivate it.
	/// </summary>
	private GameObject collidedTrafficCar;


	/// <summary>
	/// Smoothed steering angle used for body lean, eased toward the new angle each physics step.
	/// </summary>
	float oldAngle = 0f;
	/// <summary>
	/// Seconds since the speed target last changed; the Lerp progress is time / divisionFactor.
	/// </summary>
	float time = 0;
	/// <summary>
	/// Seconds a full speed transition takes: 3 when switching to nitrous, 2 when returning to
	/// default.
	/// </summary>
	float divisionFactor = 2f;
	void OnEnable()
	{
		selectionParticlesGreen.SetActive(false);
		selectionParticlesRed.SetActive(false);
		rigidBody = GetComponent<Rigidbody>();
		child = GameObject.Find("Child").transform;
		tilt = tilt * 2 * 1.25f;
		thisTrans = transform;
		mainCamera = Camera.main;
		// If several children have "Effect" in their name, the last one found becomes
		// particleParent, which is shown while boosting.
		foreach (Transform trans in gameObject.GetComponentsInChildren<Transform>())
		{
			if (trans.name.Contains("Effect"))
			{
				particleParent = trans.gameObject;
			}
		}
		CAR_SPEED = DEFAULT_CAR_SPEED;
		PREV_CAR_SPEED = CAR_SPEED;
		camScript = Camera.main.GetComponent<carCamera>();
		camScript.targetTrans = thisTrans;
		foreach (Transform trans in transform.GetComponentsInChildren<Transform>())
		{
			if (trans.name.Contains("Shadow"))
			{
				Debug.Log(trans.name);
				Object.Destroy(trans.gameObject);
			}
		}
		GamePlayController.distanceTravelled = 0f;
		UIControl.isBrakesOn = false;

		if (isThisPoliceCar)
		{
			StartCoroutine(FlashLights());

		}
		// Health starts at 100 only in this sub-mode; originalHealth is the divisor for the bar
		// and the cap in SetHealth.
		if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE)
		{
			health = 100;
			originalHealth = 100;
		}
		if (gamePlayController != null)
		{
			gamePlayController.healthBarPolicePanel.SetActive(true);
		}
	}

	IEnumerator FlashLights()
	{
		if (flashLight != null)
		{
			// Toggles the light every 0.25 s, so one on/off cycle takes half a second.
			while (gameObject.activeSelf)
			{
				yield return new WaitForSeconds(0.25f);
				flashLight.SetActive(true);
				yield return new WaitForSeconds(0.25f);
				flashLight.SetActive(false);
			}
		}
		yield return null;
	}

	/// <summary>
	/// The parameters are ignored; each call removes 0.2 health without the clamping that SetHealth
	/// applies.
	/// </summary>
	public void HandleCollisionWithPlayer(Vector3 po, bool isCollisionWithCar, WeaponManager.WEAPON_TYPE weaponType)
	{
		health = health - 0.2f;
	}
	void Awake()
	{
		name = "PlayerCar";
		// A missing ACCELERATION_MODE preference reads as 1, which turns auto acceleration on.
		if (PlayerPrefs.GetInt("ACCELERATION_MODE", 1) == 1)
		{
			GeneralManager.instance.isAutoAcceleration = true;
		}
		else
		{
			GeneralManager.instance.isAutoAcceleration = false;
		}
	}

	void Update()
	{
		progressBar.material.SetFloat("_Cutoff", 0.5f);
		// Returning here freezes the health drain, the bar and the end checks during countdown,
		// pause or after the game ends.
		if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
		{
			return;
		}
		if (CAR_SPEED != DEFAULT_CAR_SPEED)
		{
			showNitrousParticle();
		}
		else
		{
			hideNitrousParticle();
		}

		// While boosting, for example, 3.5 s costs 3 health and leaves 0.5 s in elapsedTime for
		// the next tick.
		if (health >= 0)
		{
			if (CAR_SPEED != DEFAULT_CAR_SPEED)
			{
				elapsedTime += Time.deltaTime;
			}
			if (elapsedTime >= 1)
			{
				health--;
				elapsedTime = 0f;
			}
			// The bar shows the fraction left, e.g. 45 of 100 gives 0.45.
			gamePlayController.healthFillbar_Police.fillAmount = health / originalHealth;
		}

		if (health <= 20)
		{
			if (!isHealthBarBlinking)
			{
				isHealthBarBlinking = true;
				// Started by name so it can be stopped with the matching StopCoroutine(string)
				// below and in OnDisable.
				StartCoroutine("BlinkHealthBar");
			}
		}
		else
		{
			if (isHealthBarBlinking)
			{
				StopCoroutine("BlinkHealthBar");
				// The loop may have been stopped with the panel hidden, so it is shown again.
				gamePlayController.healthBarPolicePanel.SetActive(true);
				isHealthBarBlinking = false;
			}
		}

		if (health <= 0)
		{
			// ShowChallengeResult sets isGameEnded at once, so the early return above keeps it
			// from starting again on the next frame.
			if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.OPEN_WORLD_MODE ||
				MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE)
			{
				StartCoroutine(ShowChallengeResult());
			}
			else if (!isEndGameShowing)
			{
				isEndGameShowing = true;
				StartCoroutine(ShowEndGame());
			}
		}
	}

	/// <summary>
	/// Applies the brakes, waits 1.5 s so the car slows visibly, then ends without a camera shake.
	/// </summary>
	IEnumerator ShowEndGame()
	{
		UIControl.isBrakesOn = true;
		yield return new WaitForSeconds(1.5f);
		EndGame(false);
		isEndGameShowing = false;
	}
	/// <summary>
	/// Shows the failed-challenge panel for 3 s, then EndGame, which hides that panel again.
	/// </summary>
	IEnumerator ShowChallengeResult()
	{
		GamePlayController.isGameEnded = true;
		gamePlayController.challengeModeResult.SetActive(true);
		gamePlayController.isGameWon = false;
		gamePlayController.challengeModeResultText.text = "Challenge Failed";
		GoogleAnalyticsV4.instance.LogEvent("ChallengeModeResult:Challenge Failed");
		gamePlayController.challengeModeResultText.color = Color.red;
		gamePlayController.challengeModeRewardText.text = "Reward - 0";
		yield return new WaitForSeconds(3f);
		EndGame(true);
	}
	/// <summary>
	/// Stops the body, resets the target speed, flags the end, notifies gameEnded listeners with
	/// null sender and arguments, and freezes all position and rotation axes.
	/// </summary>
	public void EndGame(bool shouldShake = true)
	{
		rigidBody.velocity = Vector3.zero;
		CAR_SPEED = DEFAULT_CAR_SPEED;
		GamePlayController.isGameEnded = true;
		if (gameEnded != null)
		{
			gameEnded(null, null);
		}
		if (shouldShake)
		{
			iTween.ShakePosition(gamePlayController.main3DCamera.gameObject, new Vector3(1f, 1f, 1f), 0.6f);
		}
		rigidBody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
		gamePlayController.challengeModeResult.SetActive(false);
	}

	void OnDisable()
	{
		// Clearing the flag lets Update start the blink again if health is still low when the
		// object is re-enabled.
		StopCoroutine("BlinkHealthBar");
		isHealthBarBlinking = false;
	}
	/// <summary>
	/// Counts one booster use and turns off collisions for 10 s; this coroutine only clears
	/// isPowerBoosterOn, it never sets it.
	/// </summary>
	public IEnumerator EnablePowerBooster()
	{
		DataManager.instance.SetNumberOfPowerBoosterUsed(DataManager.instance.GetNumberOfPowerBoosterUsed() + 1);
		rigidBody.detectCollisions = false;
		yield return new WaitForSeconds(10.0f);
		isPowerBoosterOn = false;
		rigidBody.detectCollisions = true;
	}
	void OnCollisionExit(Collision incomingCollision)
	{

	}
	/// <summary>
	/// Freezes rotation for one second, then removes every constraint, including any position
	/// freeze set by EndGame.
	/// </summary>
	IEnumerator TakeCareOfRotation()
	{
		rigidBody.constraints = RigidbodyConstraints.FreezeRotation;
		yield return new WaitForSeconds(1.0f);
		rigidBody.constraints = RigidbodyConstraints.None;
	}
	IEnumerator BlinkHealthBar()
	{
		// The flag is checked once per full 1 s hide/show cycle.
		while (isHealthBarBlinking)
		{
			yield return new WaitForSeconds(0.5f);
			gamePlayController.healthBarPolicePanel.SetActive(false);
			yield return new WaitForSeconds(0.5f);
			gamePlayController.healthBarPolicePanel.SetActive(true);
		}
		yield return null;
	}
	void OnTriggerEnter(Collider c)
	{
		if (UIControl.isCountdownGoingOn || UIControl.isGamePaused)
		{
			return;
		}
	}
	void EndMagnetPower()
	{

	}

	/// <summary>
	/// Same stop-and-freeze steps as EndGame, without the shake or hiding the challenge panel.
	/// </summary>
	public void TimeUp()
	{
		rigidBody.velocity = Vector3.zero;
		CAR_SPEED = DEFAULT_CAR_SPEED;
		GamePlayController.isGameEnded = true;
		if (gameEnded != null)
			gameEnded(null, null);

		rigidBody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
	}

	/// <summary>
	/// Collisions are off and isCarBlinking makes OnCollisionEnter ignore hits in this mode for
	/// four off/on cycles of 0.025 s each, about 0.2 s in total.
	/// </summary>
	public IEnumerator BlinkPlayerCar()
	{
		isCarBlinking = true;
		float delay = 0.025f;
		rigidBody.detectCollisions = false;
		transform.localRotation = Quaternion.Euler(0, 0f, 0);
		sedan.SetActive(false);
		yield return new WaitForSeconds(delay);
		sedan.SetActive(true);
		yield return new WaitForSeconds(delay);
		sedan.SetActive(false);
		yield return new WaitForSeconds(delay);
		sedan.SetActive(true);
		yield return new WaitForSeconds(delay);
		sedan.SetActive(false);
		yield return new WaitForSeconds(delay);
		sedan.SetActive(true);
		yield return new WaitForSeconds(delay);
		sedan.SetActive(false);
		yield return new WaitForSeconds(delay);
		sedan.SetActive(true);
		yield return new WaitForSeconds(delay);
		rigidBody.detectCollisions = true;
		isCarBlinking = false;
		transform.localRotation = Quaternion.Euler(0, 0f, 0);
		iTween.RotateTo(gameObject, new Vector3(0f, 0, 0), 0.6f);
		yield return null;
	}
	/// <summary>
	/// Same as BlinkPlayerCar, but with six cycles of 0.1 s, about 1.2 s of invulnerability after a
	/// revive.
	/// </summary>
	public IEnumerator BlinkPlayerCarAfterRevive()
	{
		isCarBlinking = true;
		float delay = 0.1f;
		rigidBody.detectCollisions = false;
		transform.localRotation = Quaternion.Euler(0, 0f, 0);
		sedan.SetActive(false);
		yield return new WaitForSeconds(delay);
		sedan.SetActive(true);
		yield return new WaitForSeconds(delay);
		sedan.SetActive(false);
		yield return new WaitForSeconds(delay);
		sedan.SetActive(true);
		yield return new WaitForSeconds(delay);
		sedan.SetActive(false);
		yield return new WaitForSeconds(delay);
		sedan.SetActive(true);
		yield return new WaitForSeconds(delay);
		sedan.SetActive(false);
		yield return new WaitForSeconds(delay);
		sedan.SetActive(true);
		yield return new WaitForSeconds(delay);
		sedan.SetActive(false);
		yield return new WaitForSeconds(delay);
		sedan.SetActive(true);
		yield return new WaitForSeconds(delay);
		sedan.SetActive(false);
		yield return new WaitForSeconds(delay);
		sedan.SetActive(true);
		yield return new WaitForSeconds(delay);
		rigidBody.detectCollisions = true;
		isCarBlinking = false;
		transform.localRotation = Quaternion.Euler(0, 0f, 0);
		iTween.RotateTo(gameObject, new Vector3(0f, 0, 0), 0.6f);
		yield return null;
	}

	/// <summary>
	/// Adds a signed amount and clamps to [0, originalHealth]: at 90, SetHealth(30) gives 100; at
	/// 100, SetHealth(-100) gives 0.
	/// </summary>
	public void SetHealth(int heal)
	{
		health += heal;
		if (health > originalHealth)
		{
			health = originalHealth;
		}
		else if (health < 0)
		{
			health = 0;
		}
	}

	void OnCollisionEnter(Collision incomingCollision)
	{
		if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
		{
			return;
		}
		// In modes outside this list, traffic cars already flagged by JustCollided are ignored so
		// one contact is not counted twice.
		if ((MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE) && MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.OPEN_WORLD_MODE
			&& (MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE) && MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE
			&& incomingCollision.gameObject.GetComponent<trafficCar>() != null && incomingCollision.gameObject.GetComponent<trafficCar>().isJustCollided)
		{
			return;
		}
		// This tag comes from the collider and is matched with Contains, while the branch below
		// matches gameObject.tag exactly.
		string tag = incomingCollision.collider.tag;
		if (tag.Contains("TrafficCar_Sedan"))
		{
			// Marks the traffic car so that later contacts in the listed modes are skipped by the
			// check above.
			incomingCollision.gameObject.GetComponent<trafficCar>().JustCollided();
		}

		if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE)
		{
			// Hits during a blink are ignored entirely, so one crash cannot cost health twice.
			if (isCarBlinking)
			{
				return;
			}
			CAR_SPEED = DEFAULT_CAR_SPEED;
			if (incomingCollision.gameObject.tag.Equals("TrafficCar_Sedan"))
			{
				iTween.ShakePosition(gamePlayController.main3DCamera.gameObject, new Vector3(1f, 1f, 1f), 0.6f);
				GameObject incomingCar = incomingCollision.gameObject;
				collidedTrafficCar = incomingCar;
				if (incomingCar.GetComponent<trafficCar>().isThisReversed)
				{
					// Random.Range(-1, 2) on ints gives -1, 0 or 1, so the yaw offset is -20, 0 or
					// +20; reversed cars turn to 200, 180 or 160.
					iTween.RotateTo(incomingCar, new Vector3(0f, 180 - UnityEngine.Random.Range(-1, 2) * 20, 0f), 0.6f);
				}
				else
				{
					iTween.RotateTo(incomingCar, new Vector3(0f, UnityEngine.Random.Range(-1, 2) * 20, 0f), 0.6f);
				}
				incomingCar.SendMessage("StopCar", SendMessageOptions.DontRequireReceiver);
				SoundController.Static.PlayCarCrashSound();
				Vibration.Vibrate(50);
				StopCoroutine(BlinkPlayerCar());
				StartCoroutine(BlinkPlayerCar());
				// The penalty marker appears 4 units above the car that was hit.
				Vector3 penaltyPosition = new Vector3(incomingCollision.gameObject.transform.position.x, incomingCollision.gameObject.transform.position.y + 4f, incomingCollision.gameObject.transform.position.z);
				gamePlayController.ShowCollidePenalty(penaltyPosition);
				// From the full 100 health, one hit reaches zero, so the game ends here without
				// waiting for Update.
				SetHealth(-100);
				if (health <= 0)
				{
					if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE)
					{
						StartCoroutine(ShowChallengeResult());
					}
					else
					{
						EndGame(true);
					}
				}
			}
			else if (incomingCollision.gameObject.tag.Equals("Opponent"))
			{
				iTween.ShakePosition(gamePlayController.main3DCamera.gameObject, new Vector3(1f, 1f, 1f), 0.6f);
				SoundController.Static.PlayCarCrashSound();
				Vibration.Vibrate(50);
				SetHealth(-100);
				if (health <= 0)
				{
					if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE)
					{
						StartCoroutine(ShowChallengeResult());
					}
					else
					{
						EndGame(true);
					}
				}
			}
			// Returns so the other-mode traffic handling below never runs in this sub-mode.
			return;
		}

		else if (tag.Contains("TrafficCar_Sedan"))
		{
			// In other modes, any traffic contact ends the game at once, with the same steps as
			// EndGame done inline.
			rigidBody.velocity = Vector3.zero;
			CAR_SPEED = DEFAULT_CAR_SPEED;
			GamePlayController.isGameEnded = true;
			if (gameEnded != null)
			{
				gameEnded(null, null);
			}
			iTween.ShakePosition(gamePlayController.main3DCamera.gameObject, new Vector3(1f, 1f, 1f), 0.6f);
			rigidBody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
			GameObject incomingCar = incomingCollision.collider.gameObject;
			collidedTrafficCar = incomingCar;
			incomingCar.SendMessage("StopCar", SendMessageOptions.DontRequireReceiver);
			iTween.RotateTo(incomingCar, new Vector3(0f, UnityEngine.Random.Range(-1, 2) * 20, 0f), 0.6f);
			// The player car turns -25, 0 or +25 degrees of yaw.
			iTween.RotateTo(gameObject, new Vector3(0f, UnityEngine.Random.Range(-1, 2) * 25, 0f), 0.5f);
			SoundController.Static.PlayCarCrashSound();
		}
	}
	void ShowRedRedParticles()
	{
		StartCoroutine(EnableRedParticles());
	}
	/// <summary>
	/// Shows the red selection particles for 2 s.
	/// </summary>
	IEnumerator EnableRedParticles()
	{
		selectionParticlesRed.SetActive(true);
		yield return new WaitForSeconds(2f);
		selectionParticlesRed.SetActive(false);
	}
	public void ShowGreenParticles()
	{
		StartCoroutine(EnableGreenParticles());
	}
	/// <summary>
	/// Shows the green selection particles for 2 s.
	/// </summary>
	IEnumerator EnableGreenParticles()
	{
		selectionParticlesGreen.SetActive(true);
		yield return new WaitForSeconds(2f);
		selectionParticlesGreen.SetActive(false);
	}

	/// <summary>
	/// Needs collidedTrafficCar to be set; ReviveGame checks that before starting this.
	/// </summary>
	IEnumerator DeactivateAftersometime()
	{
		yield return new WaitForSeconds(0.7f);
		collidedTrafficCar.transform.localPosition = new Vector3(0f, 0f, 0f);
		collidedTrafficCar.transform.rotation = Quaternion.Euler(0, 0, 0);
		collidedTrafficCar.SetActive(false);
	}

	public void ReviveGame()
	{
		health = originalHealth;
		elapsedTime = 0f;
		rigidBody.constraints = RigidbodyConstraints.None;
		if (collidedTrafficCar != null)
		{
			// Dropping the car 999 units moves it out of the lane at once, and the coroutine
			// deactivates it 0.7 s later.
			collidedTrafficCar.transform.localPosition = new Vector3(collidedTrafficCar.transform.localPosition.x, collidedTrafficCar.transform.localPosition.y - 999f, collidedTrafficCar.transform.localPosition.z);
			StartCoroutine(DeactivateAftersometime());
		}
		transform.localRotation = Quaternion.Euler(0, 0, 0);
	}


	void FixedUpdate()
	{
		if (gamePlayController != null)
		{
			// The warp effect follows motion and is updated even while paused, because this runs
			// before the early return.
			if (rigidBody.velocity.magnitude <= 0)
			{
				if (gamePlayController.warpObject.activeSelf)
				{
					gamePlayController.warpObject.SetActive(false);
				}
			}
			else
			{
				if (!gamePlayController.warpObject.activeSelf)
				{
					gamePlayController.warpObject.SetActive(true);
				}
			}
		}
		if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
		{
			// Putting the body to sleep keeps it still while play is stopped.
			rigidBody.Sleep();
			return;
		}
		if (GeneralManager.instance.isAutoAcceleration)
		{
			// Auto acceleration forces nitrous on every step, so the car always runs at the
			// nitrous target unless the booster is on.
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
		//CODE FOR MOVING THE CAR BY BODY ROTATION
		if (GamePlayController.isNitrousOn)
		{
			// Nitrous tilts the nose up 0.25° per step for 5 steps, 1.25° in all, and the else
			// branch tilts it back one step at a time.
			if (!bodyRoatedUpwards)
			{
				carBody.Rotate(new Vector3(1f, 0f, 0f), -0.25f);
				carAccRotationCounter++;
				if (carAccRotationCounter >= 5f)
				{
					bodyRoatedUpwards = true;
					carAccRotationCounter = 5f;
				}
			}
		}
		else
		{
			if (bodyRoatedUpwards)
			{
				carBody.Rotate(new Vector3(1f, 0f, 0f), 0.25f);
				carAccRotationCounter--;
				if (carAccRotationCounter <= 0.0f)
				{
					bodyRoatedUpwards = false;
					carAccRotationCounter = 0.0f;
				}
			}
		}

		//BRAKE CODE
		if (UIControl.isBrakesOn)
		{
			// Braking pitches the other way, down to a counter of -5, and releasing returns it to
			// 0.
			if (!bodyRoatedDownwards)
			{
				carBody.Rotate(new Vector3(1f, 0f, 0f), 0.25f);
				carAccRotationCounter--;
				if (carAccRotationCounter <= -5f)
				{
					bodyRoatedDownwards = true;
					carAccRotationCounter = -5f;
				}
			}
		}
		else
		{
			if (bodyRoatedDownwards)
			{
				carBody.Rotate(new Vector3(1f, 0f, 0f), -0.25f);
				carAccRotationCounter++;
				if (carAccRotationCounter >= 0f)
				{
					bodyRoatedDownwards = false;
					carAccRotationCounter = 0f;
				}
			}
		}

		foreach (Transform wheel in wheelObjs)
		{
			// Degrees of spin per step: for example, speed 3.5 with brakeSpeed 1 gives 42°.
			wheel.Rotate(12 * currCarSpeed * brakeSpeed, 0, 0);
		}
		float moveHorizontal = GetMoveHorizontal();

		if (isPowerBoosterOn)
		{
			// PREV_CAR_SPEED is refreshed every step while the booster is on, so the Lerp keeps
			// starting from the current speed.
			PREV_CAR_SPEED = currCarSpeed;
			CAR_SPEED = POWERBOOSTER_CAR_SPEED;
		}
		else
		{
			if (GamePlayController.isNitrousOn)
			{
				// Only a change of target restarts the Lerp clock; otherwise time keeps growing
				// and the Lerp stays at its end value.
				if (CAR_SPEED != NITROUS_CAR_SPEED)
				{
					PREV_CAR_SPEED = currCarSpeed;
					CAR_SPEED = NITROUS_CAR_SPEED;
					time = 0f;
					divisionFactor = 3f;
				}
			}
			else
			{
				if (CAR_SPEED != DEFAULT_CAR_SPEED)
				{
					PREV_CAR_SPEED = currCarSpeed;
					CAR_SPEED = DEFAULT_CAR_SPEED;
					time = 0f;
					divisionFactor = 2f;
				}
			}
		}

		time += Time.deltaTime;
		// Lerp clamps t at 1: from 1 toward 3.5 with divisionFactor 3, after 1.5 s the speed is 1
		// + 2.5 × 0.5 = 2.25.
		currCarSpeed = Mathf.Lerp(PREV_CAR_SPEED, CAR_SPEED, time / divisionFactor);
		// Steering input is often several times larger, so the ±0.4 clamp saturates quickly; at
		// speed 3.5, 0.4 gives a sideways 3.5 before turnSpeed.
		float rotationZ = Mathf.Clamp(moveHorizontal, -0.4f, 0.4f);
		Vector3 velocity = new Vector3(currCarSpeed * rotationZ * 2.5f, 0f, carSpeed * currCarSpeed * brakeSpeed);
		// The road is moved by the same forward amount the car would travel.
		LevelMovement.movementForRoad = new Vector3(0f, 0f, carSpeed * currCarSpeed * brakeSpeed);
		rigidBody.velocity = velocity * turnSpeed;
		rigidBody.angularVelocity = Vector3.zero;
		// y and z are pinned to 0 and x is clamped, so the car only moves sideways; forward
		// progress exists only as road movement and distance.
		rigidBody.position = new Vector3(Mathf.Clamp(rigidBody.position.x, limits[0], limits[1]), 0.0f, 0.0f);
		GamePlayController.distanceTravelled += rigidBody.velocity.z * Time.deltaTime;


		// Lean is scaled by speed capped at 1, e.g. rotationZ 0.4 gives 4°, then smoothed at a
		// rate of 15 per second.
		float newAngle = rotationZ * 10f * (currCarSpeed > 1 ? 1 : currCarSpeed);
		oldAngle = Mathf.Lerp(oldAngle, newAngle, Time.deltaTime * 15);
		// The upper body yaws and rolls by 0.65 of the angle, and the lower body yaws by half; the
		// root rotation is reset to identity.
		Quaternion rot = Quaternion.Euler(0, oldAngle, oldAngle * 0.65f);
		carUpperBody.transform.rotation = rot;
		carLowerBody.transform.rotation = Quaternion.Euler(0, oldAngle * 0.5f, 0);
		rigidBody.rotation = Quaternion.identity;
		transform.rotation = Quaternion.identity;
		child.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.MULTIPLAYER)
		{
			// In multiplayer, the lateral x and the distance are sent every physics step.
			MultiplayerManager.instance.SendPosition(transform.position.x, GamePlayController.distanceTravelled);
		}
	}

	/// <summary>
	/// Returns steering times 4. Tilt mode (also the default when STEERING_MODE is unset) uses
	/// accelerometer x. Touch mode uses the shared inputFactor while an arrow is held; otherwise it
	/// decays that value by slotMovementFactor per call, snapping to 0 inside ±0.01 or when it
	/// crosses zero. Touch input is then scaled by 0.75 and, beyond ±0.3, nudged slightly toward
	/// ±1; e.g. 0.6 becomes 0.45, then about 1.8.
	/// </summary>
	private float GetMoveHorizontal()
	{
		float inputX = 0f;
		float _inputFactor = 0f;
		if (PlayerPrefs.GetInt("STEERING_MODE") == 0)
		{//TILT MODE
			_inputFactor = Input.acceleration.x;
			inputX = _inputFactor * 4;
		}
		else
		{//TOUCH MODE
			if (GamePlayController.isLeftArrowButtonPressed || GamePlayController.isRightArrowButtonPressed)
			{
				_inputFactor = GamePlayController.inputFactor;
			}
			else
			{
				if (GamePlayController.inputFactor != 0f)
				{
					if (GamePlayController.inputFactor < 0.01f && GamePlayController.inputFactor > -0.01f)
					{
						GamePlayController.inputFactor = 0f;
					}
					else if (GamePlayController.inputFactor < 0f)
					{
						// This changes the static GamePlayController.inputFactor, so the decay
						// runs once per physics step through FixedUpdate.
						GamePlayController.inputFactor = GamePlayController.inputFactor + GamePlayController.slotMovementFactor;
						if (GamePlayController.inputFactor >= 0f)
						{
							GamePlayController.inputFactor = 0f;
						}
					}
					else if (GamePlayController.inputFactor > 0f)
					{
						GamePlayController.inputFactor = GamePlayController.inputFactor - GamePlayController.slotMovementFactor;
						if (GamePlayController.inputFactor <= 0f)
						{
							GamePlayController.inputFactor = 0f;
						}
					}

				}
			}
			_inputFactor = GamePlayController.inputFactor * 0.75f;
			if (_inputFactor < -0.3f && _inputFactor < 0f)
			{
				_inputFactor = Mathf.Lerp(_inputFactor, -1, Time.deltaTime / 6);
			}
			else if (_inputFactor > 0.3f)
			{
				_inputFactor = Mathf.Lerp(_inputFactor, 1, Time.deltaTime / 6);
			}
			inputX = _inputFactor * 4;
		}
		return inputX;
	}
	public void switchoffmagnet()
	{
		if (switchOFFMagnetPower != null)
		{
			switchOFFMagnetPower(null, null);
		}
	}
	/// <summary>
	/// Update calls this and its counterpart every unpaused frame, so the particles and boost audio
	/// follow the speed target.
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
}
