/*
 * Holds the weapon catalogue and the player's weapon progress. Each weapon's JSON entry is parsed
 * into integer tables of upgrade costs and values. Upgrade levels ("bar numbers"), unlock flags
 * and the two equipped weapons are read from and written to PlayerPrefs. The lookup methods
 * combine both sources: they take the weapon's stored level and use it as an index into that
 * weapon's table. The tables must be filled in before any lookup runs, because every lookup
 * dereferences them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Scene singleton that other scripts reach through the static instance. It holds one parsed table
/// per weapon, UI images for icons, and cached ammo levels. Most methods are switch statements over
/// WEAPON_TYPE that pick which weapon's table or key to use.
/// </summary>
public class WeaponManager : MonoBehaviour {

	/// <summary>
	/// These values are stored as ints in PlayerPrefs by SetWeapon1 and SetWeapon2. Reordering or
	/// inserting members would change what existing saves decode to. The GetCurrentWeapon defaults
	/// of 0 and 1 also rely on BAZOOKA and MACHINE_GUN keeping those positions.
	/// </summary>
	public enum WEAPON_TYPE
	{
		BAZOOKA = 0,
		MACHINE_GUN,
		SOLO_GUN,
		PLASMA_GUN,
		TASER_GUN,
		LASER_GUN,
		PLASMA_MINIGUN,
		ROCKET_LAUNCHER,
        DUAL_ROCKET_LAUNCHER,
        QUAD_ROCKET_LAUNCHER,
        PLASMA_BEAM,
        PLASMA_BEAM_HEAVY
	}

	/// <summary>
	/// Parsed form of one weapon's entry. Each Cost list is indexed by the next level to buy, and
	/// each value list by the current level. A list stays empty when its source string was empty.
	/// </summary>
	public class WeaponInfoForUse
	{
		//IDs................................................
		public WEAPON_TYPE WeaponId;

		//cost...............................................
		public int UnlockCost;
		public List<int> AmmoUpgradeCost;
		public List<int> SpeedUpgradeCost;
		public List<int> ReloadTimeUpgradeCost;
		public List<int> FireDrationUpgradeCost;
		public List<int> DamageUpgradeCost;

		//value..............................................
		public List<int> AmmoUpgrades;
		public List<int> SpeedUpgrades;
		public List<int> ReloadTimeUpgrades;
		public List<int> FireDrationUpgrades;
		public List<int> DamageUpgrades;
	}


	/// <summary>
	/// Raw shape read by JsonUtility. Every field is a string, and the list fields hold
	/// comma-separated integers that CreateWeaponUsableInfo splits and parses.
	/// </summary>
	[System.Serializable]
	public class WeaponInfo
	{
		//IDs................................................
		public string WeaponId;

		//cost...............................................
		public string UnlockCost;
		public string AmmoUpgradeCost;
		public string AmmoUpgrades;
		public string SpeedUpgradeCost;
		public string SpeedUpgrades;
		public string ReloadTimeUpgradeCost;
		public string ReloadTimeUpgrades;
		public string FireDrationUpgradeCost;
		public string FireDrationUpgrades;
		public string DamageUpgradeCost;
		public string DamageUpgrades;
	}


	/// <summary>
	/// for use in script
	/// </summary>
	[HideInInspector]
	public WeaponInfoForUse weaponBazookaInfoForUse;
	[HideInInspector]
	public WeaponInfoForUse weaponMachineGunInfoForUse;
	[HideInInspector]
	public WeaponInfoForUse weaponSoloGunInfoForUse;
	[HideInInspector]
	public WeaponInfoForUse weaponPlasmaGunInfoForUse;
	[HideInInspector]
	public WeaponInfoForUse weaponTaserGunInfoForUse;
	[HideInInspector]
	public WeaponInfoForUse weaponPlasmaMiniGunInfoForUse;
	[HideInInspector]
	public WeaponInfoForUse weaponRocketLauncherInfoForUse;
    [HideInInspector]
    public WeaponInfoForUse weaponDualRocketLauncherInfoForUse;
    [HideInInspector]
    public WeaponInfoForUse weaponQuadRocketLauncherInfoForUse;
    [HideInInspector]
    public WeaponInfoForUse weaponPlasmaBeamInfoForUse;
    [HideInInspector]
    public WeaponInfoForUse weaponPlasmaBeamHeavyInfoForUse;

	/// <summary>
	/// Shared buffer for building PlayerPrefs keys in GetAmmoBarNumber. It is cleared before each
	/// use, so the calls must not overlap.
	/// </summary>
	StringBuilder strBuilder = new StringBuilder();

	/// <summary>
	/// Set in Awake. GetWeaponImage reads its images through this reference rather than through the
	/// current object.
	/// </summary>
	public static WeaponManager instance = null;

	/// <summary>
	/// Loaded from PlayerPrefs in Start, which replaces the field initializer on weapon2.
	/// </summary>
	public WEAPON_TYPE weapon1;
	public WEAPON_TYPE weapon2 = WEAPON_TYPE.MACHINE_GUN;

	public Image weaponImage_Bazooka;
	public Image weaponImage_MachineGun;
	public Image weaponImage_SoloGun;
	public Image weaponImage_PlasmaGun;
	public Image weaponImage_TaserGun;
	public Image weaponImage_LaserGun;
	public Image weaponImage_PlasmaMiniGun;
	public Image weaponImage_RocketLauncher;
    public Image weaponImage_DualRocketLauncher;
    public Image weaponImage_QuadRocketLauncher;
    public Image weaponImage_PlasmaBeam;
    public Image weaponImage_PlasmaBeamHeavy;
    [HideInInspector]
	public WeaponsPanel weaponsPanel;
	[HideInInspector]
	public Color weaponImageColor = new Color (0f, 252f/255f, 255f);
	[HideInInspector]
	public Color weaponImageDeactiveColor = new Color(0f, 252f/255f, 255f, 0.5f);

	/// <summary>
	/// Suffixes joined to a weapon's enum name to form its PlayerPrefs key, for example "SOLO_GUN"
	/// + "SpeedBarNumber" gives "SOLO_GUNSpeedBarNumber".
	/// </summary>
	const string AmmoBarNumber = "AmmoBarNumber";
	const string SpeedBarNumber = "SpeedBarNumber";
	const string ReloadTimeBarNumber = "ReloadTimeBarNumber";
	const string FireDurationBarNumber = "FireDurationBarNumber";
	const string DamageBarNumber = "DamageBarNumber";

	/// <summary>
	/// A value of -1 means "not loaded yet". GetAmmoBarNumber reads PlayerPrefs on the first call,
	/// keeps the result here, and returns the kept value after that.
	/// </summary>
	int ammoBarNumber_BAZOOKA = -1;
	int ammoBarNumber_MACHINE_GUN = -1;
	int ammoBarNumber_SOLO_GUN = -1;
	int ammoBarNumber_PLASMA_GUN = -1;
	int ammoBarNumber_TASER_GUN = -1;
	int ammoBarNumber_LASER_GUN = -1;
	int ammoBarNumber_PLASMA_MINIGUN = -1;
	int ammoBarNumber_ROCKET_LAUNCHER  = -1;
    int ammoBarNumber_DUAL_ROCKET_LAUNCHER = -1;
    int ammoBarNumber_QUAD_ROCKET_LAUNCHER = -1;

    private static Dictionary<string, int> ks;

	/// <summary>
	/// Turns one weapon's JSON text into a WeaponInfoForUse. The steps are: deserialize to
	/// WeaponInfo, map the id string to the enum, parse the unlock cost, then split and parse each
	/// comma list. A non-numeric unlock cost or list entry makes int.Parse throw, so one bad entry
	/// fails the whole weapon.
	/// </summary>
	public WeaponInfoForUse CreateWeaponUsableInfo(string json)
	{
		WeaponInfo weaponInfo = JsonUtility.FromJson<WeaponInfo>(json);
		WeaponInfoForUse weaponInfoForUse = new WeaponInfoForUse();

		// An id string with no match quietly becomes BAZOOKA, because GetWeaponIdFromString falls
		// back to it.
		weaponInfoForUse.WeaponId = GetWeaponIdFromString(weaponInfo.WeaponId);
		weaponInfoForUse.UnlockCost = int.Parse(weaponInfo.UnlockCost);

		// All ten lists are created up front. A weapon that has no data for a stat still gets an
		// empty list rather than null.
		weaponInfoForUse.AmmoUpgradeCost = new List<int> ();
		weaponInfoForUse.AmmoUpgrades = new List<int> ();
		weaponInfoForUse.DamageUpgradeCost = new List<int> ();
		weaponInfoForUse.DamageUpgrades = new List<int> ();
		weaponInfoForUse.FireDrationUpgradeCost = new List<int> ();
		weaponInfoForUse.FireDrationUpgrades = new List<int> ();
		weaponInfoForUse.ReloadTimeUpgradeCost = new List<int> ();
		weaponInfoForUse.ReloadTimeUpgrades = new List<int> ();
		weaponInfoForUse.SpeedUpgradeCost = new List<int> ();
		weaponInfoForUse.SpeedUpgrades = new List<int> ();

		// An empty source string gives a null array, and the loops below then skip that stat. A
		// string such as "10,,30" gives an empty middle entry, which the loops store as 0.
		string[] ammoCost = weaponInfo.AmmoUpgradeCost.Length	> 0 ? weaponInfo.AmmoUpgradeCost.Split(',')	: null;
		string[] ammo = weaponInfo.AmmoUpgrades.Length 	> 0 ? weaponInfo.AmmoUpgrades.Split(',') 		: null;
		string[] speedCost = weaponInfo.SpeedUpgradeCost.Length 	> 0 ? weaponInfo.SpeedUpgradeCost.Split(',') : null;
		string[] speed = weaponInfo.SpeedUpgrades.Length 	> 0 ? weaponInfo.SpeedUpgrades.Split(',') 		: null;
		string[] reloadTimeCost = weaponInfo.ReloadTimeUpgradeCost.Length 	> 0 ? weaponInfo.ReloadTimeUpgradeCost.Split(',') : null;
		string[] reloadTime = weaponInfo.ReloadTimeUpgrades.Length 	> 0 ? weaponInfo.ReloadTimeUpgrades.Split(',') 		: null;
		string[] fireDurationCost = weaponInfo.FireDrationUpgradeCost.Length 	> 0 ? weaponInfo.FireDrationUpgradeCost.Split(',') : null;
		string[] fireDuration = weaponInfo.FireDrationUpgrades.Length 	> 0 ? weaponInfo.FireDrationUpgrades.Split(',') 		: null;
		string[] damageCost = weaponInfo.DamageUpgradeCost.Length 	> 0 ? weaponInfo.DamageUpgradeCost.Split(',') : null;
		string[] damage = weaponInfo.DamageUpgrades.Length 	> 0 ? weaponInfo.DamageUpgrades.Split(',') 		: null;

		// Reads exactly the first six entries of each non-empty list, and ignores any entries past
		// six. A non-empty list with fewer than six entries throws IndexOutOfRange, because
		// nothing checks the array length.
		for (int i=0; i<6; i++) {
			if (ammoCost != null) {
				if (ammoCost [i].Length > 0) {
					weaponInfoForUse.AmmoUpgradeCost.Add (int.Parse (ammoCost [i]));
				} else {
					weaponInfoForUse.AmmoUpgradeCost.Add (0);
				}
			}

			if (ammo != null) {
				if (ammo [i].Length > 0) {
					weaponInfoForUse.AmmoUpgrades.Add (int.Parse (ammo [i]));
				} else {
					weaponInfoForUse.AmmoUpgrades.Add (0);
				}
			}

			if (speedCost != null) {
				if (speedCost [i].Length > 0) {
					weaponInfoForUse.SpeedUpgradeCost.Add (int.Parse (speedCost [i]));
				} else {
					weaponInfoForUse.SpeedUpgradeCost.Add (0);
				}
			}

			if (speed != null) {
				if (speed [i].Length > 0) {
					weaponInfoForUse.SpeedUpgrades.Add (int.Parse (speed [i]));
				} else {
					weaponInfoForUse.SpeedUpgrades.Add (0);
				}
			}

			if (reloadTimeCost != null) {
				if (reloadTimeCost [i].Length > 0) {
					weaponInfoForUse.ReloadTimeUpgradeCost.Add (int.Parse (reloadTimeCost [i]));
				} else {
					weaponInfoForUse.ReloadTimeUpgradeCost.Add (0);
				}
			}

			if (reloadTime != null) {
				if (reloadTime [i].Length > 0) {
					weaponInfoForUse.ReloadTimeUpgrades.Add (int.Parse (reloadTime [i]));
				} else {
					weaponInfoForUse.ReloadTimeUpgrades.Add (0);
				}
			}

			if (fireDurationCost != null) {
				if (fireDurationCost [i].Length > 0) {
					weaponInfoForUse.FireDrationUpgradeCost.Add (int.Parse (fireDurationCost [i]));
				} else {
					weaponInfoForUse.FireDrationUpgradeCost.Add (0);
				}
			}

			if (fireDuration != null) {
				if (fireDuration [i].Length > 0) {
					weaponInfoForUse.FireDrationUpgrades.Add (int.Parse (fireDuration [i]));
				} else {
					weaponInfoForUse.FireDrationUpgrades.Add (0);
				}
			}

			if (damageCost != null) {
				if (damageCost [i].Length > 0) {
					weaponInfoForUse.DamageUpgradeCost.Add (int.Parse (damageCost [i]));
				} else {
					weaponInfoForUse.DamageUpgradeCost.Add (0);
				}
			}
		}
		// Damage values are read with seven entries, while damage costs use six. A non-empty
		// damage string therefore needs at least seven comma-separated parts.
		for (int i=0; i<7; i++) {
			if (damage != null)
			{
				if (damage [i].Length > 0) {
					weaponInfoForUse.DamageUpgrades.Add (int.Parse (damage [i]));
				} else {
					weaponInfoForUse.DamageUpgrades.Add (0);
				}
			}
		}

		return weaponInfoForUse;
	}

	/// <summary>
	/// Lists the weapons whose panel shows a speed upgrade bar. These are the same five weapons
	/// that GetUpgradeCost_Speed and GetWeaponSpeedAmount look up by name.
	/// </summary>
	public bool IsSpeedBarEnabled(WEAPON_TYPE weaponType)
	{
		switch (weaponType) {
		case WEAPON_TYPE.BAZOOKA: return true;
		case WEAPON_TYPE.PLASMA_GUN: return true;
		case WEAPON_TYPE.ROCKET_LAUNCHER: return true;
        case WEAPON_TYPE.DUAL_ROCKET_LAUNCHER: return true;
        case WEAPON_TYPE.QUAD_ROCKET_LAUNCHER: return true;
		}
		return false;
	}

	/// <summary>
	/// Only the two plasma beam weapons have a fire-duration bar. All other weapons return false.
	/// </summary>
	public bool IsFireDurationBarEnabled(WEAPON_TYPE weaponType)
	{
		switch (weaponType) {
		case WEAPON_TYPE.PLASMA_BEAM: return true;
        case WEAPON_TYPE.PLASMA_BEAM_HEAVY: return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the parsed unlock price for the listed weapons. BAZOOKA, MACHINE_GUN and LASER_GUN
	/// are not listed and return 0.
	/// </summary>
	public int GetWeaponUnlockCost(WEAPON_TYPE weaponType)
	{
		switch (weaponType) {
		case WEAPON_TYPE.SOLO_GUN: return weaponSoloGunInfoForUse.UnlockCost;
		case WEAPON_TYPE.PLASMA_GUN: return weaponPlasmaGunInfoForUse.UnlockCost;
		case WEAPON_TYPE.TASER_GUN: return weaponTaserGunInfoForUse.UnlockCost;
		case WEAPON_TYPE.PLASMA_MINIGUN: return weaponPlasmaMiniGunInfoForUse.UnlockCost;
		case WEAPON_TYPE.ROCKET_LAUNCHER: return weaponRocketLauncherInfoForUse.UnlockCost;
        case WEAPON_TYPE.DUAL_ROCKET_LAUNCHER: return weaponDualRocketLauncherInfoForUse.UnlockCost;
        case WEAPON_TYPE.QUAD_ROCKET_LAUNCHER: return weaponQuadRocketLauncherInfoForUse.UnlockCost;
        case WEAPON_TYPE.PLASMA_BEAM: return weaponPlasmaBeamInfoForUse.UnlockCost;
        case WEAPON_TYPE.PLASMA_BEAM_HEAVY: return weaponPlasmaBeamHeavyInfoForUse.UnlockCost;
        }
		return 0;
	}

	/// <summary>
	/// to convert to string used for PlayerPrefs
	/// </summary>
	public string GetWeaponIdString(WEAPON_TYPE weaponType)
	{
		// Each returned string matches the enum member's name. That is why keys built here in
		// GetAmmoBarNumber line up with keys built with ToString in SetAmmoBarNumber and the other
		// bar methods.
		switch (weaponType) {
		case WEAPON_TYPE.BAZOOKA: return "BAZOOKA";
		case WEAPON_TYPE.MACHINE_GUN: return "MACHINE_GUN";
		case WEAPON_TYPE.SOLO_GUN: return "SOLO_GUN";
		case WEAPON_TYPE.PLASMA_GUN: return "PLASMA_GUN";
		case WEAPON_TYPE.TASER_GUN: return "TASER_GUN";
		case WEAPON_TYPE.LASER_GUN: return "LASER_GUN";
		case WEAPON_TYPE.PLASMA_MINIGUN: return "PLASMA_MINIGUN";
		case WEAPON_TYPE.ROCKET_LAUNCHER: return "ROCKET_LAUNCHER";
        case WEAPON_TYPE.DUAL_ROCKET_LAUNCHER: return "DUAL_ROCKET_LAUNCHER";
        case WEAPON_TYPE.QUAD_ROCKET_LAUNCHER: return "QUAD_ROCKET_LAUNCHER";
        case WEAPON_TYPE.PLASMA_BEAM: return "PLASMA_BEAM";
        case WEAPON_TYPE.PLASMA_BEAM_HEAVY: return "PLASMA_BEAM_HEAVY";
        }
		return string.Empty;
	}

	public WEAPON_TYPE GetWeaponIdFromString(string weaponType)
	{
		// Inverse of GetWeaponIdString. Matching is exact and case-sensitive, and any other text,
		// including null, returns BAZOOKA.
		switch (weaponType) {
		case "BAZOOKA": return WEAPON_TYPE.BAZOOKA;
		case "MACHINE_GUN": return WEAPON_TYPE.MACHINE_GUN;
		case "SOLO_GUN": return WEAPON_TYPE.SOLO_GUN;
		case "PLASMA_GUN": return WEAPON_TYPE.PLASMA_GUN;
		case "TASER_GUN": return WEAPON_TYPE.TASER_GUN;
		case "LASER_GUN": return WEAPON_TYPE.LASER_GUN;
		case "PLASMA_MINIGUN": return WEAPON_TYPE.PLASMA_MINIGUN;
		case "ROCKET_LAUNCHER": return WEAPON_TYPE.ROCKET_LAUNCHER;
        case "DUAL_ROCKET_LAUNCHER": return WEAPON_TYPE.DUAL_ROCKET_LAUNCHER;
        case "QUAD_ROCKET_LAUNCHER": return WEAPON_TYPE.QUAD_ROCKET_LAUNCHER;
        case "PLASMA_BEAM": return WEAPON_TYPE.PLASMA_BEAM;
        case "PLASMA_BEAM_HEAVY": return WEAPON_TYPE.PLASMA_BEAM_HEAVY;
        }
		return WEAPON_TYPE.BAZOOKA;
	}

	/// <summary>
	/// to show upgrade button in weapon panel
	/// </summary>
	public int GetUpgradeCost_Ammo(WEAPON_TYPE weaponType)
	{
		// The cost of the next ammo level is the entry one past the current level. For example, at
		// stored level 2 it returns AmmoUpgradeCost[3]. With six cost entries, level 5 would index
		// past the end and throw, so callers should only ask while a level remains to buy. Weapons
		// not listed here return 0.
		switch (weaponType) {
		case WEAPON_TYPE.MACHINE_GUN: return weaponMachineGunInfoForUse.AmmoUpgradeCost [GetAmmoBarNumber(weaponType)+1];
		case WEAPON_TYPE.SOLO_GUN: return weaponSoloGunInfoForUse.AmmoUpgradeCost [GetAmmoBarNumber(weaponType) + 1];
		case WEAPON_TYPE.PLASMA_MINIGUN: return weaponPlasmaMiniGunInfoForUse.AmmoUpgradeCost [GetAmmoBarNumber(weaponType) + 1];
		}
		return 0;
	}
	/// <summary>
	/// Uses the same next-level rule with the speed level from PlayerPrefs. Level 0 returns
	/// SpeedUpgradeCost[1], so entry 0 is never returned as a price. Weapons outside the five with
	/// speed bars return 0.
	/// </summary>
	public int GetUpgradeCost_Speed(WEAPON_TYPE weaponType)
	{
		switch (weaponType) {
		case WEAPON_TYPE.BAZOOKA: return weaponBazookaInfoForUse.SpeedUpgradeCost [GetSpeedBarNumber(weaponType) + 1];
		case WEAPON_TYPE.PLASMA_GUN: return weaponPlasmaGunInfoForUse.SpeedUpgradeCost [GetSpeedBarNumber(weaponType) + 1];
		case WEAPON_TYPE.ROCKET_LAUNCHER: return weaponRocketLauncherInfoForUse.SpeedUpgradeCost [GetSpeedBarNumber(weaponType) + 1];
        case WEAPON_TYPE.DUAL_ROCKET_LAUNCHER: return weaponDualRocketLauncherInfoForUse.SpeedUpgradeCost [GetSpeedBarNumber(weaponType) + 1];
        case WEAPON_TYPE.QUAD_ROCKET_LAUNCHER: return weaponQuadRocketLauncherInfoForUse.SpeedUpgradeCost [GetSpeedBarNumber(weaponType) + 1];
        }
		return 0;
	}
	/// <summary>
	/// Only the two beam weapons have fire-duration costs. Each indexes its table at the stored
	/// level + 1.
	/// </summary>
	public int GetUpgradeCost_FireDuration(WEAPON_TYPE weaponType)
	{
		switch (weaponType) {
		case WEAPON_TYPE.PLASMA_BEAM:
			return weaponPlasmaBeamInfoForUse.FireDrationUpgradeCost [GetFireDurationBarNumber(weaponType) + 1];
		case WEAPON_TYPE.PLASMA_BEAM_HEAVY:
			return weaponPlasmaBeamHeavyInfoForUse.FireDrationUpgradeCost [GetFireDurationBarNumber(weaponType) + 1];
		}
		return 0;
	}
	/// <summary>
	/// Every weapon except LASER_GUN has a damage upgrade price here. The price is taken at the
	/// current damage level + 1 in that weapon's own table.
	/// </summary>
	public int GetUpgradeCost_Damage(WEAPON_TYPE weaponType)
	{
		switch (weaponType) {
		case WEAPON_TYPE.BAZOOKA: 
			return weaponBazookaInfoForUse.DamageUpgradeCost [GetDamageBarNumber(weaponType) + 1];
		case WEAPON_TYPE.MACHINE_GUN:
			return weaponMachineGunInfoForUse.DamageUpgradeCost [GetDamageBarNumber(weaponType) + 1];
		case WEAPON_TYPE.SOLO_GUN: 
			return weaponSoloGunInfoForUse.DamageUpgradeCost [GetDamageBarNumber(weaponType) + 1];
		case WEAPON_TYPE.PLASMA_GUN: 
			return weaponPlasmaGunInfoForUse.DamageUpgradeCost [GetDamageBarNumber(weaponType) + 1];
		case WEAPON_TYPE.TASER_GUN: 
			return weaponTaserGunInfoForUse.DamageUpgradeCost [GetDamageBarNumber(weaponType) + 1];
		case WEAPON_TYPE.PLASMA_MINIGUN: 
			return weaponPlasmaMiniGunInfoForUse.DamageUpgradeCost [GetDamageBarNumber(weaponType) + 1];
		case WEAPON_TYPE.ROCKET_LAUNCHER: 
			return weaponRocketLauncherInfoForUse.DamageUpgradeCost [GetDamageBarNumber(weaponType) + 1];
        case WEAPON_TYPE.DUAL_ROCKET_LAUNCHER: 
                return weaponDualRocketLauncherInfoForUse.DamageUpgradeCost [GetDamageBarNumber(weaponType) + 1];
        case WEAPON_TYPE.QUAD_ROCKET_LAUNCHER:
                return weaponQuadRocketLauncherInfoForUse.DamageUpgradeCost [GetDamageBarNumber(weaponType) + 1];
        case WEAPON_TYPE.PLASMA_BEAM: 
                return weaponPlasmaBeamInfoForUse.DamageUpgradeCost [GetDamageBarNumber(weaponType) + 1];
        case WEAPON_TYPE.PLASMA_BEAM_HEAVY: 
                return weaponPlasmaBeamHeavyInfoForUse.DamageUpgradeCost [GetDamageBarNumber(weaponType) + 1];
        }
		return 0;
	}
	/// <summary>
	/// Reload-time upgrade price at the next level for each weapon except LASER_GUN, which falls
	/// through to 0.
	/// </summary>
	public int GetUpgradeCost_ReloadTime(WEAPON_TYPE weaponType)
	{
		switch (weaponType) {
		case WEAPON_TYPE.BAZOOKA: return weaponBazookaInfoForUse.ReloadTimeUpgradeCost [GetReloadTimeBarNumber(weaponType) + 1];
		case WEAPON_TYPE.MACHINE_GUN: return weaponMachineGunInfoForUse.ReloadTimeUpgradeCost [GetReloadTimeBarNumber(weaponType) + 1];
		case WEAPON_TYPE.SOLO_GUN: return weaponSoloGunInfoForUse.ReloadTimeUpgradeCost [GetReloadTimeBarNumber(weaponType) + 1];
		case WEAPON_TYPE.PLASMA_GUN: return weaponPlasmaGunInfoForUse.ReloadTimeUpgradeCost [GetReloadTimeBarNumber(weaponType) + 1];
		case WEAPON_TYPE.TASER_GUN: return weaponTaserGunInfoForUse.ReloadTimeUpgradeCost [GetReloadTimeBarNumber(weaponType) + 1];
		case WEAPON_TYPE.PLASMA_MINIGUN: return weaponPlasmaMiniGunInfoForUse.ReloadTimeUpgradeCost [GetReloadTimeBarNumber(weaponType) + 1];
		case WEAPON_TYPE.ROCKET_LAUNCHER: return weaponRocketLauncherInfoForUse.ReloadTimeUpgradeCost [GetReloadTimeBarNumber(weaponType) + 1];
        case WEAPON_TYPE.DUAL_ROCKET_LAUNCHER: return weaponDualRocketLauncherInfoForUse.ReloadTimeUpgradeCost [GetReloadTimeBarNumber(weaponType) + 1];
        case WEAPON_TYPE.QUAD_ROCKET_LAUNCHER: return weaponQuadRocketLauncherInfoForUse.ReloadTimeUpgradeCost [GetReloadTimeBarNumber(weaponType) + 1];
        case WEAPON_TYPE.PLASMA_BEAM: return weaponPlasmaBeamInfoForUse.ReloadTimeUpgradeCost [GetReloadTimeBarNumber(weaponType) + 1];
        case WEAPON_TYPE.PLASMA_BEAM_HEAVY: return weaponPlasmaBeamHeavyInfoForUse.ReloadTimeUpgradeCost [GetReloadTimeBarNumber(weaponType) + 1];
        }
		return 0;
	}

	/// <summary>
	/// Stores the enum's integer value, so a saved weapon depends on the enum order.
	/// </summary>
	public void SetWeapon2(WEAPON_TYPE weaponType)
	{
		PlayerPrefs.SetInt ("CurrentWeapon2", (int)weaponType);
	}

	public void SetWeapon1(WEAPON_TYPE weaponType)
	{
		PlayerPrefs.SetInt ("CurrentWeapon1", (int)weaponType);
	}

	/// <summary>
	/// The default of 0 means BAZOOKA when nothing has been saved.
	/// </summary>
	public WEAPON_TYPE GetCurrentWeapon1()
	{
		return (WEAPON_TYPE)PlayerPrefs.GetInt ("CurrentWeapon1", 0);
	}

	/// <summary>
	/// The default of 1 means MACHINE_GUN, which keeps the two slots distinct on a fresh save.
	/// </summary>
	public WEAPON_TYPE GetCurrentWeapon2()
	{
		return (WEAPON_TYPE)PlayerPrefs.GetInt ("CurrentWeapon2", 1);
	}

	/// <summary>
	/// Returns the ammo used per shot. For MACHINE_GUN, SOLO_GUN and PLASMA_MINIGUN this is the
	/// value at the current ammo level. For example, level 0 returns AmmoUpgrades[0]. Every other
	/// weapon fires one round.
	/// </summary>
	public int GetAmmoCountForFire(WEAPON_TYPE weaponId)
	{
		switch (weaponId) {
		case WEAPON_TYPE.BAZOOKA: return 1;
		case WEAPON_TYPE.MACHINE_GUN: return weaponMachineGunInfoForUse.AmmoUpgrades[GetAmmoBarNumber(weaponId)];
		case WEAPON_TYPE.SOLO_GUN: return weaponSoloGunInfoForUse.AmmoUpgrades[GetAmmoBarNumber(weaponId)];
		case WEAPON_TYPE.PLASMA_GUN: return 1;
		case WEAPON_TYPE.TASER_GUN: return 1;
		case WEAPON_TYPE.LASER_GUN: return 1;
		case WEAPON_TYPE.PLASMA_MINIGUN: return weaponPlasmaMiniGunInfoForUse.AmmoUpgrades[GetAmmoBarNumber(weaponId)];
		case WEAPON_TYPE.ROCKET_LAUNCHER: return 1;
        case WEAPON_TYPE.DUAL_ROCKET_LAUNCHER: return 1;
        case WEAPON_TYPE.QUAD_ROCKET_LAUNCHER: return 1;
		}
		return 1;
	}

	/// <summary>
	/// Returns the beam length at the current fire-duration level.
	/// </summary>
	public int GetFireDuration(WEAPON_TYPE weaponId)
	{
		switch (weaponId) {
		case WEAPON_TYPE.PLASMA_BEAM: return weaponPlasmaBeamInfoForUse.FireDrationUpgrades[GetFireDurationBarNumber(weaponId)];
        case WEAPON_TYPE.PLASMA_BEAM_HEAVY: return weaponPlasmaBeamHeavyInfoForUse.FireDrationUpgrades[GetFireDurationBarNumber(weaponId)];
		}
		// Any weapon other than the two beams reads PLASMA_BEAM's table, indexed by that weapon's
		// own fire-duration level, which defaults to 0.
		return weaponPlasmaBeamInfoForUse.FireDrationUpgrades[GetFireDurationBarNumber(weaponId)];
	}

	/// <summary>
	/// Returns the reload value at the weapon's current reload level.
	/// </summary>
	public int GetReloadTimeAmount(WEAPON_TYPE weaponId)
	{
		// Until the tutorial is fully done, every weapon returns 2 and the tables are not read.
		// Before that point this method does not depend on the parsed data.
		if (!GeneralManager.instance.IsEntireTutorialDone ()) {
			return 2;
		}

		switch (weaponId) {
		case WEAPON_TYPE.BAZOOKA: return weaponBazookaInfoForUse.ReloadTimeUpgrades[GetReloadTimeBarNumber(weaponId)];
		case WEAPON_TYPE.MACHINE_GUN: return weaponMachineGunInfoForUse.ReloadTimeUpgrades[GetReloadTimeBarNumber(weaponId)];
		case WEAPON_TYPE.SOLO_GUN: return weaponSoloGunInfoForUse.ReloadTimeUpgrades[GetReloadTimeBarNumber(weaponId)];
		case WEAPON_TYPE.PLASMA_GUN: return weaponPlasmaGunInfoForUse.ReloadTimeUpgrades[GetReloadTimeBarNumber(weaponId)];
		case WEAPON_TYPE.TASER_GUN: return weaponTaserGunInfoForUse.ReloadTimeUpgrades[GetReloadTimeBarNumber(weaponId)];
		case WEAPON_TYPE.PLASMA_MINIGUN: return weaponPlasmaMiniGunInfoForUse.ReloadTimeUpgrades[GetReloadTimeBarNumber(weaponId)];
		case WEAPON_TYPE.ROCKET_LAUNCHER: return weaponRocketLauncherInfoForUse.ReloadTimeUpgrades[GetReloadTimeBarNumber(weaponId)];
        case WEAPON_TYPE.DUAL_ROCKET_LAUNCHER: return weaponDualRocketLauncherInfoForUse.ReloadTimeUpgrades[GetReloadTimeBarNumber(weaponId)];
        case WEAPON_TYPE.QUAD_ROCKET_LAUNCHER: return weaponQuadRocketLauncherInfoForUse.ReloadTimeUpgrades[GetReloadTimeBarNumber(weaponId)];
        case WEAPON_TYPE.PLASMA_BEAM: return weaponPlasmaBeamInfoForUse.ReloadTimeUpgrades[GetReloadTimeBarNumber(weaponId)];
        case WEAPON_TYPE.PLASMA_BEAM_HEAVY: return weaponPlasmaBeamHeavyInfoForUse.ReloadTimeUpgrades[GetReloadTimeBarNumber(weaponId)];
		}
		// LASER_GUN and any unlisted value read BAZOOKA's table, indexed by their own reload
		// level.
		return weaponBazookaInfoForUse.ReloadTimeUpgrades[GetReloadTimeBarNumber(weaponId)];
	}

	/// <summary>
	/// Returns the damage at the current damage level. Damage tables hold seven entries, so levels
	/// 0 to 6 are valid.
	/// </summary>
	public int GetDamageAmount(WEAPON_TYPE weaponId)
	{
		switch (weaponId) {
		case WEAPON_TYPE.BAZOOKA: return weaponBazookaInfoForUse.DamageUpgrades[GetDamageBarNumber(weaponId)];
		case WEAPON_TYPE.MACHINE_GUN: return weaponMachineGunInfoForUse.DamageUpgrades[GetDamageBarNumber(weaponId)];
		case WEAPON_TYPE.SOLO_GUN: return weaponSoloGunInfoForUse.DamageUpgrades[GetDamageBarNumber(weaponId)];
		case WEAPON_TYPE.PLASMA_GUN: return weaponPlasmaGunInfoForUse.DamageUpgrades[GetDamageBarNumber(weaponId)];
		case WEAPON_TYPE.TASER_GUN: return weaponTaserGunInfoForUse.DamageUpgrades[GetDamageBarNumber(weaponId)];
		case WEAPON_TYPE.PLASMA_MINIGUN: return weaponPlasmaMiniGunInfoForUse.DamageUpgrades[GetDamageBarNumber(weaponId)];
		case WEAPON_TYPE.ROCKET_LAUNCHER: return weaponRocketLauncherInfoForUse.DamageUpgrades[GetDamageBarNumber(weaponId)];
        case WEAPON_TYPE.DUAL_ROCKET_LAUNCHER: return weaponDualRocketLauncherInfoForUse.DamageUpgrades[GetDamageBarNumber(weaponId)];
        case WEAPON_TYPE.QUAD_ROCKET_LAUNCHER: return weaponQuadRocketLauncherInfoForUse.DamageUpgrades[GetDamageBarNumber(weaponId)];
        case WEAPON_TYPE.PLASMA_BEAM: return weaponPlasmaBeamInfoForUse.DamageUpgrades[GetDamageBarNumber(weaponId)];
        case WEAPON_TYPE.PLASMA_BEAM_HEAVY: return weaponPlasmaBeamHeavyInfoForUse.DamageUpgrades[GetDamageBarNumber(weaponId)];
		}
		// Weapons with no case here, such as LASER_GUN, get BAZOOKA's level-0 damage whatever
		// their own stored level is.
		return weaponBazookaInfoForUse.DamageUpgrades[0];
	}

	/// <summary>
	/// Returns the projectile speed at the current speed level for the five speed-bar weapons.
	/// </summary>
	public int GetWeaponSpeedAmount(WEAPON_TYPE weaponId)
	{
		switch (weaponId) {
		case WEAPON_TYPE.BAZOOKA: return weaponBazookaInfoForUse.SpeedUpgrades[GetSpeedBarNumber(weaponId)];
		case WEAPON_TYPE.PLASMA_GUN: return weaponPlasmaGunInfoForUse.SpeedUpgrades[GetSpeedBarNumber(weaponId)];
		case WEAPON_TYPE.ROCKET_LAUNCHER: return weaponRocketLauncherInfoForUse.SpeedUpgrades[GetSpeedBarNumber(weaponId)];
        case WEAPON_TYPE.DUAL_ROCKET_LAUNCHER: return weaponDualRocketLauncherInfoForUse.SpeedUpgrades[GetSpeedBarNumber(weaponId)];
        case WEAPON_TYPE.QUAD_ROCKET_LAUNCHER: return weaponQuadRocketLauncherInfoForUse.SpeedUpgrades[GetSpeedBarNumber(weaponId)];
		}
		// Weapons without a speed bar read BAZOOKA's table at their own speed level, which is
		// usually 0 because nothing raises it for them.
		return weaponBazookaInfoForUse.SpeedUpgrades[GetSpeedBarNumber(weaponId)];
	}

	/// <summary>
	/// Sets a flag under a key such as "ROCKET_LAUNCHERIsUnlocked". Calling it again for the same
	/// weapon is harmless.
	/// </summary>
	public void UnlockWeapon(WEAPON_TYPE weaponId)
	{
		PlayerPrefs.SetInt (weaponId.ToString()+"IsUnlocked", 1);
	}

	/// <summary>
	/// Any stored value other than 0 counts as unlocked, and a missing key counts as locked.
	/// </summary>
	public bool IsUnlocked(WEAPON_TYPE weaponId)
	{
		if (PlayerPrefs.GetInt (weaponId.ToString () + "IsUnlocked", 0) == 0) {
			return false;
		} else {
			return true;
		}
	}

	/// <summary>
	/// Returns the weapon's ammo upgrade level from the cache, loading it from PlayerPrefs with
	/// default 0 on the first request.
	/// </summary>
	public int GetAmmoBarNumber(WEAPON_TYPE weaponId)
	{
		switch (weaponId) 
		{
		case WEAPON_TYPE.MACHINE_GUN: 
		default:
	
				// The key is the enum name plus "AmmoBarNumber", built in the shared strBuilder to
				// avoid string concatenation.
				if (ammoBarNumber_MACHINE_GUN == -1) {
					strBuilder.Remove (0, strBuilder.Length);
					strBuilder.Append (GetWeaponIdString (weaponId));
					strBuilder.Append (AmmoBarNumber);
					ammoBarNumber_MACHINE_GUN = PlayerPrefs.GetInt (strBuilder.ToString(), 0);
				}
			return ammoBarNumber_MACHINE_GUN;
		case WEAPON_TYPE.SOLO_GUN: 

				if (ammoBarNumber_SOLO_GUN == -1) {
				strBuilder.Remove (0, strBuilder.Length);
				strBuilder.Append (GetWeaponIdString (weaponId));
				strBuilder.Append (AmmoBarNumber);
				ammoBarNumber_SOLO_GUN = PlayerPrefs.GetInt (strBuilder.ToString(), 0);
				}
			return ammoBarNumber_SOLO_GUN;
		case WEAPON_TYPE.PLASMA_GUN: 
				
				if (ammoBarNumber_PLASMA_GUN == -1) {
				strBuilder.Remove (0, strBuilder.Length);
				strBuilder.Append (GetWeaponIdString (weaponId));
				strBuilder.Append (AmmoBarNumber);
				ammoBarNumber_PLASMA_GUN = PlayerPrefs.GetInt (strBuilder.ToString(), 0);
				}
			return ammoBarNumber_PLASMA_GUN;
		case WEAPON_TYPE.TASER_GUN: 

				if (ammoBarNumber_TASER_GUN == -1) {
				strBuilder.Remove (0, strBuilder.Length);
				strBuilder.Append (GetWeaponIdString (weaponId));
				strBuilder.Append (AmmoBarNumber);
				ammoBarNumber_TASER_GUN = PlayerPrefs.GetInt (strBuilder.ToString(), 0);
				}
			return ammoBarNumber_TASER_GUN;
		case WEAPON_TYPE.LASER_GUN: 

				if (ammoBarNumber_LASER_GUN == -1) {
				strBuilder.Remove (0, strBuilder.Length);
				strBuilder.Append (GetWeaponIdString (weaponId));
				strBuilder.Append (AmmoBarNumber);
				ammoBarNumber_LASER_GUN = PlayerPrefs.GetInt (strBuilder.ToString(), 0);
				}
			return ammoBarNumber_LASER_GUN;
		case WEAPON_TYPE.PLASMA_MINIGUN: 

				if (ammoBarNumber_PLASMA_MINIGUN == -1) {
				strBuilder.Remove (0, strBuilder.Length);
				strBuilder.Append (GetWeaponIdString (weaponId));
				strBuilder.Append (AmmoBarNumber);
				ammoBarNumber_PLASMA_MINIGUN = PlayerPrefs.GetInt (strBuilder.ToString(), 0);
				}
			return ammoBarNumber_PLASMA_MINIGUN;
		case WEAPON_TYPE.ROCKET_LAUNCHER: 

				if (ammoBarNumber_ROCKET_LAUNCHER == -1) {
				strBuilder.Remove (0, strBuilder.Length);
				strBuilder.Append (GetWeaponIdString (weaponId));
				strBuilder.Append (AmmoBarNumber);
				ammoBarNumber_ROCKET_LAUNCHER = PlayerPrefs.GetInt (strBuilder.ToString(), 0);
				}
			return ammoBarNumber_ROCKET_LAUNCHER;
		case WEAPON_TYPE.DUAL_ROCKET_LAUNCHER: 

				if (ammoBarNumber_DUAL_ROCKET_LAUNCHER == -1) {
				strBuilder.Remove (0, strBuilder.Length);
				strBuilder.Append (GetWeaponIdString (weaponId));
				strBuilder.Append (AmmoBarNumber);
				ammoBarNumber_DUAL_ROCKET_LAUNCHER = PlayerPrefs.GetInt (strBuilder.ToString(), 0);
				}
			return ammoBarNumber_DUAL_ROCKET_LAUNCHER;
		case WEAPON_TYPE.QUAD_ROCKET_LAUNCHER: 

				if (ammoBarNumber_QUAD_ROCKET_LAUNCHER == -1) {
				strBuilder.Remove (0, strBuilder.Length);
				strBuilder.Append (GetWeaponIdString (weaponId));
				strBuilder.Append (AmmoBarNumber);
				ammoBarNumber_QUAD_ROCKET_LAUNCHER = PlayerPrefs.GetInt (strBuilder.ToString(), 0);
				}
			return ammoBarNumber_QUAD_ROCKET_LAUNCHER;
		}
	}
	/// <summary>
	/// Writes the level to PlayerPrefs first. Then, for MACHINE_GUN, SOLO_GUN and PLASMA_MINIGUN,
	/// it updates their cached copy so that GetAmmoBarNumber and the ammo lookups see the new level
	/// at once.
	/// </summary>
	public void SetAmmoBarNumber(WEAPON_TYPE weaponId, int num)
	{
        // The key uses ToString, which gives the same text as GetWeaponIdString, so the key here
        // matches the one GetAmmoBarNumber reads.
        PlayerPrefs.SetInt(weaponId.ToString() + AmmoBarNumber, num);

        switch (weaponId) 
		{
		case WEAPON_TYPE.BAZOOKA: break;
		case WEAPON_TYPE.MACHINE_GUN: 
			ammoBarNumber_MACHINE_GUN = num;
			break;
		case WEAPON_TYPE.SOLO_GUN: 
			ammoBarNumber_SOLO_GUN = num;
			break;
		case WEAPON_TYPE.PLASMA_GUN: 
		
			break;
		case WEAPON_TYPE.TASER_GUN: 
	
			break;
		case WEAPON_TYPE.LASER_GUN: 

			break;
		case WEAPON_TYPE.PLASMA_MINIGUN: 
			ammoBarNumber_PLASMA_MINIGUN = num;
			break;
		case WEAPON_TYPE.ROCKET_LAUNCHER: 

			break;
		case WEAPON_TYPE.DUAL_ROCKET_LAUNCHER: 

			break;
		case WEAPON_TYPE.QUAD_ROCKET_LAUNCHER: 

			break;
		}
	}

	/// <summary>
	/// Unlike the ammo level, this is read from PlayerPrefs on every call with no cache. A new save
	/// starts at level 0.
	/// </summary>
	public int GetSpeedBarNumber(WEAPON_TYPE weaponId)
	{
		return PlayerPrefs.GetInt (weaponId.ToString () + SpeedBarNumber, 0);
	}
	/// <summary>
	/// The new level is visible to the next GetSpeedBarNumber call, because that getter always
	/// reads PlayerPrefs.
	/// </summary>
	public void SetSpeedBarNumber(WEAPON_TYPE weaponId, int num)
	{
		PlayerPrefs.SetInt (weaponId.ToString () + SpeedBarNumber, num);
	}

	/// <summary>
	/// Uncached read with a default of 0. Used by both GetFireDuration and
	/// GetUpgradeCost_FireDuration.
	/// </summary>
	public int GetFireDurationBarNumber(WEAPON_TYPE weaponId)
	{
		return PlayerPrefs.GetInt (weaponId.ToString () + FireDurationBarNumber, 0);
	}
	public void SetFireDurationBarNumber(WEAPON_TYPE weaponId, int num)
	{
		PlayerPrefs.SetInt (weaponId.ToString () + FireDurationBarNumber, num);
	}

	/// <summary>
	/// Uncached read with a default of 0. The reload value and reload price lookups both index by
	/// this level.
	/// </summary>
	public int GetReloadTimeBarNumber(WEAPON_TYPE weaponId)
	{
		return PlayerPrefs.GetInt (weaponId.ToString () + ReloadTimeBarNumber, 0);
	}
	public void SetReloadTimeBarNumber(WEAPON_TYPE weaponId, int num)
	{
		PlayerPrefs.SetInt (weaponId.ToString () + ReloadTimeBarNumber, num);
	}

	/// <summary>
	/// Uncached read with a default of 0. GetDamageAmount indexes at this level and
	/// GetUpgradeCost_Damage one past it.
	/// </summary>
	public int GetDamageBarNumber(WEAPON_TYPE weaponId)
	{
		return PlayerPrefs.GetInt (weaponId.ToString () + DamageBarNumber, 0);
	}
	public void SetDamageBarNumber(WEAPON_TYPE weaponId, int num)
	{
		PlayerPrefs.SetInt (weaponId.ToString () + DamageBarNumber, num);
	}

	/// <summary>
	/// Returns the sprite currently on the matching scene Image. Changing that Image's sprite
	/// changes what this returns. The Image fields must be assigned in the inspector or the call
	/// throws.
	/// </summary>
	public Sprite GetWeaponImage(WEAPON_TYPE weaponId)
	{
		switch (weaponId) {
		case WEAPON_TYPE.BAZOOKA: return instance.weaponImage_Bazooka.sprite;
		case WEAPON_TYPE.MACHINE_GUN: return instance.weaponImage_MachineGun.sprite;
		case WEAPON_TYPE.SOLO_GUN: return instance.weaponImage_SoloGun.sprite;
		case WEAPON_TYPE.PLASMA_GUN: return instance.weaponImage_PlasmaGun.sprite;
		case WEAPON_TYPE.TASER_GUN: return instance.weaponImage_TaserGun.sprite;
		case WEAPON_TYPE.LASER_GUN: return instance.weaponImage_LaserGun.sprite;
		case WEAPON_TYPE.PLASMA_MINIGUN: return instance.weaponImage_PlasmaMiniGun.sprite;
		case WEAPON_TYPE.ROCKET_LAUNCHER: return instance.weaponImage_RocketLauncher.sprite;
        case WEAPON_TYPE.DUAL_ROCKET_LAUNCHER: return instance.weaponImage_DualRocketLauncher.sprite;
        case WEAPON_TYPE.QUAD_ROCKET_LAUNCHER: return instance.weaponImage_QuadRocketLauncher.sprite;
        case WEAPON_TYPE.PLASMA_BEAM: return instance.weaponImage_PlasmaBeam.sprite;
        case WEAPON_TYPE.PLASMA_BEAM_HEAVY: return instance.weaponImage_PlasmaBeamHeavy.sprite;
		}
		return instance.weaponImage_Bazooka.sprite;
	}

	/// <summary>
	/// Display names for the weapon panel. Any value outside the enum returns "Gun".
	/// </summary>
	public string GetTitle(WEAPON_TYPE weaponId)
	{
		switch (weaponId) {
		case WEAPON_TYPE.BAZOOKA: return "Bazooka";
		case WEAPON_TYPE.MACHINE_GUN: return "Machine Gun";
		case WEAPON_TYPE.SOLO_GUN: return "Solo Gun";
		case WEAPON_TYPE.PLASMA_GUN: return "Plasma Gun";
		case WEAPON_TYPE.TASER_GUN: return "Taser Gun";
		case WEAPON_TYPE.LASER_GUN: return "Laser Gun";
		case WEAPON_TYPE.PLASMA_MINIGUN: return "Plasma MiniGun";
		case WEAPON_TYPE.ROCKET_LAUNCHER: return "Rocket Launcher";
        case WEAPON_TYPE.DUAL_ROCKET_LAUNCHER: return "Dual Rocket Launcher";
        case WEAPON_TYPE.QUAD_ROCKET_LAUNCHER: return "Quad Rocket Launcher";
        case WEAPON_TYPE.PLASMA_BEAM: return "Plasma Beam";
        case WEAPON_TYPE.PLASMA_BEAM_HEAVY: return "Plasma Beam Heavy";
		}
		return "Gun";
	}

	/// <summary>
	/// Registers this object as the shared instance and keeps it alive across scene loads, so the
	/// cached ammo levels last for the whole session.
	/// </summary>
	void Awake(){
		instance = this;
		DontDestroyOnLoad (this);
	}

	// Use this for initialization
	void Start () {
		// Both starting weapons are unlocked on every start. This matches the GetCurrentWeapon
		// defaults, so a fresh save always equips unlocked weapons.
		UnlockWeapon (WEAPON_TYPE.BAZOOKA);
		UnlockWeapon (WEAPON_TYPE.MACHINE_GUN);

		// The slots are loaded only after the unlocks above, and they come from the PlayerPrefs
		// values written by SetWeapon1 and SetWeapon2.
		weapon1 = GetCurrentWeapon1();
		weapon2 = GetCurrentWeapon2();
	}
}
