/*
 * Drives an on-screen plasma gun fire button. Pointer callbacks set a held flag, and Update calls
 * the gameplay controller on every frame that flag is set, counting shots against a magazine size
 * read from WeaponManager. At that size the weapon image is greyed and a reload fills the bar over
 * the reload time.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirePlasmaGunButton : MonoBehaviour
{
    private bool isPointerDown = false;
    public GamePlayController gameplayController;
    public Text ammoCountText;
    private int ammoFiredCount = 0;

    public Image reloadFillBar;
    public Image weaponImage;

    private int ammoCount;
    private float reloadTime;

    private float elapsedTime;

    private bool isReloading;

    private float fillAmt = 0f;


    void Start()
    {

    }

    /// <summary>
    /// Runs each time the button is shown: it re-reads the magazine size and reload time and
    /// restores a full count, but leaves a reload in progress untouched.
    /// </summary>
    private void OnEnable()
    {
        isPointerDown = false;

        ammoCount = WeaponManager.instance.GetAmmoCountForFire(WeaponManager.WEAPON_TYPE.PLASMA_GUN);
        reloadTime = WeaponManager.instance.GetReloadTimeAmount(WeaponManager.WEAPON_TYPE.PLASMA_GUN);
        ammoFiredCount = 0;
        ammoCountText.text = (ammoCount - ammoFiredCount).ToString();
    }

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
            // Each frame adds its share of the reload time; with reloadTime 2 at 60 fps that is
            // about 0.0083 per frame, so about 120 frames.
            fillAmt += Time.deltaTime / reloadTime;
            reloadFillBar.fillAmount = fillAmt;
            if (fillAmt >= 1f)
            {
                isReloading = false;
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
            gameplayController.FirePlasmaGun();
            ammoFiredCount++;
        }

        // Checked in the same frame as the shot, so the reload begins right after the last round;
        // re-reading values here applies WeaponManager changes from the next magazine.
        if (ammoFiredCount >= ammoCount)
        {
            weaponImage.color = WeaponManager.instance.weaponImageDeactiveColor;
            fillAmt = 0;
            reloadFillBar.fillAmount = fillAmt;
            ammoCount = WeaponManager.instance.GetAmmoCountForFire(WeaponManager.WEAPON_TYPE.PLASMA_GUN);
            reloadTime = WeaponManager.instance.GetReloadTimeAmount(WeaponManager.WEAPON_TYPE.PLASMA_GUN);
            isReloading = true;
            ammoFiredCount = 0;
        }
    }
}
