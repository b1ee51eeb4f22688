/*
 * Turns a hold-to-fire button into rocket launcher shots. Each frame the pointer is held fires
 * once through the gameplay controller and counts toward the magazine. Reaching the magazine size
 * greys the weapon image and starts a reload shown on a fill bar. Magazine size and reload time
 * are read from WeaponManager on enable and again whenever a reload begins, so the next magazine
 * uses the current values. The ammo label is written only on enable and when a reload completes.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireRocketLauncherButton : MonoBehaviour
{
    bool isPointerDown;

    public GamePlayController gameplayController;
    public Text ammoCountText;
    int ammoFiredCount;

    public Image reloadFillBar;
    public Image weaponImage;

    int ammoCount;
    float reloadTime;

    float elapsedTime;
    bool isReloading;
    float fillAmt;



    // Use this for initialization
    void Start()
    {

    }



    void OnEnable()
    {
        isPointerDown = false;
        ammoCount = WeaponManager.instance.GetAmmoCountForFire(WeaponManager.WEAPON_TYPE.ROCKET_LAUNCHER);
        reloadTime = WeaponManager.instance.GetReloadTimeAmount(WeaponManager.WEAPON_TYPE.ROCKET_LAUNCHER);

        ammoFiredCount = 0;
        ammoCountText.text = (ammoCount - ammoFiredCount).ToString();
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
    void Update()
    {
        if (isReloading)
        {
            // Each frame adds its share of reloadTime, so the bar reaches 1 after reloadTime
            // seconds; a 2 second reload at 60 fps takes about 120 frames.
            fillAmt += (Time.deltaTime / reloadTime);
            reloadFillBar.fillAmount = fillAmt;

            if (fillAmt >= 1f)
            {
                isReloading = false;
                reloadFillBar.fillAmount = 1f;
                fillAmt = 0f;

                weaponImage.color = WeaponManager.instance.weaponImageColor;

                ammoFiredCount = 0;

                ammoCountText.text = (ammoCount - ammoFiredCount).ToString();
            }

            return;
        }

        if (isPointerDown)
        {
            gameplayController.FireRocketLauncher();
            ammoFiredCount++;
        }

        if (ammoFiredCount >= ammoCount)
        {
            //Grey out weapon image and reload
            weaponImage.color = WeaponManager.instance.weaponImageDeactiveColor;

            fillAmt = 0f;
            reloadFillBar.fillAmount = fillAmt;

            ammoCount = WeaponManager.instance.GetAmmoCountForFire(WeaponManager.WEAPON_TYPE.ROCKET_LAUNCHER);
            reloadTime = WeaponManager.instance.GetReloadTimeAmount(WeaponManager.WEAPON_TYPE.ROCKET_LAUNCHER);

            isReloading = true;
            ammoFiredCount = 0;
        }
    }
}
