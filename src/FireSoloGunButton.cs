/*
 * Fires the solo gun at a fixed cadence while a UI button is held and updates the remaining-ammo
 * label after each shot. Once the magazine is spent, it switches to a timed reload shown on a fill
 * bar. WeaponManager supplies the magazine size and reload time on enable and at the start of each
 * reload.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireSoloGunButton : MonoBehaviour
{
    bool isPointerDown;

    public GamePlayController gameplayController;
    public Text ammoCountText;
    int ammoFiredCount;

    public Image reloadFillBar;
    public Image weaponImage;

    int ammoCount;

    float reloadTime;
    /// <summary>
    /// Time held since the last shot. It is not cleared when the pointer is released, so a partial
    /// wait carries over into the next press.
    /// </summary>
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

        reloadTime = WeaponManager.instance.GetReloadTimeAmount(WeaponManager.WEAPON_TYPE.SOLO_GUN);
        ammoCount = WeaponManager.instance.GetAmmoCountForFire(WeaponManager.WEAPON_TYPE.SOLO_GUN);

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
            elapsedTime += Time.deltaTime;

            // The strict comparison needs more than 0.2 seconds of held time per shot, giving at
            // most about five shots per second. Any time beyond 0.2 is dropped when the sum resets
            // to zero.
            if (elapsedTime > 0.2f)
            {
                elapsedTime = 0f;

                gameplayController.FireSoloGun();
                ammoFiredCount++;

                ammoCountText.text = (ammoCount - ammoFiredCount).ToString();
            }
        }

        // This check comes after the firing block, so the frame of the last shot starts the reload
        // at once, and the label already shows 0 until the refill finishes.
        if (ammoFiredCount >= ammoCount)
        {
            //Grey out weapon image and reload
            weaponImage.color = WeaponManager.instance.weaponImageDeactiveColor;

            fillAmt = 0f;
            reloadFillBar.fillAmount = fillAmt;

            reloadTime = WeaponManager.instance.GetReloadTimeAmount(WeaponManager.WEAPON_TYPE.SOLO_GUN);
            ammoCount = WeaponManager.instance.GetAmmoCountForFire(WeaponManager.WEAPON_TYPE.SOLO_GUN);

            isReloading = true;
            ammoFiredCount = 0;
        }
    }
}
