/*
 * Drives the dual rocket launcher button. While it is held and no reload is running, it fires once
 * per frame through GamePlayController. After the WeaponManager magazine count is spent, it greys
 * the icon and runs a reload bar.
 */
using UnityEngine;
using UnityEngine.UI;
public class FireDualRocketLauncherButton : MonoBehaviour {

    bool isPointerDown = false;
    public GamePlayController gameplayController;
    public Text ammoCountText;

	private int ammoFiredCount = 0;
	public Image reloadFillBar;
	public Image weaponImage;

    private float reloadTime;
    private int ammoCount;
	/// <summary>
	/// Seconds since the last shot; each shot resets it, and it is read while reloading.
	/// </summary>
	private float elapsedTime = 0f;
	// Use this for initialization
	void Start () {
		
	}

    void OnEnable()
    {
        isPointerDown = false;
        reloadTime = WeaponManager.instance.GetReloadTimeAmount(WeaponManager.WEAPON_TYPE.DUAL_ROCKET_LAUNCHER);
        ammoCount = WeaponManager.instance.GetAmmoCountForFire(WeaponManager.WEAPON_TYPE.DUAL_ROCKET_LAUNCHER);
        ammoFiredCount = 0;
        ammoCountText.text = (ammoCount - ammoFiredCount) + "";
    }

	public void OnPointerDown()
    {
        isPointerDown = true;
    }

    public void OnPointerUp()
    {
        isPointerDown = false;
    }

    void OnDisable()
	{
		isPointerDown = false;
	}

	private bool isReloading = false;
    private float fillAmt = 0;

    // Update is called once per frame
	void Update () {
        
        if (isReloading)
		{
			// The bar stays still until a full second has passed since the last shot and then
			// fills over reloadTime, so a 3-second reload ends about 4 seconds after the final
			// shot.
			elapsedTime += Time.deltaTime;
			if (elapsedTime < 1)
			{
				return;
			}
            fillAmt += Time.deltaTime * (1f / (reloadTime - 0f));
			reloadFillBar.fillAmount = fillAmt;
			if (fillAmt >= 1)
			{
				isReloading = false;
				reloadFillBar.fillAmount = 1;
				fillAmt = 0;

                weaponImage.color = WeaponManager.instance.weaponImageColor;
                ammoFiredCount = 0;
                ammoCountText.text = (ammoCount - ammoFiredCount) + "";
            }
		}
        else
		{
			if (isPointerDown)
			{
				gameplayController.FireDualRocketLauncher();
				elapsedTime = 0;
				ammoFiredCount++;
			}
            
			// The text set here uses the count from before the reset. With a 4-round magazine it
			// shows 4 − 4 = 0 until the reload finishes and restores 4.
			if (ammoFiredCount >= ammoCount)
			{
                weaponImage.color = WeaponManager.instance.weaponImageDeactiveColor;
                fillAmt = 0;
                reloadFillBar.fillAmount = fillAmt;
                reloadTime = WeaponManager.instance.GetReloadTimeAmount(WeaponManager.WEAPON_TYPE.DUAL_ROCKET_LAUNCHER);
				ammoCount = WeaponManager.instance.GetAmmoCountForFire(WeaponManager.WEAPON_TYPE.DUAL_ROCKET_LAUNCHER);
				ammoCountText.text = (ammoCount - ammoFiredCount) + "";
				isReloading = true;
                ammoFiredCount = 0;
            }
		}
	}
}
