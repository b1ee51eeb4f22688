/*
 * Drives the taser gun fire button. A held pointer makes Update fire the taser through the
 * gameplay controller once per frame, counting each shot. When the count reaches the magazine size
 * from WeaponManager, the button greys its image, refills the bar over the reload time and then
 * shows a full count again.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireTaserGunButton : MonoBehaviour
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
    /// OnEnable resets the held flag and shot count and re-reads weapon values, but isReloading and
    /// fillAmt keep their state, so a reload interrupted by disabling continues.
    /// </summary>
    private void OnEnable()
    {
        isPointerDown = false;

        reloadTime = WeaponManager.instance.GetReloadTimeAmount(WeaponManager.WEAPON_TYPE.TASER_GUN);
        ammoCount = WeaponManager.instance.GetAmmoCountForFire(WeaponManager.WEAPON_TYPE.TASER_GUN);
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
        // While reloading, Update returns early, so no shots are fired and no depletion check runs
        // until the bar reaches 1.
        if (isReloading)
        {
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

        // No rate limit applies here; at 60 fps a held pointer spends a 30-round magazine in half
        // a second.
        if (isPointerDown)
        {
            gameplayController.FireTaserGun();
            ammoFiredCount++;
        }

        // The shot count is zeroed here and again when the reload ends, so the text shows the full
        // magazine when firing resumes.
        if (ammoFiredCount >= ammoCount)
        {
            weaponImage.color = WeaponManager.instance.weaponImageDeactiveColor;
            fillAmt = 0;
            reloadFillBar.fillAmount = fillAmt;
            reloadTime = WeaponManager.instance.GetReloadTimeAmount(WeaponManager.WEAPON_TYPE.TASER_GUN);
            ammoCount = WeaponManager.instance.GetAmmoCountForFire(WeaponManager.WEAPON_TYPE.TASER_GUN);
            isReloading = true;
            ammoFiredCount = 0;
        }
    }
}
