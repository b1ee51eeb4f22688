using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One weapon in the weapons panel's carousel: its title, picture, lock and stat bars, filled as the
/// panel's own bars are (level * 20 / 100). Init reads them again after an unlock or an upgrade.
/// </summary>
public class WeaponElement : MonoBehaviour
{
    public WeaponManager.WEAPON_TYPE weaponId;
    public Text title;
    public Image weaponImage;
    public GameObject lockIcon;
    /// <summary>
    /// The weapon's third stat: speed, fire duration or ammo, in WeaponsPanel's order.
    /// </summary>
    public Image thirdStatBar;
    public Image reloadTimeBar;
    public Image damageBar;

    public void Init()
    {
        WeaponManager weapons = WeaponManager.instance;
        title.text = weapons.GetTitle(weaponId);
        weaponImage.sprite = weapons.GetWeaponImage(weaponId);
        lockIcon.SetActive(!weapons.IsUnlocked(weaponId));
        int thirdStat = weapons.IsSpeedBarEnabled(weaponId) ? weapons.GetSpeedBarNumber(weaponId)
            : weapons.IsFireDurationBarEnabled(weaponId) ? weapons.GetFireDurationBarNumber(weaponId)
            : weapons.GetAmmoBarNumber(weaponId);
        thirdStatBar.fillAmount = thirdStat * 20f / 100;
        reloadTimeBar.fillAmount = weapons.GetReloadTimeBarNumber(weaponId) * 20f / 100;
        damageBar.fillAmount = weapons.GetDamageBarNumber(weaponId) * 20f / 100;
    }
}
