/*
 * Drives the bazooka fire button. While the button is held and no reload is running, Update fires
 * one shot per frame through GamePlayController. Once the magazine size from WeaponManager is used
 * up, the icon greys out and a fill bar runs through the reload time before firing is allowed
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireBazookaButton : MonoBehaviour {

	bool isPointerDown = false;
	public GamePlayController gameplayController;
	public Text ammoCountText;

	private int ammoFiredCount = 0;
	public Image reloadFillBar;
	public Image weaponImage;

	private float reloadTime;
	private int ammoCount;

	private float elapsedTime=0;

	private bool isReloading = false;
	private float fillAmt=0;

	void Start () {
		
	}
	void OnEnable()
    {
		isPointerDown = false;
		ammoFiredCount = 0;
		// Reload time and magazine size are read again on every enable and at the start of every
		// reload, so changes in WeaponManager take effect at those points.
		reloadTime = WeaponManager.instance.GetReloadTimeAmount (WeaponManager.WEAPON_TYPE.BAZOOKA);
		ammoCount = WeaponManager.instance.GetAmmoCountForFire (WeaponManager.WEAPON_TYPE.BAZOOKA);
		ammoCountText.text = (ammoCount - ammoFiredCount) + "";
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
			
            // The fill grows by deltaTime / reloadTime, so a 2-second reload reaches 1 after about
            // 2 seconds at any frame rate.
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
				gameplayController.FireBazooka ();
				ammoFiredCount++;
            }

			if(ammoFiredCount >= ammoCount)
            {
				weaponImage.color = WeaponManager.instance.weaponImageDeactiveColor;
				fillAmt = 0;
				reloadFillBar.fillAmount = fillAmt;
				reloadTime = WeaponManager.instance.GetReloadTimeAmount (WeaponManager.WEAPON_TYPE.BAZOOKA);
				ammoCount = WeaponManager.instance.GetAmmoCountForFire (WeaponManager.WEAPON_TYPE.BAZOOKA);
				ammoCountText.text =  (ammoCount-ammoFiredCount) + "";
                isReloading = true;
				ammoFiredCount = 0;
            }
        }
	}
}
