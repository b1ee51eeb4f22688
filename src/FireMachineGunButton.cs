/*
 * Drives the machine gun button. While it is held and no reload is running, it fires at a limited
 * rate through GamePlayController and updates the remaining-ammo text after each shot. Once the
 * WeaponManager magazine is empty, it greys the icon and fills a reload bar over the reload time.
 */
using UnityEngine;
using UnityEngine.UI;
public class FireMachineGunButton : MonoBehaviour {

	bool isPointerDown = false;
	public GamePlayController gameplayController;
	public Text ammoCountText;

	private int ammoFiredCount = 0;
	public Image reloadFillBar;
	public Image weaponImage;

	private float reloadTime;
	private int ammoCount;
	private float elapsedTime=0;
	private float timert;
	private bool isReloading = false;
	private float fillAmt=0;
	// Use this for initialization
	void Start () {
		
	}
	void OnEnable()
    {
		isPointerDown = false;
		ammoFiredCount = 0;
		reloadTime = WeaponManager.instance.GetReloadTimeAmount (WeaponManager.WEAPON_TYPE.MACHINE_GUN);
		ammoCount = WeaponManager.instance.GetAmmoCountForFire (WeaponManager.WEAPON_TYPE.MACHINE_GUN);
		ammoCountText.text = (ammoCount-ammoFiredCount) + "";
    }

	void OnDisable()
	{
		isPointerDown = false;
	}

	public void OnPointerDown()
	{
		isPointerDown = true;
	}

	public void OnPointerUp()
	{
		isPointerDown = false;
	}

	// Update is called once per frame
	void Update () {
		
		if(isReloading)
		{
			// The fill advances by deltaTime / reloadTime and restores full ammo when it reaches
			// 1.
			fillAmt += Time.deltaTime * (1f/(reloadTime-0f));
			reloadFillBar.fillAmount = fillAmt;
			if (fillAmt >= 1)
			{
				isReloading = false;
				reloadFillBar.fillAmount = 1;
				fillAmt = 0;

				weaponImage.color = WeaponManager.instance.weaponImageColor;
				ammoFiredCount = 0;
				ammoCountText.text =  (ammoCount-ammoFiredCount) + "";
			}
		}
		else
		{
			if(isPointerDown)
			{
				// Held time adds up across frames and is not cleared on release. A shot needs more
				// than 0.1 s, so at 0.03 s per frame the fourth frame reaches 0.12 and fires,
				// about 8 shots per second.
				elapsedTime += Time.deltaTime;
				if (elapsedTime > 0.1f) {
					elapsedTime = 0;
					gameplayController.FireMachineGun ();
					ammoFiredCount++;
					ammoCountText.text = (ammoCount - ammoFiredCount) + "";
				}
			}

			if(ammoFiredCount >= ammoCount)
			{
				weaponImage.color = WeaponManager.instance.weaponImageDeactiveColor;
				fillAmt = 0;
				reloadFillBar.fillAmount = fillAmt;
				reloadTime = WeaponManager.instance.GetReloadTimeAmount (WeaponManager.WEAPON_TYPE.MACHINE_GUN);
				ammoCount = WeaponManager.instance.GetAmmoCountForFire (WeaponManager.WEAPON_TYPE.MACHINE_GUN);
				isReloading = true;
				ammoFiredCount = 0;
			}
		}
	
	}
}
