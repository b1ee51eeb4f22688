/*
 * Drives the plasma beam's HUD button. A press spawns the beam and a looping sound, and holding
 * keeps them for up to fireDuration seconds. After that, Update despawns both and starts a reload
 * shown on the fill bar. Releasing early despawns the beam but keeps elapsedTime, so beam time
 * adds up across presses until the limit. While a beam exists, Update keeps it at the 3D weapon's
 * position, turned to the car upper body's yaw.
 */
using UnityEngine;
using UnityEngine.UI;
using Forge3D;

public class FirePlasmaBeamButton : MonoBehaviour {

	bool isPointerDown = false;

	[Header ("GamePlayController_Script")]
	public GamePlayController gameplayController;

	[Header ("HUD_PlasmaBeam_Script")]
	Transform plasmaBeamTransform;
	int fireDuration;
	float fillAmt = 0f;
	int ammoFiredCount;
	int ammoCount;

	public Text ammoCountText;

	[Header ("Common")]

	public Image weaponImage;
	public Image reloadFillBar;
	int reloadTime;

	Transform plasmaBeamAudioLoopTransform;

	void Start () {
	}

	void OnEnable () {
		isPointerDown = false;
		ammoCount = WeaponManager.instance.GetAmmoCountForFire (WeaponManager.WEAPON_TYPE.PLASMA_BEAM);
		reloadTime = WeaponManager.instance.GetReloadTimeAmount (WeaponManager.WEAPON_TYPE.PLASMA_BEAM);
		ammoFiredCount = 0;
		ammoCountText.text = (ammoCount - ammoFiredCount).ToString ();
	}

	public void OnPointerDown () {
		// Presses during a reload are ignored, so nothing spawns until the fill bar completes.
		if (!isReloading) {
			plasmaBeamTransform = gameplayController.FirePlasmaCanon ();
			plasmaBeamAudioLoopTransform = F3DAudioController.instance.LightningGunLoop (this.transform.position, this.transform.parent);
			fireDuration = WeaponManager.instance.GetFireDuration (WeaponManager.WEAPON_TYPE.PLASMA_BEAM);
			isPointerDown = true;
		}
	}

	void OnDisable () {
		// Disabling the button despawns any live beam and audio loop, so neither keeps running
		// when the HUD hides.
		OnPointerUp ();
	}

	public void OnPointerUp () {
		// Each pooled object is returned to GeneratedPool and nulled, so repeat calls from
		// OnDisable, Update or the pointer do nothing.
		if (plasmaBeamTransform != null) {
			F3DPoolManager.Pools ["GeneratedPool"].Despawn (plasmaBeamTransform);
			plasmaBeamTransform = null;
		} 
		if (plasmaBeamAudioLoopTransform != null) {
			F3DPoolManager.Pools ["GeneratedPool"].Despawn (plasmaBeamAudioLoopTransform);
			plasmaBeamAudioLoopTransform = null;
		}

		isPointerDown = false;
	}

	bool isReloading = false;
	float elapsedTime = 0f;

	void Update () {
		if (isReloading) {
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
				// With fireDuration 3, the beam ends once held frames total 3 s. OnPointerUp then
				// clears it before the reload starts.
				if (elapsedTime >= fireDuration) {
					OnPointerUp();
					weaponImage.color = WeaponManager.instance.weaponImageDeactiveColor;
					fillAmt = 0f;
					reloadFillBar.fillAmount = fillAmt;
					reloadTime = WeaponManager.instance.GetReloadTimeAmount (WeaponManager.WEAPON_TYPE.PLASMA_BEAM);
					elapsedTime = 0f;
					isReloading = true;
				}
			}
		}

		// Runs in every state and rotates only about Y, so the beam stays level as it follows the
		// turret.
		if (plasmaBeamTransform != null) {
			plasmaBeamTransform.position = gameplayController.policeAsPlayerDeathMode_Common_Script.weapon3D_PlasmaBeam.transform.position;
			plasmaBeamTransform.rotation = Quaternion.Euler (0f, gameplayController.policeAsPlayerDeathMode_Common_Script.carUpperBody.transform.eulerAngles.y, 0f);
		}
	
	}

}
