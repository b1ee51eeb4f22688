/*
 * Drives the laser gun's HUD fire button. While the pointer is held, each Update fires one shot
 * through the gameplay controller. When the magazine size read from WeaponManager is used up, the
 * button greys out and a reload fill bar runs for reloadTime seconds before firing resumes.
 * OnPointerDown and OnPointerUp only set the held flag, and Update does all the firing and
 * reloading.
 */
using UnityEngine;
using UnityEngine.UI;
using Forge3D;

public class FireLaserGunButton : MonoBehaviour {

	bool isPointerDown = false;

	[Header ("GamePlayController_Script")]
	public GamePlayController gameplayController;

	[Header ("HUD_LaserGun_Script")]
	public Text ammoCountText;

	int ammoFiredCount = 0;

	[Header ("Common")]

	[Header ("  ")]
	public Image reloadFillBar;
	public Image weaponImage;
	int reloadTime;
	int ammoCount;

	float elapsedTime = 0f;
	bool isReloading = false;
	float fillAmt = 0f;

	void Start () {

	}

	void OnEnable () {
		isPointerDown = false;
		ammoFiredCount = 0;
		reloadTime = WeaponManager.instance.GetReloadTimeAmount (WeaponManager.WEAPON_TYPE.LASER_GUN);
		ammoCount = WeaponManager.instance.GetAmmoCountForFire (WeaponManager.WEAPON_TYPE.LASER_GUN);
		ammoCountText.text = (ammoCount - ammoFiredCount).ToString ();
	}

	void OnDisable () {
		isPointerDown = false;
	}

	public void OnPointerDown () {
		isPointerDown = true;
	}

	public void OnPointerUp () {
		isPointerDown = false;
	}

	void Update () {

		if (isReloading) {
			// Each frame adds its share of the reload. With reloadTime 2 and a 0.02 s frame,
			// fillAmt grows by 0.01, so about 100 frames fill the bar.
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
				gameplayController.FireLaserGun ();
				ammoFiredCount++;
			}
			// Shots are counted per frame, so a magazine of 30 empties after 30 held frames.
			// Reload time and magazine size are re-read here, so WeaponManager changes apply to
			// the next magazine.
			if (ammoFiredCount >= ammoCount) {
				weaponImage.color = WeaponManager.instance.weaponImageDeactiveColor;
				fillAmt = 0f;
				reloadFillBar.fillAmount = fillAmt;
				reloadTime = WeaponManager.instance.GetReloadTimeAmount (WeaponManager.WEAPON_TYPE.LASER_GUN);
				ammoCount = WeaponManager.instance.GetAmmoCountForFire (WeaponManager.WEAPON_TYPE.LASER_GUN);
				isReloading = true;
				ammoFiredCount = 0;
			}
		}
	}

}
