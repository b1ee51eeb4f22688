using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One weapon in the weapons panel's carousel: its title, picture, lock and stat bars, filled as the
/// panel's own bars are (level * 20 / 100). Init reads them when the panel opens and again after an
/// unlock or an upgrade. Its buttons unlock the weapon for coins and equip it into a slot.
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

    void OnEnable()
    {
        Init();
    }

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

    /// <summary>
    /// Pays the weapon's unlock cost as the panel's buy button pays for an upgrade: equal coins are enough.
    /// </summary>
    public void UnlockPressed()
    {
        WeaponManager weapons = WeaponManager.instance;
        if (weapons.IsUnlocked(weaponId))
            return;
        int cost = weapons.GetWeaponUnlockCost(weaponId);
        if (cost > GeneralManager.instance.GetTotalCoins())
        {
            weapons.weaponsPanel.noEnoughCoinsText.SetActive(true);
            return;
        }
        GeneralManager.instance.SetTotalCoins(GeneralManager.instance.GetTotalCoins() - cost);
        weapons.UnlockWeapon(weaponId);
        weapons.weaponsPanel.weaponUnlockSuccessful.SetActive(true);
        GoogleAnalyticsV4.instance.LogEvent("WeaponUnlock:" + weaponId.ToString() + ":Coins");
        GoogleAnalyticsV4.instance.LogResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, GoogleAnalyticsV4.ITEM_TYPE_UNLOCKWEAPON, weaponId.ToString(), "Coins", cost);
        Init();
    }

    public void EquipAsWeapon1Pressed()
    {
        Equip(1);
    }

    public void EquipAsWeapon2Pressed()
    {
        Equip(2);
    }

    /// <summary>
    /// An unlocked weapon that neither slot holds goes into the slot: saved, live, on the panel and on the run's fire buttons.
    /// </summary>
    void Equip(int slot)
    {
        WeaponManager weapons = WeaponManager.instance;
        if (!weapons.IsUnlocked(weaponId))
            return;
        if (weapons.weapon1 == weaponId || weapons.weapon2 == weaponId)
        {
            weapons.weaponsPanel.weaponAlreadySelectedMessageBox.SetActive(true);
            return;
        }
        if (slot == 1)
        {
            weapons.weapon1 = weaponId;
            weapons.SetWeapon1(weaponId);
            weapons.weaponsPanel.UpdateWeapon1Details();
        }
        else
        {
            weapons.weapon2 = weaponId;
            weapons.SetWeapon2(weaponId);
            weapons.weaponsPanel.UpdateWeapon2Details();
        }
        weapons.weaponsPanel.gamePlayController.UpdateWeaponButtons();
    }
}
