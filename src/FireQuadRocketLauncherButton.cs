/*
 * Runs a hold-to-fire button for the quad rocket launcher. While the pointer is held, each frame
 * fires once through the gameplay controller and counts a shot. When the count reaches the
 * magazine size, the weapon image greys out and a fill bar refills before firing resumes. Magazine
 * size and reload time come from WeaponManager on enable and again whenever a reload starts.
 * OnPointerDown and OnPointerUp only set the flag that Update reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireQuadRocketLauncherButton : MonoBehaviour
{
    bool isPointerDown;

    public GamePlayController gameplayController;
    public Text ammoCountText;
    int ammoFiredCount;

    public Image reloadFillBar;
    public Image weaponImage;

    float reloadTime;
    int ammoCount;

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
        ammoFiredCount = 0;

        reloadTime = WeaponManager.instance.GetReloadTimeAmount(WeaponManager.WEAPON_TYPE.QUAD_ROCKET_LAUNCHER);
        ammoCount = WeaponManager.instance.GetAmmoCountForFire(WeaponManager.WEAPON_TYPE.QUAD_ROCKET_LAUNCHER);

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
            elapsedTime += Time.deltaTime;

            // The bar stays still for two seconds after the last shot, so a full reload takes 2 +
            // reloadTime seconds; a reloadTime of 3 gives 5 seconds.
            if (elapsedTime < 2f)
            {
                return;
            }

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
            gameplayController.FireQuadRocketLauncher();
            ammoFiredCount++;

            elapsedTime = 0f;
        }

        if (ammoFiredCount >= ammoCount)
        {
            //Grey out weapon image and reload
            weaponImage.color = WeaponManager.instance.weaponImageDeactiveColor;

            fillAmt = 0f;
            reloadFillBar.fillAmount = fillAmt;

            reloadTime = WeaponManager.instance.GetReloadTimeAmount(WeaponManager.WEAPON_TYPE.QUAD_ROCKET_LAUNCHER);

            ammoCount = WeaponManager.instance.GetAmmoCountForFire(WeaponManager.WEAPON_TYPE.QUAD_ROCKET_LAUNCHER);
            // ammoFiredCount is not reset until after this line, so with 4 shots fired and a fresh
            // count of 4 the label reads 0 for the whole reload.
            ammoCountText.text = (ammoCount - ammoFiredCount).ToString();

            isReloading = true;
            ammoFiredCount = 0;
        }
    }
}
