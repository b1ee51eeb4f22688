/*
 * Drives the player's police car as a runner in which the car only moves sideways: each physics
 * step turns steering input and a blended speed into a rigidbody velocity, pins the body to the
 * road's x range, and passes the forward part to LevelMovement.movementForRoad. Static flags from
 * UIControl and GamePlayController gate play. The static CAR_SPEED is the target speed that
 * nitrous, the power booster and crashes switch between. Health is set per mode on enable and
 * drains while boosted or on dash-mode crashes. It drives the police health bar, and at zero the
 * game ends, after a failure screen in challenge modes. In multiplayer, health changes and each
 * step's position go to MultiplayerManager.
 */
using System;
using System.Collections;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;

public class PoliceAsPlayer : MonoBehaviour
{
	[HideInInspector]
	public float health;

	/// <summary>
	/// Pitch counter for carBody, kept between -5 and 5. Nitrous raises it and brakes lower it, and
	/// each unit is a quarter of a degree of tilt.
	/// </summary>
	private float carAccRotationCounter;

	public float turnSpeed;

	public float carSpeed;

	/// <summary>
	/// Target speed shared by every instance. currCarSpeed blends toward it in FixedUpdate.
	/// </summary>
	public static float CAR_SPEED = 1f;

	public float magnetPowerTime = 6f;

	public float tilt;

	/// <summary>
	/// Sideways bounds for the rigidbody: index 0 is the minimum x and index 1 the maximum.
	/// </summary>
	public float[] limits;

	public Transform carBody;

	public Transform[] wheelObjs;

	public float wheelSpeed;

	private float nextFire;

	[HideInInspector]
	public float currCarSpeed;

	private float DEFAULT_CAR_SPEED;

	public static event EventHandler gameEnded;

	public static event EventHandler switchOnMagnetPower;

	public static event EventHandler switchOFFMagnetPower;

	[HideInInspector]
	public float NITROUS_CAR_SPEED = 3.5f;

	public float POWERBOOSTER_CAR_SPEED = 5f;

	[HideInInspector]
	public bool isPowerBoosterOn;

	/// <summary>
	/// Start point of the speed blend. FixedUpdate sets it to the current speed whenever the target
	/// changes, so a new blend starts from where the car is.
	/// </summary>
	public float PREV_CAR_SPEED = PoliceAsPlayer.CAR_SPEED;

	private Transform thisTrans;

	[HideInInspector]
	public GameObject particleParent;

	/// <summary>
	/// Copy of this car's position, refreshed each physics step while play runs.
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

	/// <summary>
	/// Length in seconds of the speed blend: 3 toward nitrous, 2 back to default.
	/// </summary>
	private float divisionFactor = 2f;

	[HideInInspector]
	public GamePlayController gamePlayController;

	[HideInInspector]
	public Rigidbody rigidBody;

	public GameObject sedan;

	public bool isThisPoliceCar;

	public GameObject flashLight;

	private float originalHealth;

	public GameObject selectionParticlesGreen;

	public GameObject selectionParticlesRed;

	private float elapsedTime;

	private bool isHealthBarBlinking;

	/// <summary>
	/// While true, OnCollisionEnter ignores crashes in coin and dash modes, so one blink cannot be
	/// stacked by repeated contacts.
	/// </summary>
	public bool isCarBlinking;

	private GameObject collidedTrafficCar;

	/// <summary>
	/// Seconds since the current speed blend began.
	/// </summary>
	private float time;

	/// <summary>
	/// Smoothed yaw of the sedan model, eased toward the steering angle every step.
	/// </summary>
	private float oldAngle;

	private void OnEnable()
	{
		selectionParticlesGreen.SetActive(false);
		selectionParticlesRed.SetActive(false);
		rigidBody = GetComponent<Rigidbody>();
		child = GameObject.Find("Child").transform;
		// Scales the tilt factor by 2.5 each time the car is enabled.
		tilt = tilt * 2f * 1.25f;
		thisTrans = transform;
		mainCamera = Camera.main;
		Transform[] componentsInChildren = base.gameObject.GetComponentsInChildren<Transform>();
		// If several children have "Effect" in the name, the last one found becomes the nitrous
		// particle root.
		foreach (Transform transform in componentsInChildren)
		{
			if (transform.name.Contains("Effect"))
			{
				particleParent = transform.gameObject;
			}
		}
		// Each enable restarts at the default speed, with no blend pending.
		CAR_SPEED = DEFAULT_CAR_SPEED;
		PREV_CAR_SPEED = CAR_SPEED;
		camScript = Camera.main.GetComponent<carCamera>();
		camScript.targetTrans = thisTrans;
		Transform[] componentsInChildren2 = GetComponentsInChildren<Transform>();
		foreach (Transform transform2 in componentsInChildren2)
		{
			if (transform2.name.Contains("Shadow"))
			{
				Debug.Log(transform2.name);
				UnityEngine.Object.Destroy(transform2.gameObject);
			}
		}
		GamePlayController.distanceTravelled = 0f;
		if (isThisPoliceCar)
		{
			StartCoroutine(FlashLights());
		}
		// Starting health depends on the mode. In challenge modes the bet is charged here, on every
		// enable: 1000 coins for 200 health, 1500 for 350, 2000 for 500. Multiplayer starts at 100,
		// and a bet made on its bet screen is charged the same way. Other modes do not set health
		// here.
		if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.MULTIPLAYER)
		{
			health = 100f;
			originalHealth = 100f;
		}
		// MULTIPLAYER matches both this block and the one above, so a bet overrides its 100
		// health.
		if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.MULTIPLAYER)
		{
			if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_1000)
			{
				health = 200f;
				originalHealth = 200f;
				GeneralManager.instance.SetTotalCoins(GeneralManager.instance.GetTotalCoins() - 1000);
				GoogleAnalyticsV4.instance.LogResourceEvent(GAResourceFlowType.Sink, "ChallengeModeBet", "BetPoliceAsPlayer_NOVICE", "Coins", 1000f);
			}
			else if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_1500)
			{
				health = 350f;
				originalHealth = 350f;
				GeneralManager.instance.SetTotalCoins(GeneralManager.instance.GetTotalCoins() - 1500);
				GoogleAnalyticsV4.instance.LogResourceEvent(GAResourceFlowType.Sink, "ChallengeModeBet", "BetPoliceAsPlayer_SEMIPRO", "Coins", 1500f);
			}
			else if (GeneralManager.instance.currentBetAmount == GeneralManager.BET_AMOUNT.BET_AMOUNT_2000)
			{
				health = 500f;
				originalHealth = 500f;
				GeneralManager.instance.SetTotalCoins(GeneralManager.instance.GetTotalCoins() - 2000);
				GoogleAnalyticsV4.instance.LogResourceEvent(GAResourceFlowType.Sink, "ChallengeModeBet", "BetPoliceAsPlayer_PRO", "Coins", 2000f);
			}
		}
		// gamePlayController is not looked up here, so the panel only shows if it was assigned
		// before enabling.
		if (gamePlayController != null)
		{
			gamePlayController.healthBarPolicePanel.SetActive(true);
		}
	}

	private IEnumerator FlashLights()
	{
		// Toggles the light with a half-second period: a quarter second off, then a quarter second
		// on.
		while (base.gameObject.activeSelf)
		{
			yield return new WaitForSeconds(0.25f);
			flashLight.SetActive(true);
			yield return new WaitForSeconds(0.25f);
			flashLight.SetActive(false);
		}
	}

	private void ShowRedRedParticles()
	{
		StartCoroutine(EnableRedParticles());
	}

	/// <summary>
	/// Shows the red selection particles for two seconds. Overlapping calls each turn them off
	/// after their own two seconds.
	/// </summary>
	private IEnumerator EnableRedParticles()
	{
		selectionParticlesRed.SetActive(true);
		yield return new WaitForSeconds(2f);
		selectionParticlesRed.SetActive(false);
	}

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

	private void Awake()
	{
		base.name = "PlayerCar";
		// A missing key counts as 1, so auto acceleration is on by default. FixedUpdate then keeps
		// isNitrousOn true every step.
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
		// Nothing drains or ends while counting down, paused or already ended. Ending sets
		// isGameEnded, so the zero-health branch below runs once.
		if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
		{
			return;
		}
		if (CAR_SPEED == DEFAULT_CAR_SPEED)
		{
			hideNitrousParticle();
		}
		else
		{
			showNitrousParticle();
		}
		if (health >= 0f)
		{
			// Health drops only while the target speed differs from default. With a booster or
			// nitrous held, a 200-health car loses one point per second and lasts about 200
			// seconds.
			if (CAR_SPEED != DEFAULT_CAR_SPEED)
			{
				elapsedTime += Time.deltaTime;
			}
			if (elapsedTime >= 1f)
			{
				health -= 1f;
				SendHealth();
				elapsedTime = 0f;
			}
			// Bar fraction of the starting health. For example, 150 of 200 fills 0.75.
			gamePlayController.healthFillbar_Police.fillAmount = health / originalHealth;
		}
		if (health <= 20f)
		{
			if (!isHealthBarBlinking)
			{
				isHealthBarBlinking = true;
				// Started and stopped by name so that Update and OnDisable can stop it with
				// StopCoroutine(string).
				StartCoroutine("BlinkHealthBar");
			}
		}
		else if (isHealthBarBlinking)
		{
			StopCoroutine("BlinkHealthBar");
			gamePlayController.healthBarPolicePanel.SetActive(true);
			isHealthBarBlinking = false;
		}
		if (!(health <= 0f))
		{
			return;
		}
		if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE)
		{
			StartCoroutine(ShowChallengeResult());
		}
		else
		{
			EndGame();
			Debug.LogError("EndGame");
		}
	}

	/// <summary>
	/// The challenge-failed panel shows for three seconds before EndGame, which hides it again.
	/// </summary>
	private IEnumerator ShowChallengeResult()
	{
		// Set before the wait so that Update and collisions stop at once.
		GamePlayController.isGameEnded = true;
		gamePlayController.challengeModeResult.SetActive(true);
		gamePlayController.isGameWon = false;
		gamePlayController.challengeModeResultText.text = "Challenge Failed";
		GoogleAnalyticsV4.instance.LogEvent("ChallengeModeResult:Challenge Failed");
		gamePlayController.challengeModeResultText.color = Color.red;
		gamePlayController.challengeModeRewardText.text = "Reward - 0";
		yield return new WaitForSeconds(3f);
		EndGame();
	}

	/// <summary>
	/// Stops the car, raises gameEnded with null sender and args, shakes the 3D camera for 0.6
	/// seconds and freezes the rigidbody in place.
	/// </summary>
	public void EndGame()
	{
		rigidBody.velocity = Vector3.zero;
		CAR_SPEED = DEFAULT_CAR_SPEED;
		GamePlayController.isGameEnded = true;
		if (PoliceAsPlayer.gameEnded != null)
		{
			PoliceAsPlayer.gameEnded(null, null);
		}
		iTween.ShakePosition(gamePlayController.main3DCamera.gameObject, new Vector3(1f, 1f, 1f), 0.6f);
		rigidBody.constraints = RigidbodyConstraints.FreezeAll;
		gamePlayController.challengeModeResult.SetActive(false);
	}

	private void OnDisable()
	{
		StopCoroutine("BlinkHealthBar");
		isHealthBarBlinking = false;
	}

	/// <summary>
	/// For ten seconds the booster sets the booster speed as the target each step and turns off
	/// collision detection. The use counter rises once per call.
	/// </summary>
	public IEnumerator EnablePowerBooster()
	{
		DataManager.instance.SetNumberOfPowerBoosterUsed(DataManager.instance.GetNumberOfPowerBoosterUsed() + 1);
		isPowerBoosterOn = true;
		rigidBody.detectCollisions = false;
		yield return new WaitForSeconds(10f);
		isPowerBoosterOn = false;
		rigidBody.detectCollisions = true;
	}

	private void OnCollisionExit(Collision incomingCollision)
	{
	}

	/// <summary>
	/// Freezes rotation for one second, then clears every constraint, including a FreezeAll left by
	/// EndGame.
	/// </summary>
	private IEnumerator TakeCareOfRotation()
	{
		rigidBody.constraints = RigidbodyConstraints.FreezeRotation;
		yield return new WaitForSeconds(1f);
		rigidBody.constraints = RigidbodyConstraints.None;
	}

	private IEnumerator BlinkHealthBar()
	{
		while (isHealthBarBlinking)
		{
			yield return new WaitForSeconds(0.5f);
			gamePlayController.healthBarPolicePanel.SetActive(false);
			yield return new WaitForSeconds(0.5f);
			gamePlayController.healthBarPolicePanel.SetActive(true);
			// Red particles repeat once a second while the bar blinks.
			ShowRedRedParticles();
		}
		yield return null;
	}

	private void OnTriggerEnter(Collider c)
	{
		if (UIControl.isCountdownGoingOn || UIControl.isGamePaused)
		{
			return;
		}
		// Cones, drums and hay bundles are matched by name and counted, and each one's
		// MissionObject is told to throw it out. A name with several matches triggers each match.
		if (c.gameObject.name.Contains("Cone"))
		{
			Debug.Log("cone foind");
			DataManager.instance.SetNumberOfConesHit(DataManager.instance.GetNumberOfConesHit() + 1);
			c.gameObject.GetComponent<MissionObject>().EnableThrowOut();
		}
		if (c.gameObject.name.Contains("WoodenDrum"))
		{
			Debug.Log("cone foind");
			c.gameObject.GetComponent<MissionObject>().EnableThrowOut();
			DataManager.instance.SetNumberOfDrumsHit(DataManager.instance.GetNumberOfDrumsHit() + 1);
		}
		if (c.gameObject.name.Contains("HayBundle"))
		{
			Debug.Log("haybundle foind");
			c.gameObject.GetComponent<MissionObject>().EnableThrowOut();
			DataManager.instance.SetNumberOfHaybundlesRemoved(DataManager.instance.GetNumberOfHaybundlesRemoved() + 1);
		}
		// Coins are matched by tag, not by name. They fly to a fixed offset from the car and count
		// only in coin mode.
		if (c.tag.Contains("coin"))
		{
			coinControl component = c.gameObject.GetComponent<coinControl>();
			component.moveToPlayer = true;
			component.coinTarget = thisTrans.position + new Vector3(-160f, 50f, 250f);
			if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.COIN_MODE)
			{
				DataManager.instance.SetNumberOfCoinsHit(DataManager.instance.GetNumberOfCoinsHit() + 1);
			}
		}
		else if (!c.GetComponent<Collider>().name.Contains("Magnet"))
		{
			if (c.GetComponent<Collider>().name.Contains("InstantNitrous"))
			{
				UnityEngine.Object.Destroy(c.gameObject);
			}
		}
	}

	private void EndMagnetPower()
	{
	}

	/// <summary>
	/// Same stop as EndGame but without the camera shake or hiding the challenge result panel.
	/// </summary>
	public void TimeUp()
	{
		rigidBody.velocity = Vector3.zero;
		CAR_SPEED = DEFAULT_CAR_SPEED;
		GamePlayController.isGameEnded = true;
		if (PoliceAsPlayer.gameEnded != null)
		{
			PoliceAsPlayer.gameEnded(null, null);
		}
		rigidBody.constraints = RigidbodyConstraints.FreezeAll;
	}

	/// <summary>
	/// Hides and shows the sedan four times at 0.025-second steps, 0.2 seconds in all. Collisions
	/// stay off for that time, then the car eases back to zero rotation over 0.6 seconds.
	/// </summary>
	public IEnumerator BlinkPlayerCar()
	{
		isCarBlinking = true;
		float delay = 0.025f;
		Vector3 vector = new Vector3(0f, 0f, 0f);
		rigidBody.detectCollisions = false;
		transform.localRotation = Quaternion.Euler(vector);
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
		transform.localRotation = Quaternion.Euler(vector);
		iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, 0f), 0.6f);
		yield return null;
	}

	/// <summary>
	/// Longer variant after a revive: six hide-show cycles at 0.1 seconds, 1.2 seconds without
	/// collisions.
	/// </summary>
	public IEnumerator BlinkPlayerCarAfterRevive()
	{
		isCarBlinking = true;
		float delay = 0.1f;
		Vector3 vector = new Vector3(0f, 0f, 0f);
		rigidBody.detectCollisions = false;
		transform.localRotation = Quaternion.Euler(vector);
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
		transform.localRotation = Quaternion.Euler(vector);
		iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, 0f), 0.6f);
		yield return null;
	}

	/// <summary>
	/// Adds heal, which may be negative, then clamps health to the range 0 to originalHealth before
	/// sending it. At 10 health, SetHealth(-15) gives 0.
	/// </summary>
	public void SetHealth(int heal)
	{
		health += heal;
		if (health > originalHealth)
		{
			health = originalHealth;
		}
		else if (health < 0f)
		{
			health = 0f;
		}
		SendHealth();
	}

	/// <summary>
	/// In multiplayer the other host gets 'H' and the health as a share of the starting health, so
	/// a stake's 200 sends 100. Outside a room nothing is sent.
	/// </summary>
	private void SendHealth()
	{
		byte[] data = new byte[2];
		data[0] = (byte)'H';
		// The share is cast to a byte, so 175 of 350 sends 50.
		data[1] = (byte)(health / originalHealth * 100f);
		MultiplayerManager.instance.SendData(data);
	}

	private void OnCollisionEnter(Collision incomingCollision)
	{
		if (!UIControl.isCountdownGoingOn && !UIControl.isGamePaused && !GamePlayController.isGameEnded)
		{
			// Outside dash, 1v1 and multiplayer, isJustCollided skips repeated contacts with the
			// same traffic car.
			if (MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE && MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE && MainMenuNew.currentSubGameMode != MainMenuNew.SubGameMode.MULTIPLAYER && incomingCollision.gameObject.GetComponent<trafficCar>() != null && incomingCollision.gameObject.GetComponent<trafficCar>().isJustCollided)
			{
				return;
			}
			string tag = incomingCollision.collider.tag;
			// Marks the traffic car so that the check above skips it on later contacts in the
			// modes that use it.
			if (tag.Contains("TrafficCar_Sedan"))
			{
				incomingCollision.gameObject.GetComponent<trafficCar>().JustCollided();
			}
			// In multiplayer a crash does nothing beyond that mark.
			if (!(MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.MULTIPLAYER))
			{
				// In coin mode any collision, not only with traffic, costs the current boost:
				// speed resets, the hit car turns and stops, and a penalty popup shows 4 units
				// above it. No health is lost.
				if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.COIN_MODE)
				{
					if (isCarBlinking)
					{
						return;
					}
					CAR_SPEED = DEFAULT_CAR_SPEED;
					iTween.ShakePosition(gamePlayController.main3DCamera.gameObject, new Vector3(1f, 1f, 1f), 0.6f);
					GameObject gameObject = incomingCollision.gameObject;
					collidedTrafficCar = gameObject;
					if (gameObject.GetComponent<trafficCar>().isThisReversed)
					{
						// Random.Range(-1, 2) on integers gives -1, 0 or 1, so the car swings by
						// -20, 0 or 20 degrees around its 180-degree heading.
						iTween.RotateTo(gameObject, new Vector3(0f, 180 - UnityEngine.Random.Range(-1, 2) * 20, 0f), 0.6f);
					}
					else
					{
						iTween.RotateTo(gameObject, new Vector3(0f, UnityEngine.Random.Range(-1, 2) * 20, 0f), 0.6f);
					}
					gameObject.SendMessage("StopCar", SendMessageOptions.DontRequireReceiver);
					SoundController.Static.PlayCarCrashSound();
					Vibration.Vibrate(50L);
					StopCoroutine(BlinkPlayerCar());
					StartCoroutine(BlinkPlayerCar());
					Vector3 position = new Vector3(incomingCollision.gameObject.transform.position.x, incomingCollision.gameObject.transform.position.y + 4f, incomingCollision.gameObject.transform.position.z);
					gamePlayController.ShowCollidePenalty(position);
				}
				else if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE)
				{
					Debug.Log("CollodingTag:" + incomingCollision.gameObject.tag);
					if (isCarBlinking)
					{
						return;
					}
					// Any collision resets the target speed here, even when the tag check below
					// fails.
					CAR_SPEED = DEFAULT_CAR_SPEED;
					// Dash modes need the tag to equal TrafficCar_Sedan exactly. Each hit costs 15
					// health, so 200 health lasts 13 hits: the 14th goes to -10, which is clamped
					// to 0.
					if (incomingCollision.gameObject.tag.Equals("TrafficCar_Sedan"))
					{
						iTween.ShakePosition(gamePlayController.main3DCamera.gameObject, new Vector3(1f, 1f, 1f), 0.6f);
						GameObject gameObject2 = incomingCollision.gameObject;
						collidedTrafficCar = gameObject2;
						if (gameObject2.GetComponent<trafficCar>().isThisReversed)
						{
							iTween.RotateTo(gameObject2, new Vector3(0f, 180 - UnityEngine.Random.Range(-1, 2) * 20, 0f), 0.6f);
						}
						else
						{
							iTween.RotateTo(gameObject2, new Vector3(0f, UnityEngine.Random.Range(-1, 2) * 20, 0f), 0.6f);
						}
						gameObject2.SendMessage("StopCar", SendMessageOptions.DontRequireReceiver);
						SoundController.Static.PlayCarCrashSound();
						Vibration.Vibrate(50L);
						StopCoroutine(BlinkPlayerCar());
						StartCoroutine(BlinkPlayerCar());
						Vector3 position2 = new Vector3(incomingCollision.gameObject.transform.position.x, incomingCollision.gameObject.transform.position.y + 4f, incomingCollision.gameObject.transform.position.z);
						gamePlayController.ShowCollidePenalty(position2);
						SetHealth(-15);
						ShowRedRedParticles();
						if (health <= 0f)
						{
							if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DASH_MODE)
							{
								StartCoroutine(ShowChallengeResult());
							}
							else
							{
								EndGame();
							}
						}
					}
				}
				else if (tag.Contains("TrafficCar_Sedan"))
				{
					rigidBody.velocity = Vector3.zero;
					CAR_SPEED = DEFAULT_CAR_SPEED;
					GamePlayController.isGameEnded = true;
					if (PoliceAsPlayer.gameEnded != null)
					{
						PoliceAsPlayer.gameEnded(null, null);
					}
					iTween.ShakePosition(gamePlayController.main3DCamera.gameObject, new Vector3(1f, 1f, 1f), 0.6f);
					rigidBody.constraints = RigidbodyConstraints.FreezeAll;
					GameObject gameObject3 = incomingCollision.collider.gameObject;
					collidedTrafficCar = gameObject3;
					gameObject3.SendMessage("StopCar", SendMessageOptions.DontRequireReceiver);
					iTween.RotateTo(gameObject3, new Vector3(0f, UnityEngine.Random.Range(-1, 2) * 20, 0f), 0.6f);
					iTween.RotateTo(base.gameObject, new Vector3(0f, UnityEngine.Random.Range(-1, 2) * 25, 0f), 0.5f);
					SoundController.Static.PlayCarCrashSound();
				}
			}
		}
	}

	/// <summary>
	/// After 0.7 seconds, moves the last hit car back to its parent's origin, clears its rotation
	/// and deactivates it.
	/// </summary>
	private IEnumerator DeactivateAftersometime()
	{
		yield return new WaitForSeconds(0.7f);
		if (collidedTrafficCar != null)
		{
			collidedTrafficCar.transform.localPosition = new Vector3(0f, 0f, 0f);
			collidedTrafficCar.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			collidedTrafficCar.SetActive(false);
		}
	}

	/// <summary>
	/// Restores full health and clears the boost timer and all rigidbody constraints. The last hit
	/// car is first dropped 999 units so it cannot touch the car again before
	/// DeactivateAftersometime hides it.
	/// </summary>
	public void ReviveGame()
	{
		health = originalHealth;
		elapsedTime = 0f;
		rigidBody.constraints = RigidbodyConstraints.None;
		if (collidedTrafficCar != null)
		{
			collidedTrafficCar.transform.localPosition = new Vector3(collidedTrafficCar.transform.localPosition.x, collidedTrafficCar.transform.localPosition.y - 999f, collidedTrafficCar.transform.localPosition.z);
		}
		StartCoroutine(DeactivateAftersometime());
		base.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
	}

	private void FixedUpdate()
	{
		// The warp effect follows motion and runs before the pause check, so it still updates
		// while play is stopped.
		if (gamePlayController != null)
		{
			if (rigidBody.velocity.magnitude <= 0f)
			{
				if (gamePlayController.warpObject.activeSelf)
				{
					gamePlayController.warpObject.SetActive(false);
				}
			}
			else if (!gamePlayController.warpObject.activeSelf)
			{
				gamePlayController.warpObject.SetActive(true);
			}
		}
		if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
		{
			rigidBody.Sleep();
			return;
		}
		if (GeneralManager.instance.isAutoAcceleration)
		{
			GamePlayController.isNitrousOn = true;
		}
		thisPosition = thisTrans.position;
		if (UIControl.isBrakesOn)
		{
			// Brakes cut 0.02 per step down to 0.1, and releasing adds 0.02 per step up to 1.
			// Either way takes about 45 steps.
			if (brakeSpeed >= 0.1f)
			{
				brakeSpeed -= 0.02f;
			}
			else
			{
				brakeSpeed = 0.1f;
			}
		}
		else if (brakeSpeed < 1f)
		{
			brakeSpeed += 0.02f;
		}
		else
		{
			brakeSpeed = 1f;
		}
		// Nitrous pitches the body up a quarter degree per step until the counter reaches 5 (1.25
		// degrees). Dropping nitrous reverses it.
		if (GamePlayController.isNitrousOn)
		{
			if (!bodyRoatedUpwards)
			{
				carBody.Rotate(new Vector3(1f, 0f, 0f), -0.25f);
				carAccRotationCounter += 1f;
				if (carAccRotationCounter >= 5f)
				{
					bodyRoatedUpwards = true;
					carAccRotationCounter = 5f;
				}
			}
		}
		else if (bodyRoatedUpwards)
		{
			carBody.Rotate(new Vector3(1f, 0f, 0f), 0.25f);
			carAccRotationCounter -= 1f;
			if (carAccRotationCounter <= 0f)
			{
				bodyRoatedUpwards = false;
				carAccRotationCounter = 0f;
			}
		}
		// Brakes pitch the body the other way, using the same counter, down to -5.
		if (UIControl.isBrakesOn)
		{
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
		Transform[] array = wheelObjs;
		foreach (Transform transform in array)
		{
			// Wheel spin scales with blended speed and brake factor, 8 degrees per unit per step.
			transform.Rotate(8f * currCarSpeed * brakeSpeed, 0f, 0f);
		}
		float moveHorizontal = GetMoveHorizontal();
		// While boosted, the start point follows the current speed each step and time is not
		// reset, so the blend keeps the fraction already reached.
		if (isPowerBoosterOn)
		{
			PREV_CAR_SPEED = currCarSpeed;
			CAR_SPEED = POWERBOOSTER_CAR_SPEED;
		}
		else if (GamePlayController.isNitrousOn)
		{
			// Nitrous restarts the blend only when the target first changes, giving a 3-second
			// ramp. For example, from 1 to 3.5 the speed is 2.25 after 1.5 seconds.
			if (CAR_SPEED != NITROUS_CAR_SPEED)
			{
				PREV_CAR_SPEED = currCarSpeed;
				CAR_SPEED = NITROUS_CAR_SPEED;
				time = 0f;
				divisionFactor = 3f;
			}
		}
		else if (CAR_SPEED != DEFAULT_CAR_SPEED)
		{
			PREV_CAR_SPEED = currCarSpeed;
			CAR_SPEED = DEFAULT_CAR_SPEED;
			time = 0f;
			divisionFactor = 2f;
		}
		time += Time.deltaTime;
		// Once time passes divisionFactor, Lerp clamps and the speed stays at the target.
		currCarSpeed = Mathf.Lerp(PREV_CAR_SPEED, CAR_SPEED, time / divisionFactor);
		// Steering is capped at ±0.4, and GetMoveHorizontal multiplies by 4, so any raw input
		// beyond ±0.1 gives full sideways speed.
		float x = Mathf.Clamp(moveHorizontal, -0.4f, 0.4f);
		Vector3 vector = new Vector3(currCarSpeed * x * 2.5f, 0f, carSpeed * currCarSpeed * brakeSpeed);
		// The road receives the forward speed without the turnSpeed factor. The car's own forward
		// motion is then discarded by pinning z to 0 below.
		LevelMovement.movementForRoad = new Vector3(0f, 0f, carSpeed * currCarSpeed * brakeSpeed);
		rigidBody.velocity = vector * turnSpeed;
		rigidBody.angularVelocity = Vector3.zero;
		// Clamps x to the limits and forces y and z to 0, so the car only slides sideways.
		rigidBody.position = new Vector3(Mathf.Clamp(rigidBody.position.x, limits[0], limits[1]), 0f, 0f);
		// Distance is taken from the velocity before the position pin, so it still counts forward
		// motion.
		GamePlayController.distanceTravelled += rigidBody.velocity.z * Time.deltaTime;
		// Visual yaw is up to 10 degrees per unit of steering, cut when speed is below 1. At x =
		// 0.4 and full speed, the sedan yaws 4 degrees and rolls 2.6.
		float num = x * 10f * ((!(currCarSpeed > 1f)) ? currCarSpeed : 1f);
		oldAngle = Mathf.Lerp(oldAngle, num, Time.deltaTime * 15f);
		Quaternion quaternion = Quaternion.Euler(0f, oldAngle, oldAngle * 0.65f);
		sedan.transform.rotation = quaternion;
		// The root never rotates. Only the sedan model shows steering.
		rigidBody.rotation = Quaternion.identity;
		transform.rotation = Quaternion.identity;
		child.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.MULTIPLAYER)
		{
			MultiplayerManager.instance.SendPosition(transform.position.x, GamePlayController.distanceTravelled);
		}
	}

	/// <summary>
	/// Tilt mode (STEERING_MODE 0, or unset) reads the accelerometer. Button mode uses
	/// GamePlayController.inputFactor scaled by 0.75.
	/// </summary>
	private float GetMoveHorizontal()
	{
		float result = 0f;
		float num = 0f;
		if (PlayerPrefs.GetInt("STEERING_MODE") == 0)
		{
			num = Input.acceleration.x;
		}
		else
		{
			// With no arrow held, inputFactor moves back toward zero by slotMovementFactor per
			// call, snapping to zero within ±0.01 or when it crosses zero.
			if (GamePlayController.isLeftArrowButtonPressed || GamePlayController.isRightArrowButtonPressed)
			{
				num = GamePlayController.inputFactor;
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
			num = GamePlayController.inputFactor * 0.75f;
		}
		// Values beyond ±0.3 are pushed slightly further toward ±1 by Time.deltaTime/6 per call.
		if (num < -0.3f && num < 0f)
		{
			num = Mathf.Lerp(num, -1f, Time.deltaTime / 6f);
		}
		else if (num > 0.3f)
		{
			num = Mathf.Lerp(num, 1f, Time.deltaTime / 6f);
		}
		// For example, inputFactor 0.2 gives 0.15 and then 0.6, which FixedUpdate clamps to 0.4.
		result = num * 4f;
		return result;
	}

	/// <summary>
	/// Raises switchOFFMagnetPower with null sender and args for any listeners.
	/// </summary>
	public void switchoffmagnet()
	{
		if (PoliceAsPlayer.switchOFFMagnetPower != null)
		{
			PoliceAsPlayer.switchOFFMagnetPower(null, null);
		}
	}

	/// <summary>
	/// Called every frame while the target speed differs from default: shows the particle root, if
	/// one was found, and enables the boost sound.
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
