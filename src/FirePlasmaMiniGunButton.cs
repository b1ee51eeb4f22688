/*
 * Drives the plasma minigun fire button. While the pointer is held, Update fires through the
 * gameplay controller at a fixed interval and refreshes the remaining-ammo text after each shot.
 * When the magazine size from WeaponManager is spent, it greys the weapon image and runs a timed
 * reload on the fill bar, then restores the colour and count.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirePlasmaMiniGunButton : MonoBehaviour
{
    private bool isPointerDown = false;
    public GamePlayController gameplayController;
    public Text ammoCountText;
    private int ammoFiredCount = 0;

    public Image reloadFillBar;
    public Image weaponImage;

    private float reloadTime;
    private int ammoCount;

    private float elapsedTime;

    private bool isReloading;

    private float fillAmt = 0f;



    void Start()
    {

    }

    private void OnEnable()
    {
        isPointerDown = false;

        ammoCount = WeaponManager.instance.GetAmmoCountForFire(WeaponManager.WEAPON_TYPE.PLASMA_MINIGUN);
        reloadTime = WeaponManager.instance.GetReloadTimeAmount(WeaponManager.WEAPON_TYPE.PLASMA_MINIGUN);
        ammoFiredCount = 0;
        ammoCountText.text = (ammoCount - ammoFiredCount).ToString();
    }

    /// <summary>
    /// Clears the held flag so a button hidden while pressed does not resume firing when shown
    /// again.
    /// </summary>
    private void OnDisable()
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

    void Update()
    {
        if (isReloading)
        {
            // Fill rises by deltaTime over reloadTime; for example, a 3 s reload at 30 fps adds
            // about 0.011 per frame and ends after about 90 frames.
            fillAmt += Time.deltaTime / reloadTime;
            reloadFillBar.fillAmount = fillAmt;
            if (fillAmt >= 1f)
            {
                isReloading = false;
                // The bar is left full to show the weapon is ready, and fillAmt is reset for the
                // next reload.
                reloadFillBar.fillAmount = 1;
                fillAmt = 0;
                weaponImage.color = WeaponManager.instance.weaponImageColor;
                ammoFiredCount = 0;
                ammoCountText.text = (ammoCount - ammoFiredCount).ToString();
            }
            return;
        }

        if (isPointerDown)
        {
            // elapsedTime only grows while held and is not cleared on release, so part of a wait
            // carries into the next press; the strict test means a little over 0.2 s between
            // shots.
            elapsedTime += Time.deltaTime;
            if (elapsedTime > 0.2f)
            {
                elapsedTime = 0;
                gameplayController.FirePlasmaMiniGun();
                ammoFiredCount++;
                ammoCountText.text = (ammoCount - ammoFiredCount).ToString();
            }
        }

        // Zero remaining rounds triggers the reload; ammoCount and reloadTime are fetched again so
        // the next magazine uses current WeaponManager values.
        if (ammoFiredCount >= ammoCount)
        {
            weaponImage.color = WeaponManager.instance.weaponImageDeactiveColor;
            fillAmt = 0;
            reloadFillBar.fillAmount = fillAmt;
            ammoCount = WeaponManager.instance.GetAmmoCountForFire(WeaponManager.WEAPON_TYPE.PLASMA_MINIGUN);
            reloadTime = WeaponManager.instance.GetReloadTimeAmount(WeaponManager.WEAPON_TYPE.PLASMA_MINIGUN);
            isReloading = true;
            ammoFiredCount = 0;
        }
    }
}
