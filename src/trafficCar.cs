/*
 * Runs one traffic car. FixedUpdate pushes it forward at trafficCarSpeed scaled by brakeSpeed.
 * Update freezes it during countdown, pause or game end, deactivates it once it falls behind the
 * player, and slides it sideways during a lane change. OnEnable resets all state and rolls a new
 * speed and colour on every activation. Every 2 seconds a coroutine calls InitiateChangeTrack,
 * which may arm a change. Update then calls ChangeTrack to pick a distance and direction, moves
 * the car, and hands off to TrackChangeOver, which clears the state 2 seconds later.
 */
using UnityEngine;
using System.Collections;

public class trafficCar : MonoBehaviour
{

	public enum TrackChageDir { GOING_LEFT, GOING_RIGHT, NONE };

	/// <summary>
	/// Lane-change direction; it stays NONE when no side has room, and Update then ends the change
	/// at once.
	/// </summary>
	TrackChageDir dir;
	/// <summary>
	/// Armed by InitiateChangeTrack and disarmed by TrackChangeOver; Update only works on lane
	/// changes while this is true.
	/// </summary>
	[HideInInspector]
	bool isAbleToTrackChange = false;
	[HideInInspector]
	public bool isChangingTrack;
	/// <summary>
	/// trackChangeDistance grows by 0.2 each frame until it reaches TOTAL_TRACK_CHANGE_DISTANCE,
	/// which ChangeTrack rolls as an int from 5 to 14.
	/// </summary>
	[HideInInspector]
	float trackChangeDistance = 0, TOTAL_TRACK_CHANGE_DISTANCE = 0;
	/// <summary>
	/// dist is how far behind the player's z the car may fall before it is deactivated; OnEnable
	/// sets it to 100 or 300.
	/// </summary>
	float turnSpeed = 20, speed, dist = 100f;

	public Transform[] wheelObjs;
	public float wheelTurnSpeed;
	/// <summary>
	/// Each physics step subtracts BRAKE_SPEED_REDUCE_FACTOR from brakeSpeed while braking.
	/// </summary>
	float trafficCarSpeed, BRAKE_SPEED_REDUCE_FACTOR = 0.3f;
	[HideInInspector]
	public bool isThisReversed;

	float trafficCarWheelSpeed;
	[HideInInspector]
	public bool isJustCollided;
	Rigidbody rigidBody;

	[HideInInspector]
	public bool isAmmoCollided;
	bool isExplosionForceApplied;

	#region ColorSettings

	public bool isColorChangeable = false;
	/// <summary>
	/// Channels are given as 0–255 and divided by 255 into Unity's 0–1 range.
	/// </summary>
	Color[] colorOptions = {new Color (145.0f / 255.0f, 36.0f / 255.0f, 33.0f / 255.0f),
		new Color (1, 210.0f / 255.0f, 13.0f / 255.0f),
		new Color (57.0f / 255.0f, 100.0f / 255.0f, 123.0f / 255.0f),
		new Color (118.0f / 255.0f, 106.0f / 255.0f, 81.0f / 255.0f),
		new Color (156.0f / 255.0f, 157.0f / 255.0f, 162.0f / 255.0f),
		new Color (184.0f / 255.0f, 143.0f / 255.0f, 105.0f / 255.0f),
		new Color (137.0f / 255.0f, 185.0f / 255.0f, 13.0f / 255.0f),
		new Color (187.0f / 255.0f, 73.0f / 255.0f, 69.0f / 255.0f)
	};

	public MeshRenderer bodyMeshrender;
	#endregion ColorSettings

	public bool ChangeTyresRotationAngle = false;

	bool justOnce;

	/// <summary>
	/// Started and stopped by name, because StopCoroutine(string) only stops coroutines that were
	/// started with a string.
	/// </summary>
	IEnumerator PeriodicTrackChange ()
	{
		while (true) {
			yield return new WaitForSeconds (2f);
			InitiateChangeTrack (false);
		}

	}

	void Start ()
	{
		// OnEnable has already started it on this first activation.
		StopCoroutine ("PeriodicTrackChange");
		StartCoroutine ("PeriodicTrackChange");
		isChangingTrack = false;
		// Positions are frozen and gravity is off, so the car is moved only by the transform
		// writes in Update and FixedUpdate.
		gameObject.AddComponent<Rigidbody> ();
		rigidBody = gameObject.GetComponent<Rigidbody> ();
		rigidBody.constraints = RigidbodyConstraints.FreezePositionX
		| RigidbodyConstraints.FreezePositionY
		| RigidbodyConstraints.FreezePositionZ;
		rigidBody.useGravity = false;
		rigidBody.freezeRotation = true;
	}


	public void JustCollided ()
	{
		Debug.LogError ("JustCollided");
		// Calls that overlap share one flag. With calls at 0 s and 1 s, the first coroutine clears
		// the flag at 1.5 s, not 2.5 s.
		StartCoroutine (EnableJustCollided ());
	}

	IEnumerator EnableJustCollided ()
	{
		isJustCollided = true;
		yield return new WaitForSeconds (1.5f);
		isJustCollided = false;
	}

	public void ShowOvertakeReward ()
	{
	}



	void OnDisable ()
	{
		StopCoroutine ("PeriodicTrackChange");
	}

	void OnEnable ()
	{
		// rigidBody is still null on the first activation, because OnEnable runs before Start.
		if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.CHALLENGE_MODE) {
			dist = 300f;
		} else {
			dist = 100f;
		}
		// The int overload gives a value from 100 to 399.
		speed = Random.Range (100, 400);
		myTransform = transform;
		isJustCollided = false;
		// Cars in these modes get a fixed 200 speed, and the same list makes InitiateChangeTrack
		// return early, so they never change lane.
		if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_CHASE_MODE_RACE_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.MULTIPLAYER || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE) {
			speed = 200f;
			trafficCarSpeed = 200f;
		} else {
			trafficCarSpeed = speed;
		}

		trafficCarWheelSpeed = wheelTurnSpeed;
		isBrakesOn = false;
		// A brakeSpeed of 1 means full speed.
		brakeSpeed = 1;
		StopCoroutine ("PeriodicTrackChange");
		StartCoroutine ("PeriodicTrackChange");
		isChangingTrack = false;
		trackChangeDistance = 0;
		isAbleToTrackChange = false;
		dir = TrackChageDir.NONE;
		isAmmoCollided = false;
		isExplosionForceApplied = false;

		if (rigidBody != null)
			rigidBody.useGravity = false;

		if (isColorChangeable) {
			int randomColor = Random.Range (0, colorOptions.Length);
			// Renderer.materials returns per-renderer instances, so only this car's colour
			// changes.
			bodyMeshrender.materials [0].color = colorOptions [randomColor];
		}
	}

	void ChangeTrack ()
	{
		if (speed <= 0)
			return;
		if (!isChangingTrack) {
			TOTAL_TRACK_CHANGE_DISTANCE = Random.Range (5, 15);
			// On a one-way road the car may use the whole span from -27 to 27. At x=20 with
			// distance 10, going right would reach 30, so it goes left to 10.
			if (MainMenuNew.currentWayMode == MainMenuNew.WAY.ONE_WAY) {
				bool toRight = false;
				bool toLeft = false;

				if (transform.localPosition.x + TOTAL_TRACK_CHANGE_DISTANCE <= 27) {
					toRight = true;
				}
				if (transform.localPosition.x - TOTAL_TRACK_CHANGE_DISTANCE >= -27) {
					toLeft = true;
				}
				if (toRight && toLeft) {
					int randomDir = Random.Range (1, 1000);
					if (randomDir < 500) {
						dir = TrackChageDir.GOING_RIGHT;
					} else {
						dir = TrackChageDir.GOING_LEFT;
					}
				} else if (toRight && !toLeft)
					dir = TrackChageDir.GOING_RIGHT;
				else if (!toRight && toLeft)
					dir = TrackChageDir.GOING_LEFT;

				isChangingTrack = true;
				trackChangeDistance = 0;
			} else if (MainMenuNew.currentWayMode == MainMenuNew.WAY.TWO_WAY) {
				// On a two-way road the car stays in its half, -27..-6 or 6..27. At x=-20 with
				// distance 10 it goes right to -10. At x=-10 it goes left, because 0 is not below
				// -6. At x exactly 0, dir is NONE.
				if (transform.localPosition.x < 0) {
					if (transform.localPosition.x + TOTAL_TRACK_CHANGE_DISTANCE < -6) {
						dir = TrackChageDir.GOING_RIGHT;
					} else if (transform.localPosition.x - TOTAL_TRACK_CHANGE_DISTANCE >= -27) {
						dir = TrackChageDir.GOING_LEFT;
					}
				} else if (transform.localPosition.x > 0) {
					if (transform.localPosition.x + TOTAL_TRACK_CHANGE_DISTANCE <= 27) {
						dir = TrackChageDir.GOING_RIGHT;
					} else if (transform.localPosition.x - TOTAL_TRACK_CHANGE_DISTANCE > 6) {
						dir = TrackChageDir.GOING_LEFT;
					}
				} else
					dir = TrackChageDir.NONE;
				isChangingTrack = true;
				trackChangeDistance = 0;
			}
		}
	}

	/// <summary>
	/// Disarming first keeps Update from starting this coroutine again on each frame of the
	/// 2-second hold.
	/// </summary>
	IEnumerator TrackChangeOver ()
	{
		isAbleToTrackChange = false;
		yield return new WaitForSeconds (2f);
		isChangingTrack = false;
		trackChangeDistance = 0;
		dir = TrackChageDir.NONE;
	}

	public void InitiateChangeTrack (bool forceFulChangeTrack)
	{
		if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_CHASE_MODE_RACE_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DASH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.MULTIPLAYER || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.CHALLENGE_MODE_DEATH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.ENDLESS_HUNT_MODE_DEATH_MODE || MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE)
			return;

		if (!forceFulChangeTrack) {
			if (!isAbleToTrackChange) {
				// Gives 1..99, so 19 of 99 rolls (about 19%) arm a change on each 2-second tick; a
				// forced call always arms one.
				int rand = Random.Range (1, 100);
				if (rand < 20) {
					isAbleToTrackChange = true;
				}
			}
		} else {
			isAbleToTrackChange = true;
		}
	}

	void OnCollisionEnter (Collision collision)
	{
		// The tag match ignores case and accepts any tag containing "traffic".
		if (collision.collider.tag.ToLower ().Contains ("traffic")) {
			StopCoroutine ("PeriodicTrackChange");
			gameObject.SetActive (false);
			if (GamePlayController.isGameEnded)
				return;
		}
	}

	public void ApplyBrakes ()
	{
		StartCoroutine (ApplyBrake ());
	}

	IEnumerator ApplyBrake ()
	{
		// A call made while already braking does nothing.
		if (!isBrakesOn) {
			isBrakesOn = true;
			BRAKE_SPEED_REDUCE_FACTOR = 0.3f;
			yield return new WaitForSeconds (2f);
			isBrakesOn = false;
		}
	}

	void Update ()
	{
		if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded) {
			rigidBody.velocity = Vector3.zero;
			return;
		}
		// With the player at z=500 and dist=100, a car at z=399 is deactivated.
		if (playerCarControl.thisPosition.z - dist > transform.position.z) {
			gameObject.SetActive (false);
		}
		if (isAbleToTrackChange) {
			if (!isChangingTrack) {
				ChangeTrack ();
			} else {
				if (dir != TrackChageDir.NONE) {
					// The step is per frame, not per second. A distance of 10 takes 50 frames.
					if (trackChangeDistance < TOTAL_TRACK_CHANGE_DISTANCE) {
						trackChangeDistance += 0.2f;
						if (dir == TrackChageDir.GOING_LEFT) {
							myTransform.localPosition = new Vector3 (myTransform.localPosition.x - 0.2f, myTransform.localPosition.y, myTransform.localPosition.z);
						} else if (dir == TrackChageDir.GOING_RIGHT) {
							myTransform.localPosition = new Vector3 (myTransform.localPosition.x + 0.2f, myTransform.localPosition.y, myTransform.localPosition.z);
						}
					} else {
						if (gameObject.activeSelf) {
							StartCoroutine (TrackChangeOver ());
						}
					}
				} else if (gameObject.activeSelf) {
					// No side had room for the rolled distance, so this change is over as it starts.
					StartCoroutine (TrackChangeOver ());
				}
			}
		}

		// Indexes exactly four wheels, so wheelObjs needs at least four entries. Each wheel spins
		// wheelTurnSpeed*5 degrees per second, about X, or about Z when ChangeTyresRotationAngle
		// is set.
		for (int i = 0; i < 4; i++) {
			Transform wheel = wheelObjs [i];
			if (!ChangeTyresRotationAngle) {
				wheel.Rotate (wheelTurnSpeed * Time.deltaTime * 5, 0, 0);
			} else {
				wheel.Rotate (0, 0, wheelTurnSpeed * Time.deltaTime * 5);
			}
		}
	}

	bool isBrakesOn = false;
	float brakeSpeed = 0;
	Transform myTransform;

	void FixedUpdate ()
	{
		// Without nitrous the brakes are on, and brakeSpeed falls by 0.0025 a step: from 1 to 0 in
		// 400 steps, which is 8 s at Unity's default 0.02 s step. With nitrous it climbs back by
		// 0.01 a step.
		if (GamePlayController.isNitrousOn) {
			isBrakesOn = false;
		} else {
			isBrakesOn = true;
			BRAKE_SPEED_REDUCE_FACTOR = 0.0025f;
		}
		if (isBrakesOn) {
			if (brakeSpeed > 0) {
				// The value can pass below 0 for one step before it is clamped. With a factor of
				// 0.3 it runs 1, 0.7, 0.4, 0.1, -0.2, then 0.
				brakeSpeed -= BRAKE_SPEED_REDUCE_FACTOR;
			} else {
				brakeSpeed = 0;
			}
		} else {
			if (brakeSpeed < 1) {
				brakeSpeed += 0.01f;
			} else {
				brakeSpeed = 1;
			}
		}
		if (GamePlayController.isGameEnded || UIControl.isGamePaused) {
			rigidBody.velocity = Vector3.zero;
		} else if (!isAmmoCollided) {
			rigidBody.velocity = -LevelMovement.movementForRoad * turnSpeed;
			// Moves along the car's local z axis. x is then clamped to ±30 and y pinned to 0.
			myTransform.Translate (0, 0, trafficCarSpeed * Time.deltaTime * brakeSpeed);
			myTransform.localPosition = new Vector3 (Mathf.Clamp (myTransform.localPosition.x, -30f, 30f), 0, myTransform.localPosition.z);
		} else {
			// A car hit by ammo, flagged by EnableAmmoCollided, is deactivated on the next physics
			// step.
			gameObject.SetActive (false);
		}
	}

	void OnBecameInvisible ()
	{
	}

	void OnDestroy ()
	{
	}

	public void EnableAmmoCollided (Vector3 pos)
	{
		isAmmoCollided = true;
		GeneralManager.instance.gamePlayController.ShowBurningTaxi (pos);
	}

	public void StopCarImmediately ()
	{
		// FixedUpdate ramps brakeSpeed back up from 0 only while nitrous is on.
		brakeSpeed = 0;
	}

	IEnumerator ApplyBrakeAfterSomeTime ()
	{
		yield return new WaitForSeconds (1);
		ApplyBrakes ();
	}

	public void StopCar ()
	{
		// Waits 1 second before braking.
		StartCoroutine (ApplyBrakeAfterSomeTime ());
	}
}
