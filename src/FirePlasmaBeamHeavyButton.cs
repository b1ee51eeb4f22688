/*
 * Drives the heavy plasma beam's HUD button. A press spawns the heavy beam and its looping sound,
 * and holding keeps them alive until the summed hold time reaches fireDuration seconds. Update
 * then despawns both, greys the weapon image and fills the reload bar over reloadTime seconds.
 * Releases before the limit despawn the beam without resetting elapsedTime, so several short
 * bursts share one fireDuration. A live beam is re-placed every frame at the 3D heavy weapon's
 * position and the car upper body's yaw.
 */
using UnityEngine;
using UnityEngine.UI;
using Forge3D;

public class FirePlasmaBeamHeavyButton : MonoBehaviour {

	bool isPointerDown = false;

	[Header ("GamePlayController_Script")]
	public GamePlayController gameplayController;

	[Header ("HUD_PlasmaBeamHeavy_Script")]
	Transform plasmaBeamHeavyTransform;
	Transform plasmaBeamHeavyAudioLoopTransform;

	int reloadTime;

	float elapsedTime = 0f;
	bool isReloading = false;

	[Header ("Common")]
	public Image weaponImage;
	public Image reloadFillBar;
	int fireDuration;
	float fillAmt = 0f;
	int ammoFiredCount;
	public Text ammoCountText;
	int ammoCount;

	void Start () {

	}

	void OnEnable () {
		isPointerDown = false;
		ammoCount = WeaponManager.instance.GetAmmoCountForFire (WeaponManager.WEAPON_TYPE.PLASMA_BEAM_HEAVY);
		reloadTime = WeaponManager.instance.GetReloadTimeAmount (WeaponManager.WEAPON_TYPE.PLASMA_BEAM_HEAVY);
		ammoFiredCount = 0;
		ammoCountText.text = (ammoCount - ammoFiredCount).ToString ();
	}

	public void OnPointerDown () {
		// Reloading blocks new beams, so presses during the fill bar spawn nothing.
		if (!isReloading) {
			plasmaBeamHeavyTransform = gameplayController.FirePlasmaBeamHeavy ();
			plasmaBeamHeavyAudioLoopTransform = F3DAudioController.instance.PlasmaBeamHeavyLoop (this.transform.position, this.transform.parent);
			fireDuration = WeaponManager.instance.GetFireDuration (WeaponManager.WEAPON_TYPE.PLASMA_BEAM_HEAVY);
			isPointerDown = true;
		}
	}

	void OnDisable () {
		// Despawns any live beam and sound loop whenever the button is disabled mid-fire.
		OnPointerUp ();
	}

	public void OnPointerUp () {
		// Clearing the flag first stops Update counting hold time even if no beam was spawned.
		isPointerDown = false;
		if (plasmaBeamHeavyTransform != null) {
			F3DPoolManager.Pools ["GeneratedPool"].Despawn (plasmaBeamHeavyTransform);
			plasmaBeamHeavyTransform = null;
		}
		if (plasmaBeamHeavyAudioLoopTransform != null) {
			F3DPoolManager.Pools ["GeneratedPool"].Despawn (plasmaBeamHeavyAudioLoopTransform);
			plasmaBeamHeavyAudioLoopTransform = null;
		}
	}

	void Update () {

		if (isReloading) {
			// With reloadTime 4 and 0.02 s frames, fillAmt gains 0.005 per frame, so the bar fills
			// in about 200 frames and then resets to 0 for the next reload.
			fillAmt += Time.deltaTime / reloadTime;
			reloadFillBar.fillAmount = fillAmt;
			if (fillAmt >= 1f) {
				isReloading = false;
				reloadFillBar.fillAmount = 1f;
				fillAmt = 0f;
				weaponImage.color = WeaponManager.instance.weaponImageColor;
				ammoFiredCount = 0;
				ammoCountText.text = (ammoCount - ammoFiredCount).ToString ();
			}
		} else {
			if (isPointerDown) {
				elapsedTime += Time.deltaTime;
				// Hold time is only counted while pressed. With fireDuration 5, two 2.5 s holds
				// trigger the reload.
				if (elapsedTime >= fireDuration) {
					OnPointerUp();
					weaponImage.color = WeaponManager.instance.weaponImageDeactiveColor;
					fillAmt = 0f;
					reloadFillBar.fillAmount = fillAmt;
					reloadTime = WeaponManager.instance.GetReloadTimeAmount (WeaponManager.WEAPON_TYPE.PLASMA_BEAM_HEAVY);
					elapsedTime = 0f;
					isReloading = true;
				}
			}
		}

		// Applies whenever a beam exists, keeping it on the weapon mount with only the turret's Y
		// rotation.
		if (plasmaBeamHeavyTransform != null) {
			plasmaBeamHeavyTransform.position = gameplayController.policeAsPlayerDeathMode_Common_Script.weapon3D_PlasmaBeamHeavy.transform.position;
			plasmaBeamHeavyTransform.rotation = Quaternion.Euler (0f, gameplayController.policeAsPlayerDeathMode_Common_Script.carUpperBody.transform.eulerAngles.y, 0f);
		}
	}

}
