/*
 * Runs a computer-driven opponent car that drifts between lanes at random, keeps its speed tied to
 * the player car's distance, fires the weapons selected in GamePlayController at the player, and
 * takes damage through HandleCollisionWithPlayer. OnEnable resets health and UI and starts the
 * long-running coroutines: random lane changes, speed picking and timed attacks. Update turns the
 * left/right flags into inputFactor and drives the off-screen arrow, the boost and speed rules,
 * and the floating health bar. FixedUpdate turns inputFactor, NEW_SPEED and brakeSpeed into one
 * MovePosition step and then stores thisPosition. All aiming and distance checks read the static
 * PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition, so they depend on that class keeping it
 * current. When health reaches zero in the double-attack sub-mode, BlinkOpponentCar counts the
 * kill, heals the player and respawns this car far ahead.
 */
using System.Collections;
using UnityEngine;
using System;
using Forge3D;

[System.Serializable]
public class TaxiAsOpponent_DeathMode_DoubleAttack : MonoBehaviour
{
	#region "STATIC VARIABLES"
	/// <summary>
	/// Static, so one value is shared by every instance of this class; Update reads it every frame
	/// to decide whether the health bar blinks.
	/// </summary>
	public static float health = 100;

	#endregion
	
	#region "CALLBACKS"
	public static event EventHandler gameEnded;
	public static event EventHandler switchOnMagnetPower;
	public static event EventHandler switchOFFMagnetPower;
	#endregion

	public enum TrackChageDir { GOING_LEFT, GOING_RIGHT, NONE };
	TrackChageDir changeDir = TrackChageDir.NONE;

	[HideInInspector] int cnt;
	[HideInInspector] int nextSlot;
	private float nextXPos;
	[HideInInspector] bool isChangingTrack;

	[HideInInspector] public float CAR_SPEED;

	[HideInInspector] float PREV_CAR_SPEED;
	private float currCarSpeed;

	private float originalHealth;

	[HideInInspector] public Vector3 thisRotation = new Vector3();
	[HideInInspector] bool isBrakesOn;
	bool bodyRoatedUpwards;
	bool bodyRoatedDownwards;
	/// <summary>
	/// Counts 0.25-degree pitch steps taken while braking; it runs from 0 down to -5, so the body
	/// pitches at most 1.25 degrees.
	/// </summary>
	float carAccRotationCounter = 0.0f;

	[HideInInspector] public float tilt = .09f; 
	[HideInInspector] public float wheelSpeed = 800f;
	public GameObject colliders;
	/// <summary>
	/// Each Update adds this to inputFactor while a direction flag is set, and each physics step
	/// takes it back off when none is; at .025 it takes 20 frames to go from 0 to the 0.5 clamp.
	/// </summary>
	[HideInInspector] public float slotMovementFactor = .025f;
	/// <summary>
	/// Subtracted from brakeSpeed on every physics step while braking; ApplyBrakes lets a larger
	/// value replace a running brake.
	/// </summary>
	private float brakeReduceFactor = .3f;
	/// <summary>
	/// Index 0 is the lowest and index 1 the highest x that FixedUpdate allows.
	/// </summary>
	public float[] limits;
	public Transform carBodyWithoutTyres;
	public Transform[] wheelObjs;
	Transform thisTrans;
	public GameObject particleParent;
	[HideInInspector] public Vector3 thisPosition;

	/// <summary>
	/// Multiplier from 0 to 1 on the forward step; after a brake it climbs back by .05 per physics
	/// step, so 20 steps from 0 to full speed.
	/// </summary>
	float brakeSpeed;
	private GamePlayController gamePlayController;
	private PoliceAsPlayer_DeathMode_DoubleAttack policeCarCntrl;

	public Rigidbody rigidBody;

	float ACCELERATED_SPEED;
	/// <summary>
	/// Steering value kept in [-0.5, 0.5]: negative steers left, positive steers right.
	/// </summary>
	float inputFactor;
	bool isLeftArrowButtonPressed;
	bool isRightArrowButtonPressed;
	float time;
	/// <summary>
	/// True for 0.8 s after a car-to-car hit, so further car contacts in that window do no damage.
	/// </summary>
	bool isJustCollided;
	public GameObject sedan;
	public Transform carBody;
	float curVelocity;
	private Transform plasmaBeamTransform;
	private Transform plasmaBeamAudioLoopTransform;
	private Transform plasmaBeamHeavyTransform;
	private Transform plasmaBeamHeavyAudioLoopTransform;
	public GameObject selectionParticlesGreen;
	public GameObject selectionParticlesRed;
	public GameObject smokeEffect;
	public Transform posOfHealthBar;
	public GameObject weapon3D_Bazooka;
	public GameObject weapon3D_MachineGun;
	public GameObject weapon3D_SoloGun;
	public GameObject weapon3D_PlasmaGun;
	public GameObject weapon3D_TaserGun;
	public GameObject weapon3D_PlasmaMiniGun;
	public GameObject weapon3D_RocketLauncher;
	public GameObject weapon3D_DualRocketLauncher;
	public GameObject weapon3D_QuadRocketLauncher;

	//GunMouth
	public GameObject weapon3D_Bazooka_GunMouth;
	public GameObject weapon3D_MachineGun_GunMouth;
	public GameObject weapon3D_SoloGun_GunMouth;
	public GameObject weapon3D_PlasmaGun_GunMouth;
	public GameObject weapon3D_TaserGun_GunMouth;
	public GameObject weapon3D_PlasmaMiniGun_GunMouth;
	public GameObject weapon3D_RocketLauncher_GunMouth;
	public GameObject weapon3D_DualRocketLauncher_GunMouth;
	public GameObject weapon3D_QuadRocketLauncher_GunMouth;
	public GameObject weapon3D_PlasmaBeam_GunMouth;
	public GameObject weapon3D_PlasmaBeamHeavy_GunMouth;

	int playerLayer;
	int collidableObjectsLayer;
	int finalMaskLayer_PlayerAndCollidableObjects;
	/// <summary>
	/// While true, StartTrackChange neither starts nor releases a random move, so a forced change
	/// keeps control of the flags.
	/// </summary>
	bool lockGeneralTrackChange;
	bool isForcedTrackChangeGoingOn;

	/// <summary>
	/// Picks the faster speed range in UpdateSpeed; Update sets it when the player is far ahead and
	/// clears it when this car pulls ahead.
	/// </summary>
	[HideInInspector] public bool isBoostScheduled;
	bool isHealthBarBlinking;

	#region "UNITY - Awake()"
	void Awake ()
	{
		// Builds the hit mask passed to every weapon call, one bit per layer; for example, if the
		// layers were 8 and 9 the mask would be 256 | 512 = 768.
		playerLayer = LayerMask.NameToLayer ("Player");
		collidableObjectsLayer = LayerMask.NameToLayer ("AmmoCollidable");
		int maskBits_Player = 1 << playerLayer;
		int maskBits_CollidableObjects = 1 << collidableObjectsLayer;
		finalMaskLayer_PlayerAndCollidableObjects = maskBits_Player | maskBits_CollidableObjects;
	}
	#endregion

	#region "TRIGGER ONE SHOT WEAPONS"
	public void FireBazooka()
	{
		// The aim vector runs from this car's position, as last stored in FixedUpdate, to the
		// player's stored position, and its length is the distance between the cars; the shot
		// starts at the gun mouth.
		F3DFXController.instance.FireBazooka (weapon3D_Bazooka_GunMouth.transform.position, PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition - thisPosition, finalMaskLayer_PlayerAndCollidableObjects, 1000.0f, GeneralManager.SHOOTER.TAXI); 
	}

	public void FireMachineGun()
	{
		F3DFXController.instance.VulcanForMachineGun (weapon3D_MachineGun_GunMouth.transform.position, PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition - thisPosition, 1000.0f, finalMaskLayer_PlayerAndCollidableObjects, GeneralManager.SHOOTER.TAXI); 
	}

	public void FirePlasmaBeam()
	{
		// The beam spawns at the machine-gun mouth. Update then moves it back to that mouth every
		// frame and points it 3 units above the player, until StopPlasmaBeam despawns it.
		plasmaBeamTransform = F3DFXController.instance.PlasmaBeam (weapon3D_MachineGun_GunMouth.transform.position, PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition - thisPosition, finalMaskLayer_PlayerAndCollidableObjects, GeneralManager.SHOOTER.TAXI);
		plasmaBeamAudioLoopTransform = F3DAudioController.instance.LightningGunLoop (this.transform.position, this.transform.parent);
		StartCoroutine (StopPlasmaBeam ());
	}

	IEnumerator StopPlasmaBeam ()
	{
		// After one second the beam and its audio loop go back to "GeneratedPool"; nulling the
		// fields stops Update from moving them.
		yield return new WaitForSeconds (1.0f);
		if (plasmaBeamTransform != null)
			F3DPoolManager.Pools ["GeneratedPool"].Despawn (plasmaBeamTransform);
		if (plasmaBeamAudioLoopTransform != null)
			F3DPoolManager.Pools ["GeneratedPool"].Despawn (plasmaBeamAudioLoopTransform);
		plasmaBeamTransform = plasmaBeamAudioLoopTransform = null;
	}

	public void FirePlasmaBeamHeavy()
	{
		// Same flow as FirePlasmaBeam, using the heavy beam and its own audio loop; it also spawns
		// at the machine-gun mouth.
		plasmaBeamHeavyTransform = F3DFXController.instance.PlasmaBeamHeavy (weapon3D_MachineGun_GunMouth.transform.position, PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition - thisPosition, finalMaskLayer_PlayerAndCollidableObjects, GeneralManager.SHOOTER.TAXI);
		plasmaBeamHeavyAudioLoopTransform = F3DAudioController.instance.PlasmaBeamHeavyLoop (this.transform.position, this.transform.parent);
		StartCoroutine (StopPlasmaBeamHeavy ());
	}

	IEnumerator StopPlasmaBeamHeavy ()
	{
		// Despawns the heavy beam and its loop after one second and clears the fields that Update
		// follows.
		yield return new WaitForSeconds (1.0f);
		if (plasmaBeamHeavyTransform != null)
			F3DPoolManager.Pools ["GeneratedPool"].Despawn (plasmaBeamHeavyTransform);
		if (plasmaBeamHeavyAudioLoopTransform != null)
			F3DPoolManager.Pools ["GeneratedPool"].Despawn (plasmaBeamHeavyAudioLoopTransform);
		plasmaBeamHeavyTransform = plasmaBeamHeavyAudioLoopTransform = null;
	}

	public void FireSoloGun()
	{
		F3DFXController.instance.FireSoloGun (weapon3D_SoloGun_GunMouth.transform.position, PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition - thisPosition, 1600, finalMaskLayer_PlayerAndCollidableObjects, GeneralManager.SHOOTER.TAXI); 
	}

	public void FirePlasmaGun()
	{
		F3DFXController.instance.PlasmaGun (weapon3D_PlasmaGun_GunMouth.transform.position, PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition - thisPosition, 1000, finalMaskLayer_PlayerAndCollidableObjects, GeneralManager.SHOOTER.TAXI);
	}

	public void FirePlasmaMiniGun()
	{
		F3DFXController.instance.PlasmaMiniGun (weapon3D_PlasmaMiniGun_GunMouth.transform.position, PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition - thisPosition, 1000, finalMaskLayer_PlayerAndCollidableObjects, GeneralManager.SHOOTER.TAXI);
	}

	public void FireRocketLauncher()
	{
		Vector3 direction = PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition - thisPosition;
		F3DFXController.instance.FireRocketLauncher (weapon3D_RocketLauncher_GunMouth.transform.position, direction, 1000, finalMaskLayer_PlayerAndCollidableObjects, GeneralManager.SHOOTER.TAXI);
	}

	public void FireDualRocketLauncher()
	{
		// Two volleys, 0.5 s apart, each aimed at wherever the player is at that moment.
		StartCoroutine (StartDualRocketLauncher ());
	}
	IEnumerator StartDualRocketLauncher()
	{
		F3DFXController.instance.FireDualRocketLauncher (weapon3D_DualRocketLauncher_GunMouth.transform.position, PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition - thisPosition, 1000, finalMaskLayer_PlayerAndCollidableObjects, GeneralManager.SHOOTER.TAXI);
		yield return new WaitForSeconds (.5f);
		F3DFXController.instance.FireDualRocketLauncher (weapon3D_DualRocketLauncher_GunMouth.transform.position, PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition - thisPosition, 1000, finalMaskLayer_PlayerAndCollidableObjects, GeneralManager.SHOOTER.TAXI);
	}

	public void FireQuadRocketLauncher()
	{
		// Four volleys over 1.5 s, each aimed again at the player's current position.
		StartCoroutine (StartQuadRocketLauncher ());
	}
	IEnumerator StartQuadRocketLauncher()
	{
		F3DFXController.instance.FireQuadRocketLauncher (weapon3D_QuadRocketLauncher_GunMouth.transform.position, PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition - thisPosition, 1000, finalMaskLayer_PlayerAndCollidableObjects, GeneralManager.SHOOTER.TAXI);
		yield return new WaitForSeconds (.5f);
		F3DFXController.instance.FireQuadRocketLauncher (weapon3D_QuadRocketLauncher_GunMouth.transform.position, PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition - thisPosition, 1000, finalMaskLayer_PlayerAndCollidableObjects, GeneralManager.SHOOTER.TAXI);
		yield return new WaitForSeconds (.5f);
		F3DFXController.instance.FireQuadRocketLauncher (weapon3D_QuadRocketLauncher_GunMouth.transform.position, PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition - thisPosition, 1000, finalMaskLayer_PlayerAndCollidableObjects, GeneralManager.SHOOTER.TAXI);
		yield return new WaitForSeconds (.5f);
		F3DFXController.instance.FireQuadRocketLauncher (weapon3D_QuadRocketLauncher_GunMouth.transform.position, PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition - thisPosition, 1000, finalMaskLayer_PlayerAndCollidableObjects, GeneralManager.SHOOTER.TAXI);
	}

	void ShowRedRedParticles()
	{
		// Red particles show for two seconds after each hit taken in HandleCollisionWithPlayer.
		StartCoroutine (EnableRedParticles ());
	}
	IEnumerator EnableRedParticles()
	{
		selectionParticlesRed.SetActive (true);
		yield return new WaitForSeconds (2.0f);
		selectionParticlesRed.SetActive (false);
	}

	public void ShowGreenParticles()
	{
		StartCoroutine (EnableGreenParticles ());
	}

	IEnumerator EnableGreenParticles()
	{
		selectionParticlesGreen.SetActive (true);
		yield return new WaitForSeconds (2.0f);
		selectionParticlesGreen.SetActive (false);
	}

	#endregion


	#region "UNITY - OnEnable"
	/// <summary>
	/// The lookups rely on objects named "PlayerCar" and "GameController" existing;
	/// gamePlayController must be found before the health bar fill is set, and StartTrackChange's
	/// first step does not use it.
	/// </summary>
	void OnEnable ()
	{
		selectionParticlesGreen.SetActive (false);
		selectionParticlesRed.SetActive (false);
		smokeEffect.SetActive (false);
		policeCarCntrl = GameObject.Find ("PlayerCar").GetComponent <PoliceAsPlayer_DeathMode_DoubleAttack> ();
		// Scales tilt by 2.5 on each enable; for example .09 becomes .225.
		tilt = tilt* 2.0f * 1.25f;
		this.transform.localPosition = new Vector3 (10, this.transform.localPosition.y ,this.transform.localPosition.z);
		thisTrans = this.transform;

		// GetComponentsInChildren also returns this object's own transform, and when several names
		// contain "Effect" the last one found becomes particleParent.
		foreach(Transform thisChildTrans in this.gameObject.GetComponentsInChildren<Transform>())
		{
			if(thisChildTrans.name.Contains("Effect"))
			{
				particleParent= thisChildTrans.gameObject;   
			}
		}

		StartCoroutine (StartTrackChange ());

		gamePlayController = GameObject.Find ("GameController").GetComponent <GamePlayController> ();

		rigidBody.constraints = RigidbodyConstraints.FreezeRotation;
		
		colliders.SetActive (true);
		rigidBody.freezeRotation = true;

		// Health is reset to full only in this sub-mode.
		if(MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE)
		{
			health = 100;
			originalHealth = 100;
		}

		gamePlayController.taxiHealthBarImage.fillAmount = health / originalHealth;
		StartCoroutine (UpdateSpeed ());
		gamePlayController.healthBarTaxiPanel.SetActive (true);

		// EnableAttack waits 10 s before the first shot.
		StartCoroutine (EnableAttack ());
	}
	#endregion

	IEnumerator EnableJustCollided()
	{
		// The one-frame wait comes before the 0.8 s damage cooldown opens.
		yield return null;

		isJustCollided = true;
		yield return new WaitForSeconds (.8f);
		isJustCollided = false;

		yield return null;
	}

	#region "TAXI CONTROLS"
	/// <summary>
	/// Public entry for a forced lane change; side must be "LEFT" or "RIGHT". The activeSelf check
	/// is there because Unity cannot start a coroutine on an inactive object.
	/// </summary>
	public void InitiateTrackChange (string side)
	{
		if (this.gameObject.activeSelf) {
			StartCoroutine (ChangeTrack (side));
		}
	}

	/// <summary>
	/// Ignored while another forced change is running. It zeroes inputFactor so steering starts
	/// from the centre, holds the chosen flag for 0.7 to 0.9 s, then clears both flags and unlocks.
	/// Any other side string still locks, but leaves the flags as they were.
	/// </summary>
	IEnumerator ChangeTrack(string side)
	{
		if (!isForcedTrackChangeGoingOn) {
			inputFactor = 0;
			isForcedTrackChangeGoingOn = true;
			lockGeneralTrackChange = true;

			if (side.Equals ("LEFT")) {
				this.isLeftArrowButtonPressed = true;
				this.isRightArrowButtonPressed = false;
			} else if (side.Equals ("RIGHT")) {
				this.isLeftArrowButtonPressed = false;
				this.isRightArrowButtonPressed = true;
			}

			float activeTime = UnityEngine.Random.Range (.7f, .9f);
			yield return new WaitForSeconds (activeTime);

			this.isLeftArrowButtonPressed = false;
			this.isRightArrowButtonPressed = false;

			lockGeneralTrackChange = false;
			isForcedTrackChangeGoingOn = false;
		}

		yield return null;
	}

	/// <summary>
	/// One random value does two jobs. delay falls in [1, 200), so the wait is delay/200, between
	/// 0.005 and 1 s; the same value picks the direction, below 100 for left and 100 or more for
	/// right, about even odds. A move starts only when both flags are clear.
	/// </summary>
	IEnumerator StartTrackChange()
	{
		while (this.gameObject.activeSelf) {
			if (!lockGeneralTrackChange) {
				float delay = UnityEngine.Random.Range (1.0f, 200.0f);
				yield return new WaitForSeconds ((delay + 0) / 200);

				if (!this.isLeftArrowButtonPressed && !this.isRightArrowButtonPressed) {
					this.isRightArrowButtonPressed = false;
					this.isLeftArrowButtonPressed = false;

					if (delay < 100) {
						this.isLeftArrowButtonPressed = true;
					} else {
						this.isRightArrowButtonPressed = true;
					}
						
					// Near the edges the random choice is overridden: at x of -20 or less the car
					// always goes right, at 20 or more it always goes left.
					if(rigidBody.position.x <= -20)
					{
						this.isLeftArrowButtonPressed = false;
						this.isRightArrowButtonPressed = true;
					}
					else if(rigidBody.position.x >= 20)
					{
						this.isLeftArrowButtonPressed = true;
						this.isRightArrowButtonPressed = false;
					}

					float activeTime = 0;
					slotMovementFactor= .025f;
					activeTime = UnityEngine.Random.Range (.2f, .8f);
					yield return new WaitForSeconds (activeTime);

					// The flags are released only if no forced change took over during the hold.
					if (!lockGeneralTrackChange) {
						this.isLeftArrowButtonPressed = false;
						this.isRightArrowButtonPressed = false;
					}
				}
			}
			// While a forced change holds the lock, the loop just yields once per frame.
			yield return null;
		}
		yield return null;
	}

	/// <summary>
	/// Ignored during a forced lane change. A new brake starts only when none is on or when the new
	/// reduceFactor is larger than the stored one; for example, with .3 stored, .2 is dropped and
	/// .5 starts a new brake.
	/// </summary>
	public void ApplyBrakes(float delay, float reduceFactor)
	{
		if (isForcedTrackChangeGoingOn)
			return;
		
		if (!isBrakesOn || (reduceFactor > brakeReduceFactor)) {
			if (this.gameObject.activeSelf) {
				StartCoroutine (ApplyBrake (delay, reduceFactor));
			}
		}
	}
	#endregion

	#region "REMAP WORK"
	//https://forum.unity3d.com/threads/re-map-a-number-from-one-range-to-another.119437/
	public float Remap (float value, float from1, float to1, float from2, float to2)
	{
		// Linear map from [from1, to1] onto [from2, to2]; for example Remap(0, -32, 32, 0, 1080) =
		// 540. from1 must differ from to1.
		return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
	}
	#endregion


	/// <summary>
	/// The first attack comes after 10 s, then one cycle roughly every 5 s. The 5 s wait also runs
	/// while paused or after the game ends, so the checks repeat on that rhythm.
	/// </summary>
	IEnumerator EnableAttack()
	{
		yield return new WaitForSeconds (10.0f);

		while (this.gameObject.activeSelf) {

			if (!UIControl.isGamePaused && !GamePlayController.isGameEnded) {
				// Range(1, 1000) on ints yields 1 to 999, so 499 of the 999 values choose the
				// one-shot weapon and 500 choose the multi-shot one.
				int random = UnityEngine.Random.Range (1, 1000);

				if (random > 500) {
					// If the selected one-shot weapon matches none of these five cases, nothing
					// fires this cycle.
					switch (gamePlayController.oneShotWeaponSelected) {
					case GamePlayController.DOUBLE_ATTACK_WEAPONS_ONE_SHOT.BAZOOKA:
						FireBazooka ();
						break;
					case GamePlayController.DOUBLE_ATTACK_WEAPONS_ONE_SHOT.PLASMAGUN:
						FirePlasmaGun ();
						break;
					case GamePlayController.DOUBLE_ATTACK_WEAPONS_ONE_SHOT.ROCKET_LAUNCHER:
						FireRocketLauncher ();
						break;
					case GamePlayController.DOUBLE_ATTACK_WEAPONS_ONE_SHOT.DUAL_ROCKET_LAUNCHER:
						FireDualRocketLauncher ();
						break;
					case GamePlayController.DOUBLE_ATTACK_WEAPONS_ONE_SHOT.QUAD_ROCKET_LAUNCHER:
						FireQuadRocketLauncher ();
						break;
					}
				} else {
					//Multishot (this is last then one shot)
					if (gamePlayController.multiShotWeaponSelected == GamePlayController.DOUBLE_ATTACK_WEAPONS_MULTI_SHOT.PLASMA_BEAM || 
						gamePlayController.multiShotWeaponSelected == GamePlayController.DOUBLE_ATTACK_WEAPONS_MULTI_SHOT.PLASMA_BEAM_HEAVY) {

						switch (gamePlayController.multiShotWeaponSelected) {
						case GamePlayController.DOUBLE_ATTACK_WEAPONS_MULTI_SHOT.PLASMA_BEAM:
							Debug.LogError ("FirePlasmaBeam");
							FirePlasmaBeam ();
							break;
						case GamePlayController.DOUBLE_ATTACK_WEAPONS_MULTI_SHOT.PLASMA_BEAM_HEAVY:
							Debug.LogError ("FirePlasmaBeamHeavy");
							FirePlasmaBeamHeavy ();
							break;
						}

					} else {
						//This is all other weapons
						for (int i = 0; i < 8; i++) {
							switch (gamePlayController.multiShotWeaponSelected) {
							case GamePlayController.DOUBLE_ATTACK_WEAPONS_MULTI_SHOT.MACHINE_GUN:
								FireMachineGun ();
								break;
							case GamePlayController.DOUBLE_ATTACK_WEAPONS_MULTI_SHOT.SOLO_GUN:
								FireSoloGun ();
								break;
							case GamePlayController.DOUBLE_ATTACK_WEAPONS_MULTI_SHOT.PLASMA_MINI_GUN:
								FirePlasmaMiniGun ();
								break;
							}
							yield return new WaitForSeconds (.01f);
						} 
					}

				}
			}



			yield return new WaitForSeconds (5.0f);
			

		}
	}

	#region "UNITY - UPDATE"
	void Update ()
	{
		// Steering, UI and speed rules all freeze during the countdown, while paused and after the
		// game ends.
		if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
			return;


		// The right flag is tested before the left, so right wins if both are ever set.
		if (!this.isLeftArrowButtonPressed && !this.isRightArrowButtonPressed) 
		{
			
		}
		else if (this.isRightArrowButtonPressed) 
		{
			this.inputFactor += this.slotMovementFactor;
			if (this.inputFactor > 0.5f) {
				this.inputFactor = 0.5f;
			}
		} 
		else if (this.isLeftArrowButtonPressed) 
		{
			this.inputFactor -= this.slotMovementFactor;
			if (this.inputFactor < -0.5f) {
				this.inputFactor = -0.5f;
			}
		}

		// The back arrow shows only when the player is more than 50 units ahead of this car in z.
		if(PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition.z  - thisTrans.position.z > 50 && PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition.z > thisTrans.position.z)
		{
			if(!gamePlayController.opponentBackArrow.gameObject.activeSelf)
			{
				gamePlayController.opponentBackArrow.gameObject.SetActive(true);
			}

			// Maps world x from [-32, 32] to screen pixels; x = 0 puts the arrow at mid-screen.
			float pos = Remap(thisPosition.x, -32, 32, 0, Screen.width);
			gamePlayController.opponentBackArrow.rectTransform.anchoredPosition = new Vector2(pos, 0);
		}
		else
		{
			if(gamePlayController.opponentBackArrow.gameObject.activeSelf)
			{
				gamePlayController.opponentBackArrow.gameObject.SetActive(false);
			}
		}

		if(gamePlayController.opponentBackArrow.gameObject.activeSelf)
		{
			// The cast truncates toward zero; a gap of 73.8 shows as "-73".
			gamePlayController.opponentBackArrowText.text = "-" +  (int) (PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition.z - thisPosition.z);
		}

		// Speed rules by gap: the player more than 300 ahead turns boost and speed picking on;
		// this car more than 100 ahead turns boost off.
		if(PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition.z  - thisTrans.position.z > 300)
		{
			if(PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition.z > thisTrans.position.z)
			{
				isBoostScheduled = true;
				enableSpeedChange = true;
			}
		}
		else if(thisTrans.position.z  - PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition.z > 100)
		{
			isBoostScheduled = false;
		}

		// More than 800 ahead, the car stops and speed picking is switched off, so UpdateSpeed
		// cannot restart it. Back under 800 and still ahead, it resumes at 12. A gap of exactly
		// 800 matches neither branch.
		if(thisTrans.position.z  - PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition.z > 800)
		{
			NEW_SPEED = 0;
			enableSpeedChange = false;
		}
		else if(thisTrans.position.z  - PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition.z < 800)
		{
			if(thisTrans.position.z > PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition.z)
			{
				if(!enableSpeedChange)
				{
					enableSpeedChange = true;
					NEW_SPEED = 12;
				}
			}
		}

		// Blinking starts at 20 health or less. It is started by name so that StopCoroutine by
		// name can end it.
		if(health <= 20)
		{
			if(!isHealthBarBlinking)
			{
				isHealthBarBlinking = true;
				StartCoroutine ("BlinkHealthBar");
			}
		}
		else
		{
			if(isHealthBarBlinking)
			{
				StopCoroutine ("BlinkHealthBar");
				gamePlayController.healthBarTaxiPanel.SetActive (true);
				isHealthBarBlinking = false;
			}
		}

		// Converts the bar anchor from world to viewport with the 3D camera, then to screen with
		// the UI camera, then to canvas units using the canvas-to-screen ratio. The lerp factor of
		// deltaTime*15 smooths the motion.
		Vector3 viewPortPosition = gamePlayController.main3DCamera.WorldToViewportPoint (posOfHealthBar.position);
		Vector3 screenPosition = gamePlayController.mainUICamera.ViewportToScreenPoint (viewPortPosition);
		Vector2 posW = new Vector2(screenPosition.x * (gamePlayController.canvasUIRectTransform.rect.width / Screen.width), gamePlayController.canvasUIRectTransform.rect.height / Screen.height * screenPosition.y);
		gamePlayController.healthBGTaxi.rectTransform.anchoredPosition = Vector2.Lerp (gamePlayController.healthBGTaxi.rectTransform.anchoredPosition, posW, Time.deltaTime * 15);

		// Mathf.Lerp clamps t to [0, 1], so z = 0 gives scale 1, z = 659 gives .75, and z = 1318
		// or more gives .5.
		float scale = Mathf.Lerp(1, 0.5f, (this.transform.position.z / 1318));
		gamePlayController.healthBGTaxi.rectTransform.localScale = new Vector3(scale, scale, scale);

		// 3D MULTISHOT WEAPONS
		if (plasmaBeamTransform != null)
		{
			// Both beams are pinned to the machine-gun mouth each frame, so they follow the car
			// while aiming at the player.
			plasmaBeamTransform.position = weapon3D_MachineGun_GunMouth.transform.position;
			plasmaBeamTransform.LookAt (PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition + Vector3.up * 3);
		}

		if (plasmaBeamHeavyTransform != null)
		{
			plasmaBeamHeavyTransform.position = weapon3D_MachineGun_GunMouth.transform.position;
			plasmaBeamHeavyTransform.LookAt (PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition + Vector3.up * 3);
		}
	}
	#endregion

	void OnDisable()
	{
		// Clearing the flag lets Update start a new blink loop once health is 20 or less again.
		StopCoroutine ("BlinkHealthBar");
		isHealthBarBlinking = false;
	}

	IEnumerator BlinkHealthBar()
	{
		// Update stops this loop by name once health is above 20, and shows the panel again.
		while (isHealthBarBlinking) {
			// Each cycle lasts one second: the panel is hidden for the second half.
			yield return new WaitForSeconds (.5f);
			gamePlayController.healthBarTaxiPanel.SetActive (false);
			yield return new WaitForSeconds (.5f);
			gamePlayController.healthBarTaxiPanel.SetActive (true);
		}

		yield return null;
	}

	/// <summary>
	/// Gate for UpdateSpeed; while false, NEW_SPEED keeps whatever value it was last given.
	/// </summary>
	bool enableSpeedChange;
	private bool flag;

	float speedFactor;
	/// <summary>
	/// Target forward distance per physics step; currSpeedFactor eases toward it in FixedUpdate.
	/// </summary>
	float NEW_SPEED;
	bool isVelResetGoingOn;
	float currSpeedFactor;
	bool isCarBlinking;

	/// <summary>
	/// The int Range overloads exclude the maximum: delay is 1, 2 or 3 s, boosted speed is 15 to
	/// 19, and normal speed is 9 to 12. When disabled, it checks again every second.
	/// </summary>
	IEnumerator UpdateSpeed()
	{
		while (this.gameObject.activeSelf) {
			float delay = 1.0f;
			if(enableSpeedChange)
			{
				delay = UnityEngine.Random.Range(1, 4);
				if(isBoostScheduled)
				{
					NEW_SPEED = UnityEngine.Random.Range(15, 20);
				}
				else
				{
					NEW_SPEED = UnityEngine.Random.Range(9, 13);
				}
			}
			yield return new WaitForSeconds(delay);
		}
	}

	bool isHitByBazooka;
	bool isHitByMachineGun;

	/// <summary>
	/// Removes one twentieth of the velocity read at the start on each frame for 20 frames, then
	/// sets it to zero; for example, z = 10 drops by 0.5 per frame. The flag keeps two fades from
	/// running at once.
	/// </summary>
	IEnumerator ResetVelocity()
	{
		if (!isVelResetGoingOn) {
			isVelResetGoingOn = true;
			float xVel = 0;
			float yVel = 0;
			float zVel = 0;
			float numOframes = 20;

			xVel = rigidBody.velocity.x / numOframes;
			yVel = rigidBody.velocity.y / numOframes;
			zVel = rigidBody.velocity.z / numOframes;

			for (int i = 0; i < numOframes; i++) {
				rigidBody.velocity -= new Vector3(xVel, yVel, zVel);
				yield return null;
			}
			rigidBody.velocity = Vector3.zero;
			isVelResetGoingOn = false;
		}

		yield return null;
	}

	/// <summary>
	/// Stores the factor that FixedUpdate subtracts from brakeSpeed and keeps the brakes on for
	/// delay seconds.
	/// </summary>
	IEnumerator ApplyBrake(float delay, float reduceFactor)
	{
		brakeReduceFactor = reduceFactor;
		isBrakesOn = true;
		yield return new WaitForSeconds (delay);
		isBrakesOn = false;
	}

	/// <summary>
	/// While a flag is held, Update shapes inputFactor and this leaves it alone; otherwise each
	/// call decays it by slotMovementFactor toward 0, snapping to 0 inside ±.01 or when it crosses
	/// zero.
	/// </summary>
	float GetMoveHorizontal()
	{
		float moveHorizontal = 0;
		float maneuverSpeed = 0f;

		if (isLeftArrowButtonPressed || isRightArrowButtonPressed) {

		} else {
			if (inputFactor != 0) {
				if ((inputFactor < .01f) && (inputFactor > -.01f)) {
					inputFactor = 0;
				} else if (inputFactor < 0) {
					inputFactor += slotMovementFactor;
					if (inputFactor >= 0) {
						inputFactor = 0;
					}
				} else if (inputFactor > 0) {
					inputFactor -= slotMovementFactor;
					if (inputFactor <= 0) {
						inputFactor = 0;
					}
				}
			}
		}

		// With inputFactor at .5, this gives .375. Beyond ±.3 it is nudged toward ±1 by
		// deltaTime/6; at a 0.02 s step that gives about .377, and times 4 about 1.51.
		maneuverSpeed = (inputFactor) * .75f;

		if (maneuverSpeed < -.3f && maneuverSpeed < 0) {
			maneuverSpeed = Mathf.Lerp (maneuverSpeed, -1f, Time.deltaTime / 6);
		} else if (maneuverSpeed > .3f) {
			maneuverSpeed = Mathf.Lerp (maneuverSpeed, 1f, Time.deltaTime / 6);
		}

		moveHorizontal = maneuverSpeed * 4;

		return moveHorizontal;
	}

	#region "UNITY - FixedUpdate"
	/// <summary>
	/// In FixedUpdate, Time.deltaTime equals the fixed step, so at 0.02 s the wheels turn 16
	/// degrees per step at the default wheelSpeed.
	/// </summary>
	void FixedUpdate ()
	{
		if (UIControl.isCountdownGoingOn || UIControl.isGamePaused || GamePlayController.isGameEnded)
			return;
		
		foreach (Transform wheels in wheelObjs) {
			wheels.Rotate (new Vector3 (wheelSpeed * Time.deltaTime, 0, 0));
		}

		// Braking lowers brakeSpeed by brakeReduceFactor per step toward 0; releasing raises it by
		// .05 per step up to 1.
		if (isBrakesOn) {
			if (brakeSpeed > 0) {
				brakeSpeed -= brakeReduceFactor;
			} else {
				brakeSpeed = 0;
			}
		} else {
			if (brakeSpeed < 1.0f) {
				brakeSpeed += .05f;
			} else {
				brakeSpeed = 1.0f;
			}
		}
			
		// While braking, the body pitches .25 degrees per step for up to 5 steps; after the brake
		// ends it is pitched back the same way.
		if (isBrakesOn) {

			if (!bodyRoatedDownwards) {
				carBody.Rotate (new Vector3 (1, 0, 0), .25f);
				carAccRotationCounter--;
				if (carAccRotationCounter <= -5) {
					bodyRoatedDownwards = true;
					carAccRotationCounter = -5;
				}
			}
		} else {
			if (bodyRoatedDownwards) {
				carBody.Rotate (new Vector3 (1, 0, 0), -.25f);
				carAccRotationCounter++;
				if (carAccRotationCounter >= 0) {
					bodyRoatedDownwards = false;
					carAccRotationCounter = 0;
				}
			}
		}

		if (GamePlayController.isGameEnded || UIControl.isGamePaused) {
			rigidBody.velocity = Vector3.zero;
		} else {
			float moveHorizontal = GetMoveHorizontal ();; 
			// Dividing by 10 turns a full steer of about 1.5 into 0.15 sideways per unit forward.
			moveHorizontal /= 10.0f;

			time += Time.fixedDeltaTime;
			// At 6 units per second, going from 0 to a target of 12 takes two seconds of physics
			// steps.
			currSpeedFactor = Mathf.MoveTowards(currSpeedFactor, NEW_SPEED, Time.deltaTime * 6);
			rigidBody.MovePosition (this.transform.position + new Vector3 (moveHorizontal, 0.0f, 1) * (currSpeedFactor) * brakeSpeed);
			rigidBody.position = new Vector3 (Mathf.Clamp( rigidBody.position.x, limits[0], limits[1]), 0.0f, rigidBody.position.z - PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition.z);

			// Hard bounds at ±30; reaching one also releases the flag that points past it.
			if(rigidBody.position.x <= -30)
			{
				rigidBody.position = new Vector3 (-30, 0.0f, rigidBody.position.z);
				isLeftArrowButtonPressed = false;
			}
			else if(rigidBody.position.x >= 30)
			{
				rigidBody.position = new Vector3 (30, 0.0f, rigidBody.position.z);
				isRightArrowButtonPressed = false;
			}
			else
			{
				rigidBody.position = new Vector3 (rigidBody.position.x, 0.0f, rigidBody.position.z);
			}

			#region "ROTATION WORK"
			// Yaw and roll are both limited to ±6 degrees. Because time keeps growing from enable,
			// the lerp reaches the target outright after one second. Only the sedan child shows
			// the tilt, since the rigidbody and root are reset to identity.
			float desRot = Mathf.Clamp (moveHorizontal, -0.06f, .06f) * (100);
			Quaternion tempRot = Quaternion.Euler (0.0f, desRot, desRot);
			Quaternion finalRot = Quaternion.Lerp (rigidBody.rotation, tempRot, time);
			sedan.transform.rotation = finalRot;
			rigidBody.rotation = Quaternion.identity;
			this.transform.rotation = Quaternion.identity;
			#endregion "ROTATION WORK"

			// Any velocity the rigidbody picks up is faded out by ResetVelocity.
			if (rigidBody.velocity != Vector3.zero) {
				if (!isVelResetGoingOn) {
					StopCoroutine (ResetVelocity ());
					StartCoroutine (ResetVelocity ());
				}
			}
		}

		// Stored after the move so the weapon aim and the UI distance checks use this step's
		// position.
		thisPosition = this.transform.position;
	}
	#endregion

	#region "FLAGS FOR BOOST"
	void showNitrousParticle()
	{
		// particleParent is the child whose name contains "Effect", found in OnEnable, and may be
		// null.
		if(particleParent != null)
		{
			this.particleParent.SetActive(true);
		}

		SoundController.Static.boostAudioControl.enabled = true;
	}
	#endregion "FLAGS FOR BOOST"

	IEnumerator BlinkOpponentCar()
	{
		isCarBlinking = true;
		rigidBody.velocity = Vector3.zero;

		// Kill bookkeeping: the session counts and the persistent "TotalSuspectsEliminated" total
		// each go up by one, and the player is set to 80 health.
		gamePlayController.numOfSuspectsEliminated++;
		PlayerPrefs.SetInt ("TotalSuspectsEliminated", PlayerPrefs.GetInt ("TotalSuspectsEliminated", 0) + 1);

		gamePlayController.enemiesEliminatedCount++;
		gamePlayController.UpdateEnemiesEliminatedCount ();

		gamePlayController.taxiEliminateBonus.gameObject.SetActive (true);
		policeCarCntrl.SetHealth (80);
		policeCarCntrl.ShowGreenParticles ();

		gamePlayController.suspectNeutralizedPanel.SetActive (true);

		float delay = .25f;
		rigidBody.detectCollisions = false;
		this.transform.localRotation = Quaternion.Euler (0, 0, 0);

		rigidBody.detectCollisions = true;
		isCarBlinking = false;
		this.transform.localRotation = Quaternion.Euler (0, 0, 0);
		// Respawns at x = 0, 3500 units past the player's z in local space; the helicopter is told
		// to reposition as well.
		this.transform.localPosition = new Vector3 (0, this.transform.localPosition.y, PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition.z + 3500);
		gamePlayController.helicoptor.GetComponent <Helicoptor> ().repositionAgain = true;

		// Health is restored in the frame of the respawn move, so a hit landing before the next
		// frame does not count the kill again.
		health = 100;
		gamePlayController.taxiHealthBarImage.fillAmount = 1.0f;
		yield return null;
		yield return new WaitForSeconds (2.0f);
		// After two seconds the neutralized panel's animation is removed and the kill is reported.
		gamePlayController.suspectNeutralizedPanel.GetComponent <SuspectEliminatedPanel> ().RemoveAnim();

		TrackFirst10Deaths ();
	}

	private void TrackFirst10Deaths()
	{
		// Reports only in the main death mode and only for the first ten lifetime kills; for
		// example, kill 3 with a game counter of 4 logs "DeathModeFirstKill_3:5".
		if (MainMenuNew.currentMainGameMode == MainMenuNew.MainGameMode.DEATH_MODE) {
			int gameCounter = PlayerPrefs.GetInt ("GameCounter_DeathMode", 0);
			int totalKills = PlayerPrefs.GetInt ("TotalSuspectsEliminated", 0);

			if (totalKills <= 10) {
				//Track now
				if (totalKills == 1) {
					GoogleAnalyticsV4.instance.LogEvent ("DeathModeFirstKill_1:" + (gameCounter + 1));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("DeathModeKill_1st");
				} else if (totalKills == 2) {
					GoogleAnalyticsV4.instance.LogEvent ("DeathModeFirstKill_2:" + (gameCounter + 1));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("DeathModeKill_2nd");
				} else if (totalKills == 3) {
					GoogleAnalyticsV4.instance.LogEvent ("DeathModeFirstKill_3:" + (gameCounter + 1));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("DeathModeKill_3rd");
				} else if (totalKills == 4) {
					GoogleAnalyticsV4.instance.LogEvent ("DeathModeFirstKill_4:" + (gameCounter + 1));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("DeathModeKill_4th");
				} else if (totalKills == 5) {
					GoogleAnalyticsV4.instance.LogEvent ("DeathModeFirstKill_5:" + (gameCounter + 1));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("DeathModeKill_5th");
				} else if (totalKills == 6) {
					GoogleAnalyticsV4.instance.LogEvent ("DeathModeFirstKill_6:" + (gameCounter + 1));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("DeathModeKill_6th");
				} else if (totalKills == 7) {
					GoogleAnalyticsV4.instance.LogEvent ("DeathModeFirstKill_7:" + (gameCounter + 1));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("DeathModeKill_7th");
				} else if (totalKills == 8) {
					GoogleAnalyticsV4.instance.LogEvent ("DeathModeFirstKill_8:" + (gameCounter + 1));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("DeathModeKill_8th");
				} else if (totalKills == 9) {
					GoogleAnalyticsV4.instance.LogEvent ("DeathModeFirstKill_9:" + (gameCounter + 1));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("DeathModeKill_9th");
				} else if (totalKills == 10) {
					GoogleAnalyticsV4.instance.LogEvent ("DeathModeFirstKill_10:" + (gameCounter + 1));
					GoogleAnalyticsV4.instance.LogFirebaseEvent ("DeathModeKill_10th");
				}
			}
		}
	}

	IEnumerator EndChallengeMode()
	{
		yield return null;
	}

	public void HandleCollisionWithPlayer(Vector3 po, bool isCollisionWithCar, WeaponManager.WEAPON_TYPE weaponType)
	{
		// A car collision shakes the camera even during the cooldown, because the shake comes
		// before the isJustCollided return.
		if (isCollisionWithCar) {
			iTween.ShakePosition (gamePlayController.main3DCamera.gameObject, new Vector3(1, 1, 1), .6f);
		}
		
		if (isCollisionWithCar) {
			if (isJustCollided)
				return;
			StartCoroutine (EnableJustCollided ());
		}

		// The damage amount comes from WeaponManager. The bar fill updates only while health is 0
		// or more, so it never goes negative.
		float damageTaken = WeaponManager.instance.GetDamageAmount (weaponType);
		health -= damageTaken;
		gamePlayController.ToggleTaxiHealthReducedTexts (true, "-" + damageTaken.ToString ());

		ShowRedRedParticles ();
		if (health >= 0) {
			gamePlayController.taxiHealthBarImage.fillAmount = health / originalHealth;
		}

		if (isCollisionWithCar) {
			SoundController.Static.PlayCarCrashSound ();
			Vibration.Vibrate (50);
		}

		// Every hit sets the target speed to 15 and fades out any rigidbody velocity.
		NEW_SPEED = 15;
		if (!isVelResetGoingOn) {
			StopCoroutine (ResetVelocity ());
			StartCoroutine (ResetVelocity ());
		}

		// Death is handled only in the double-attack sub-mode. Only the four gun types also shake
		// the camera and show an explosion at po.
		if (health <= 0) {
			if (MainMenuNew.currentSubGameMode == MainMenuNew.SubGameMode.DOUBLE_ATTACK_DEATH_MODE) {
				if (weaponType == WeaponManager.WEAPON_TYPE.BAZOOKA) {
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:Bazooka");
				}
			
				if (weaponType == WeaponManager.WEAPON_TYPE.MACHINE_GUN) {
					iTween.ShakePosition (GeneralManager.instance.gamePlayController.main3DCamera.gameObject, new Vector3 (1, 1, 1), .6f);
					F3DFXController.instance.ShowCarExplosionEffect (po);
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:MachineGun");
				} else if (weaponType == WeaponManager.WEAPON_TYPE.SOLO_GUN) {
					iTween.ShakePosition (GeneralManager.instance.gamePlayController.main3DCamera.gameObject, new Vector3 (1, 1, 1), .6f);
					F3DFXController.instance.ShowCarExplosionEffect (po);
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:SoloGun");
				} else if (weaponType == WeaponManager.WEAPON_TYPE.PLASMA_MINIGUN) {
					iTween.ShakePosition (GeneralManager.instance.gamePlayController.main3DCamera.gameObject, new Vector3 (1, 1, 1), .6f);
					F3DFXController.instance.ShowCarExplosionEffect (po);
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:PlasmaMiniGun");
				} else if (weaponType == WeaponManager.WEAPON_TYPE.PLASMA_GUN) {
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:PlasmaGun");
					iTween.ShakePosition (GeneralManager.instance.gamePlayController.main3DCamera.gameObject, new Vector3 (1, 1, 1), .6f);
					F3DFXController.instance.ShowCarExplosionEffect (po);
				} else if (weaponType == WeaponManager.WEAPON_TYPE.LASER_GUN) {
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:LaserImpulse");
				} else if (weaponType == WeaponManager.WEAPON_TYPE.TASER_GUN) {
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:TaserGun");
				} else if (weaponType == WeaponManager.WEAPON_TYPE.ROCKET_LAUNCHER) {
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:RocketLauncher");
				} else if (weaponType == WeaponManager.WEAPON_TYPE.DUAL_ROCKET_LAUNCHER) {
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:DualRocketLauncher");
				} else if (weaponType == WeaponManager.WEAPON_TYPE.QUAD_ROCKET_LAUNCHER) {
					GoogleAnalyticsV4.instance.LogEvent ("KilledByWeapon:QUADRocketLauncher");
				}

				StartCoroutine (BlinkOpponentCar ());
			}
		}
	}
}
