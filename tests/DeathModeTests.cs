// Death modes and weapons (jobs 15 and 16): firing, hits, eliminations, the tutorial's shooting step, the weapons panel.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Forge3D;

public class DeathModeTests
{
    // From the main menu into a death mode on the City level, until the countdown is over.
    static GamePlayController Enter(string modeButton)
    {
        // Each entry runs as a command in turn: a short wait, the mode's button on MainMenuNew,
        // another wait, then the City level.
        foreach (string press in new[] { "wait 0.1", "MainMenuNew." + modeButton, "wait 0.5", "MainMenuNew.CityLevelClicked" }) Commands.Execute(press);
        // Fails if the Ingame level and the end of the countdown do not both come within 20
        // seconds.
        Game.RunUntil(() => Application.loadedLevelName == "Ingame" && !UIControl.isCountdownGoingOn, 20f, "the run");
        return GeneralManager.instance.gamePlayController;
    }

    // The player steers to line the gun up with the target (the taxi unless given), as one does watching the screen.
    static void PlayUntil(System.Func<bool> done, float seconds, string what, System.Func<Transform> target = null)
    {
        // Without a target it aims at whichever of the two taxi types is in the scene; the cast to
        // MonoBehaviour gives the ?? operator one type for both.
        target = target ?? (() => (Object.FindObjectOfType<TaxiAsOpponent_DeathMode>() ?? (MonoBehaviour)Object.FindObjectOfType<TaxiAsOpponent_DeathMode_DoubleAttack>()).transform);
        Game.RunUntil(() =>
        {
            Transform aim = target();
            // A missing target gives a gap of zero, so the car is not steered.
            float gap = aim == null ? 0f : aim.position.x - GameObject.Find("PlayerCar").transform.position.x;
            // The tilt is the gap over 10, held to ±0.1: a gap of 0.5 tilts 0.05, a gap of 3 or
            // more tilts the full 0.1. It is set again every time the condition is checked.
            Input.acceleration = new Vector3(Mathf.Clamp(gap / 10f, -0.1f, 0.1f), 0f, 0f);
            return done();
        }, seconds, what);
    }

    // Quits and launches again on the same saved data, as a player does to start with a new saved pair.
    static void Relaunch()
    {
        // The engine is reset and saved prefs are read back before the scenes start again, so
        // values saved before the relaunch are what the new run loads.
        Engine.Reset();
        PlayerPrefs.Reload();
        Scenes.Start();
        Game.RunUntil(() => Application.loadedLevelName == "MainMenu", 15f, "the main menu");
    }

    /// <summary>
    /// Looks for a spawned object of that name in the pool named GeneratedPool, passing over null
    /// entries.
    /// </summary>
    static bool Spawned(string name) { return F3DPoolManager.Pools["GeneratedPool"].spawned.Any(t => t != null && t.name == name); }

    [Fact]
    public void DeathModeFiresTheTwoWeaponsTeachesShootingAndEliminatesTheTaxi()
    {
        Game.ToMainMenu();
        // A fixed seed keeps the run repeatable.
        Random.InitState(1);
        GamePlayController gpc = Enter("PlayButtonClicked");
        // With nothing saved the pair is the bazooka and the machine gun, and the bazooka's
        // tutorial hint is up.
        Assert.True(gpc.weaponButton_Bazooka.activeSelf && gpc.weaponButton_MachineGun.activeSelf);
        Assert.False(gpc.weaponButton_SoloGun.activeSelf);
        Assert.True(gpc.tutorialManager.bazookaButtonTutorial.activeSelf);
        PoliceAsPlayer_DeathMode police = GameObject.Find("PlayerCar").GetComponent<PoliceAsPlayer_DeathMode>();

        // Both fire buttons are pressed down and not let go for the rest of the run.
        Commands.Execute("down FireBazookaButton");
        Commands.Execute("down FireMachineGunButton");
        PlayUntil(() => GeneralManager.instance.IsEntireTutorialDone(), 10f, "the shooting step");
        // Finishing the shooting step stores 1 under this key and hides the hint.
        Assert.Equal(1, PlayerPrefs.GetInt("TUTORIAL_NEW:AMMO_FIRED"));
        Assert.False(gpc.tutorialManager.bazookaButtonTutorial.activeSelf);

        PlayUntil(() => TaxiAsOpponent_DeathMode.health < 100f, 20f, "a hit");
        // The damage text shows -45 for a bazooka hit or -5 for a machine-gun hit.
        Assert.Contains(gpc.taxiHealthReducedTextList, t => t.gameObject.activeSelf && (t.text == "-45" || t.text == "-5"));
        float before = police.health;
        PlayUntil(() => gpc.enemiesEliminatedCount == 1, 60f, "an elimination");
        Assert.Equal("1", gpc.enemiesEliminatedText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalSuspectsEliminated"));
        // An elimination raises the police car's health.
        Assert.True(police.health > before);
        // The taxi is back at full health within a second.
        Game.RunUntil(() => TaxiAsOpponent_DeathMode.health == 100f, 1f, "the respawn");
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TwoShotsLandingAsTheTaxiDiesCountOneElimination()
    {
        // The same check runs in each of the two death modes, each starting from the main menu.
        foreach (string mode in new[] { "PlayButtonClicked", "DoubleAttackDeathModeSelected" })
        {
            Game.ToMainMenu();
            Random.InitState(5);
            // The tutorial is marked done and the plasma gun saved as the second weapon; the
            // relaunch makes the new run load them.
            GeneralManager.instance.SetCurrentTutorialStep(TutorialManager.TUTORIAL_STEPS.TUTORIAL_DONE);
            WeaponManager.instance.SetWeapon2(WeaponManager.WEAPON_TYPE.PLASMA_GUN);
            Relaunch();
            GamePlayController gpc = Enter(mode);
            // The player keeps to the middle lane, where an eliminated taxi comes back, and fires both weapons as the taxi crosses it
            // with 40 health left: the bazooka's 45 eliminates it, and the plasma gun's shot lands in the same frame.
            Transform taxi = (Object.FindObjectOfType<TaxiAsOpponent_DeathMode>() ?? (MonoBehaviour)Object.FindObjectOfType<TaxiAsOpponent_DeathMode_DoubleAttack>()).transform;
            // A new empty object sits at the origin, so aiming at it steers the player to x 0, the
            // middle lane.
            Transform me = GameObject.Find("PlayerCar").transform, middle = new GameObject("MiddleLane").transform;
            PlayUntil(() => System.Math.Abs(taxi.position.x) < 1f && System.Math.Abs(me.position.x) < 0.2f, 30f, "the taxi crossing the middle lane", () => middle);
            // Both taxi types keep their health in a static field, so this one assignment covers
            // whichever mode is running.
            TaxiAsOpponent_DeathMode.health = TaxiAsOpponent_DeathMode_DoubleAttack.health = 40f;
            Commands.Execute("down FireBazookaButton");
            Commands.Execute("down FirePlasmaGunButton");
            PlayUntil(() => gpc.enemiesEliminatedCount > 0, 1f, "the elimination", () => middle);
            // Half a second more gives the late shot time to count twice if it were going to.
            Scenes.Run(0.5f);
            // Only one elimination is counted and saved, though two shots landed.
            Assert.Equal(1, gpc.enemiesEliminatedCount);
            Assert.Equal(1, PlayerPrefs.GetInt("TotalSuspectsEliminated"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void WeaponsPanelUpgradesTheBazookaDamageForCoinsAndItHitsHarder()
    {
        Game.ToMainMenu();
        Random.InitState(5);
        GeneralManager.instance.SetTotalCoins(2500);
        GamePlayController gpc = Enter("PlayButtonClicked");
        // Opening the weapons panel turns off the main 3D camera; cancelling turns it back on.
        Commands.Execute("GamePlayController.WeaponsButtonPressed");
        WeaponsPanel panel = Object.FindObjectOfType<WeaponsPanel>();
        Assert.False(gpc.main3DCamera.enabled);
        Assert.Equal("Bazooka", panel.weapon1Title.text);

        Commands.Execute("WeaponsPanel.Weapon1_DamagePlusPressed");
        // The first damage step for the bazooka costs 1000: 2500 - 1000 leaves 1500 coins.
        Assert.Equal("1000", panel.upgradeCostText.text);
        Commands.Execute("WeaponsPanel.UpgradeBoxBuyPressed");
        Assert.Equal(1500, GeneralManager.instance.GetTotalCoins());
        // One bought step fills the bar to 0.2 and saves 1 as the bazooka's damage bar number.
        Assert.Equal(0.2f, panel.weapon1_DamageBar.fillAmount, 3);
        Assert.Equal(1, PlayerPrefs.GetInt("BAZOOKADamageBarNumber"));
        Assert.True(panel.upgradeSuccessful_Damage.activeSelf);

        Commands.Execute("WeaponsPanel.CancelButtonPressed");
        Assert.False(gpc.weaponsPanel.activeSelf);
        Assert.True(gpc.main3DCamera.enabled);
        Commands.Execute("down FireBazookaButton");
        PlayUntil(() => TaxiAsOpponent_DeathMode.health < 100f, 30f, "a bazooka hit");
        // A bazooka hit now takes 50 instead of the 45 seen with no upgrade.
        Assert.Equal(50f, 100f - TaxiAsOpponent_DeathMode.health);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheCardsUnlockAndEquipTwoNewWeaponsThatBothFireOnTheTaxi()
    {
        Game.ToMainMenu();
        Random.InitState(5);
        GeneralManager.instance.SetCurrentTutorialStep(TutorialManager.TUTORIAL_STEPS.TUTORIAL_DONE);
        GeneralManager.instance.SetTotalCoins(100);
        GamePlayController gpc = Enter("PlayButtonClicked");
        Commands.Execute("GamePlayController.WeaponsButtonPressed");
        WeaponsPanel panel = Object.FindObjectOfType<WeaponsPanel>();
        Assert.Equal("Plasma Beam", GameObject.Find("WeaponElement_PlasmaBeam").GetComponent<WeaponElement>().title.text);

        Commands.Execute("WeaponElement_PlasmaBeam.UnlockPressed");
        // With 100 coins the Plasma Beam's unlock is refused: the notice shows, nothing is
        // unlocked and no coins are taken.
        Assert.True(panel.noEnoughCoinsText.activeSelf);
        Assert.False(WeaponManager.instance.IsUnlocked(WeaponManager.WEAPON_TYPE.PLASMA_BEAM));
        Assert.Equal(100, GeneralManager.instance.GetTotalCoins());
        Game.RunUntil(() => !panel.noEnoughCoinsText.activeSelf, 5f, "the notice to close");

        GeneralManager.instance.SetTotalCoins(50000);
        foreach (string press in new[] { "WeaponElement_SoloGun.UnlockPressed", "WeaponElement_PlasmaBeam.UnlockPressed",
            "WeaponElement_SoloGun.EquipAsWeapon1Pressed", "WeaponElement_PlasmaBeam.EquipAsWeapon2Pressed", "WeaponsPanel.CancelButtonPressed" })
            Commands.Execute(press);
        // Each unlock takes its own cost from the 50000.
        Assert.Equal(50000 - WeaponManager.instance.GetWeaponUnlockCost(WeaponManager.WEAPON_TYPE.SOLO_GUN) - WeaponManager.instance.GetWeaponUnlockCost(WeaponManager.WEAPON_TYPE.PLASMA_BEAM), GeneralManager.instance.GetTotalCoins());
        // Equipping saves the Plasma Beam as the second weapon; the first is now the Solo Gun and
        // the bazooka's button is gone.
        Assert.Equal((int)WeaponManager.WEAPON_TYPE.PLASMA_BEAM, PlayerPrefs.GetInt("CurrentWeapon2"));
        Assert.Equal("Solo Gun", panel.weapon1Title.text);
        Assert.False(gpc.weaponButton_Bazooka.activeSelf);
        Commands.Execute("down FireSoloGunButton");
        Commands.Execute("down FirePlasmaBeamButton");
        PlayUntil(() => Spawned("SoloGunMuzzle") && Spawned("PlasmaBeam") && TaxiAsOpponent_DeathMode.health < 100f, 30f, "hits from the new pair");
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// Kinds and Shots run in step: the entry at index i is the weapon whose WEAPON_TYPE value is i
    /// (see the casts below) and the name of what it puts in the pool when it fires.
    /// </summary>
    static readonly string[] Kinds = { "Bazooka", "MachineGun", "SoloGun", "PlasmaGun", "TaserGun", "LaserGun", "PlasmaMiniGun",
        "RocketLauncher", "DualRocketLauncher", "QuadRocketLauncher", "PlasmaBeam", "PlasmaBeamHeavy" };
    static readonly string[] Shots = { "BazookaMuzzle", "VulcanMuzzle", "SoloGunMuzzle", "PlasmaGunMuzzle", "TaserGunMuzzle", "LaserImpulseMuzzle",
        "PlasmaMiniGunMuzzle", "RocketLauncherMuzzle", "DualRocketLauncherMuzzle", "QuadRocketLauncherMuzzle", "PlasmaBeam", "PlasmaBeamHeavy" };

    [Fact]
    public void EachSavedPairShowsItsTwoButtonsAndFiresItsOwnKinds()
    {
        Game.ToMainMenu();
        // Six saved pairs in turn: 0 with 1, 2 with 3, and so on, each loaded by a relaunch.
        for (int i = 0; i < Kinds.Length; i += 2)
        {
            WeaponManager.instance.SetWeapon1((WeaponManager.WEAPON_TYPE)i);
            WeaponManager.instance.SetWeapon2((WeaponManager.WEAPON_TYPE)(i + 1));
            Relaunch();
            Enter("PlayButtonClicked");
            // The type names of every component in the scene that begin with Fire and end with
            // Button, sorted so the order they were found in does not matter.
            string[] buttons = Object.FindObjectsOfType<MonoBehaviour>().Select(b => b.GetType().Name).Where(n => n.StartsWith("Fire") && n.EndsWith("Button")).OrderBy(n => n).ToArray();
            Assert.Equal(new[] { "Fire" + Kinds[i] + "Button", "Fire" + Kinds[i + 1] + "Button" }.OrderBy(n => n), buttons);
            foreach (string button in buttons) Commands.Execute("down " + button);
            // Each pair gets two seconds to put both of its shots in the pool.
            Game.RunUntil(() => Spawned(Shots[i]) && Spawned(Shots[i + 1]), 2f, Kinds[i] + " and " + Kinds[i + 1] + " shots");
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void AmmoReloadTimeAndFireDurationFollowTheSavedUpgradeLevels()
    {
        Game.ToMainMenu();
        GeneralManager.instance.SetCurrentTutorialStep(TutorialManager.TUTORIAL_STEPS.TUTORIAL_DONE);
        WeaponManager.instance.SetWeapon1(WeaponManager.WEAPON_TYPE.MACHINE_GUN);
        WeaponManager.instance.SetWeapon2(WeaponManager.WEAPON_TYPE.PLASMA_BEAM);
        // Saved levels: machine-gun ammo at 2, its reload time at 4, and plasma-beam fire duration
        // at 1; the asserts below read them as a clip of 80, a reload of about 2 seconds and a
        // beam of about 7.
        WeaponManager.instance.SetAmmoBarNumber(WeaponManager.WEAPON_TYPE.MACHINE_GUN, 2);
        WeaponManager.instance.SetReloadTimeBarNumber(WeaponManager.WEAPON_TYPE.MACHINE_GUN, 4);
        WeaponManager.instance.SetFireDurationBarNumber(WeaponManager.WEAPON_TYPE.PLASMA_BEAM, 1);
        Relaunch();
        Random.InitState(5);
        GamePlayController gpc = Enter("PlayButtonClicked");
        Text ammo = gpc.weaponButton_MachineGun.GetComponent<FireMachineGunButton>().ammoCountText;
        Assert.Equal("80", ammo.text);

        Commands.Execute("down FireMachineGunButton");
        Commands.Execute("down FirePlasmaBeamButton");
        float start = Time.time, beamEnd = 0f;
        // Records the first time no plasma beam is spawned and always answers false, so it never
        // ends the wait itself; it only rides along with the check each frame.
        System.Func<bool> beamWatch = () => { if (beamEnd == 0f && !Spawned("PlasmaBeam")) beamEnd = Time.time; return false; };
        Game.RunUntil(() => beamWatch() || ammo.text == "0", 12f, "the clip of 80 to empty");
        float emptied = Time.time;
        Game.RunUntil(() => ammo.text == "80", 3f, "the reload");
        // The clip refills 1.9 to 2.1 seconds after it emptied.
        Assert.InRange(Time.time - emptied, 1.9f, 2.1f);
        // The beam lasted 6.9 to 7.1 seconds from the press.
        Assert.InRange(beamEnd - start, 6.9f, 7.1f);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WeaponsPanelRefusesAMaxedStatAndShortCoinsAndUpgradesForAVideo()
    {
        Game.ToMainMenu();
        GeneralManager.instance.SetTotalCoins(500);
        // Bar number 5 is taken as the maxed damage level.
        WeaponManager.instance.SetDamageBarNumber(WeaponManager.WEAPON_TYPE.BAZOOKA, 5);
        Enter("PlayButtonClicked");
        Commands.Execute("GamePlayController.WeaponsButtonPressed");
        WeaponsPanel panel = Object.FindObjectOfType<WeaponsPanel>();

        Commands.Execute("WeaponsPanel.Weapon1_DamagePlusPressed");
        // Asking to upgrade a maxed stat shows the maxed notice instead of the upgrade box.
        Assert.True(panel.alreadyMaxedOut_Damage.activeSelf);
        Assert.False(panel.upgradeBox.activeSelf);

        // Weapon 2 is the machine gun by default; 500 coins are too few for its reload upgrade, so
        // the level stays 0.
        Commands.Execute("WeaponsPanel.Weapon2_ReloadTimePlusPressed");
        Commands.Execute("WeaponsPanel.UpgradeBoxBuyPressed");
        Assert.True(panel.noEnoughCoinsText.activeSelf);
        Assert.Equal(0, WeaponManager.instance.GetReloadTimeBarNumber(WeaponManager.WEAPON_TYPE.MACHINE_GUN));

        // Watching a video grants the upgrade without coins: level 1, a 0.2 fill both on the panel
        // and on the second carousel element, coins still 500.
        Commands.Execute("WeaponsPanel.UpgradeBoxWatchVideoPressed");
        Game.RunUntil(() => panel.upgradeSuccessful_ReloadTime.activeSelf, 1f, "the video's reward");
        Assert.Equal(1, WeaponManager.instance.GetReloadTimeBarNumber(WeaponManager.WEAPON_TYPE.MACHINE_GUN));
        Assert.Equal(0.2f, panel.weapon2_ReloadTimeBar.fillAmount, 3);
        Assert.Equal(0.2f, panel.characterCorousal.elementList[1].GetComponent<WeaponElement>().reloadTimeBar.fillAmount, 3);
        Assert.Equal(500, GeneralManager.instance.GetTotalCoins());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void InDoubleAttackTheTaxiFiresBackWithTheChosenWeapons()
    {
        Game.ToMainMenu();
        Enter("DoubleAttackDeathModeSelected");
        // The two selections pick the weapons the taxi fires back with.
        Commands.Execute("GamePlayController.DoubleAttack_RocketSelected");
        Commands.Execute("GamePlayController.DoubleAttack_SoloGunSelected");
        PoliceAsPlayer_DeathMode_DoubleAttack police = GameObject.Find("PlayerCar").GetComponent<PoliceAsPlayer_DeathMode_DoubleAttack>();
        Game.RunUntil(() => Spawned("RocketLauncherMuzzle") || Spawned("SoloGunMuzzle"), 20f, "the taxi's first shot");
        // Waits for the police car's health to stop being a whole number, which is how this run
        // recognises a hit.
        Game.RunUntil(() => police.health % 1f != 0f, 1f, "the police taking the hit");
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PooledBeamsStayWithTheCarThatFiresThem()
    {
        foreach (var (kind, weapon) in new[] { ("PlasmaBeam", WeaponManager.WEAPON_TYPE.PLASMA_BEAM), ("PlasmaBeamHeavy", WeaponManager.WEAPON_TYPE.PLASMA_BEAM_HEAVY) })
        {
            Game.ToMainMenu();
            GeneralManager.instance.SetCurrentTutorialStep(TutorialManager.TUTORIAL_STEPS.TUTORIAL_DONE);
            WeaponManager.instance.SetWeapon2(weapon);
            Relaunch();
            Random.InitState(5);
            Enter("DoubleAttackDeathModeSelected");
            Commands.Execute("GamePlayController.DoubleAttack_" + kind + "Selected");
            Commands.Execute("down Fire" + kind + "Button");
            // With the button still held, the player's beam ends on its own at its fire duration.
            Game.RunUntil(() => !Spawned(kind), 10f, "the player's beam to end at its fire duration");
            Game.RunUntil(() => Spawned(kind), 60f, "the taxi's beam");
            // Lifting the finger only now must not end the taxi's beam, which is checked next.
            Commands.Execute("up Fire" + kind + "Button"); // the finger lifts after the beam has ended
            Assert.True(Spawned(kind), kind);
            // The press sits inside the condition after !Spawned(kind), so it is made once the
            // taxi's beam is gone, and the next beam spawned reuses the pooled one.
            Game.RunUntil(() => !Spawned(kind) && Commands.Execute("down Fire" + kind + "Button") != null && Spawned(kind), 10f, "the player's next beam, which reuses the taxi's pooled one");
            Scenes.Run(0.1f);
            Transform beam = F3DPoolManager.Pools["GeneratedPool"].spawned.First(t => t != null && t.name == kind);
            // The beam is nearer in z to the player's car than to the taxi, so the reused object
            // follows its new firer.
            Assert.True(System.Math.Abs(beam.position.z - PoliceAsPlayer_DeathMode_DoubleAttack.thisPosition.z) < System.Math.Abs(beam.position.z - Object.FindObjectOfType<TaxiAsOpponent_DeathMode_DoubleAttack>().transform.position.z), kind + " stays with the player");
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void ARunDrainedToNothingEndsOnceSoAQuickReviveHolds()
    {
        Game.ToMainMenu();
        GamePlayController gpc = Enter("PlayButtonClicked");
        int ended = 0;
        // Counts every raise of the static gameEnded event; removed in finally so it does not
        // carry into other runs.
        System.EventHandler count = (sender, args) => ended++;
        PoliceAsPlayer_DeathMode.gameEnded += count;
        try
        {
            PoliceAsPlayer_DeathMode police = GameObject.Find("PlayerCar").GetComponent<PoliceAsPlayer_DeathMode>();
            // Health far below zero; the run must end once only, so the revive below holds.
            police.SetHealth(-100);
            Game.RunUntil(() => ended > 0, 2f, "the end of the run");
            Commands.Execute("RevivePanel.ReviveIfTutorialIsNotDone");
            Game.RunUntil(() => !GamePlayController.isGameEnded, 5f, "the revive");
            // Still one end after the revive: the drained health did not end the run again, the
            // menu is closed and health is back at 100.
            Assert.Equal(1, ended);
            Assert.False(gpc.reviveMenu_Hunt.activeSelf);
            Assert.Equal(100f, police.health);
            Assert.Empty(Engine.Exceptions);
        }
        finally { PoliceAsPlayer_DeathMode.gameEnded -= count; }
    }

    [Fact]
    public void ATrafficCarInTheLineOfFireBurns()
    {
        Game.ToMainMenu();
        GamePlayController gpc = Enter("PlayButtonClicked");
        Commands.Execute("down FireMachineGunButton");
        // Aims at the active traffic car with the lowest z, or at nothing if none is active.
        System.Func<Transform> nearest = () => gpc.trafficCars.Where(car => car.activeSelf).OrderBy(car => car.transform.position.z).FirstOrDefault()?.transform;
        PlayUntil(() => gpc.burningTaxi1.activeSelf, 30f, "a shot traffic car", nearest);
        // Exactly one traffic car is marked as hit by ammo.
        trafficCar shot = gpc.trafficCars.Select(car => car.GetComponent<trafficCar>()).Single(car => car.isAmmoCollided);
        // The burning effect appears within 3 of the shot car's x.
        Assert.InRange(gpc.burningTaxi1.transform.position.x - shot.transform.position.x, -3f, 3f);
        float z = shot.transform.position.z;
        Game.RunUntil(() => !shot.isAmmoCollided, 0.1f, "the shot car to leave the road");
        Assert.True(shot.transform.position.z > z + 300f); // it left and came back as new traffic further on
        Assert.False(GamePlayController.isGameEnded);
        Assert.Empty(Engine.Exceptions);
    }
}
