/*
 * Starts a fresh game through to the main menu and checks what launch leaves behind: a launch
 * count of 1, no stored interstitial counter, bazooka data with its six speed steps, an opponent
 * plasma-beam record, a main menu object, and no engine exceptions.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void LaunchCountsTheStartLoadsRemoteDefaultsAndOpensTheMainMenu()
    {
        Game.ToMainMenu();
        Assert.Equal(1, GeneralManager.instance.GetLaunchNumber());
        Assert.Equal(0, PlayerPrefs.GetInt("InterstitialAdCounter", 0));
        WeaponManager.WeaponInfoForUse bazooka = WeaponManager.instance.weaponBazookaInfoForUse;
        Assert.Equal(WeaponManager.WEAPON_TYPE.BAZOOKA, bazooka.WeaponId);
        Assert.Equal(new[] { 2000, 2400, 2800, 3200, 3600, 4000 }, bazooka.SpeedUpgrades);
        Assert.NotNull(OpponentWeaponManager.instance.opponentWeaponPlasmaBeamHeavyInfoForUse);
        Assert.NotNull(Object.FindObjectOfType<MainMenuNew>());
        Assert.Empty(Engine.Exceptions);
    }
}
