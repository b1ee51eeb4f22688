/*
 * Turns weapon data that arrives as JSON into per-weapon upgrade lists for an opponent, and
 * exposes itself through a static instance. CreateOpponentWeaponUsableInfo parses the JSON into
 * OpponentWeaponInfo. It then maps the WeaponId string to an enum value with
 * GetOpponentWeaponIdFromString and splits each comma-separated upgrade string into integers. The
 * per-weapon fields are meant to hold such results, but nothing in this class assigns them.
 */
using System.Collections.Generic;
using UnityEngine;

public class OpponentWeaponManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if several instances exist, the last one to awake replaces the earlier ones.
    /// </summary>
    public static OpponentWeaponManager instance = null;
    public enum OPPONENT_WEAPON_TYPE {
        OPPONENT_BAZOOKA,
        OPPONENT_MACHINE_GUN,
        OPPONENT_SOLO_GUN,
        OPPONENT_PLASMA_GUN,
        OPPONENT_TASER_GUN,
        OPPONENT_LASER_GUN,
        OPPONENT_PLASMA_MINIGUN,
        OPPONENT_ROCKET_LAUNCHER,
        OPPONENT_DUAL_ROCKET_LAUNCHER,
        OPPONENT_QUAD_ROCKET_LAUNCHER,
        OPPONENT_PLASMA_BEAM,
        OPPONENT_PLASMA_BEAM_HEAVY,
    }
    /// <summary>
    /// Serializable so JsonUtility.FromJson can fill it; its field names must match the JSON keys,
    /// and each upgrade field holds one comma-separated string of integers.
    /// </summary>
    [System.Serializable]
    public class OpponentWeaponInfo {
        public string WeaponId;
        public string AmmoUpgrades;
        public string SpeedUpgrades;
        public string ReloadTimeUpgrades;
        public string FireDrationUpgrades;
        public string DamageUpgrades;
    }
    /// <summary>
    /// Parsed form of OpponentWeaponInfo, with the weapon name resolved to the enum and each
    /// upgrade string split into a list of ints.
    /// </summary>
    public class OpponentWeaponInfoForUse {
        public OPPONENT_WEAPON_TYPE opponentWeaponId;
        public List<int> AmmoUpgrades;
        public List<int> SpeedUpgrades;
        public List<int> ReloadTimeUpgrades;
        public List<int> FireDrationUpgrades;
        public List<int> DamageUpgrades;
    }

    /// <summary>
    /// Public but hidden from the Inspector; this class never assigns these fields, so they stay
    /// null unless set from outside.
    /// </summary>
    [HideInInspector]
    public OpponentWeaponInfoForUse opponentWeaponBazookaInfoForUse;
    [HideInInspector]
    public OpponentWeaponInfoForUse opponentWeaponMachineGunInfoForUse;
    [HideInInspector]
    public OpponentWeaponInfoForUse opponentWeaponSoloGunInfoForUse;
    [HideInInspector]
    public OpponentWeaponInfoForUse opponentWeaponPlasmaGunInfoForUse;
    [HideInInspector]
    public OpponentWeaponInfoForUse opponentWeaponTaserGunInfoForUse;
    [HideInInspector]
    public OpponentWeaponInfoForUse opponentWeaponPlasmaMiniGunInfoForUse;
    [HideInInspector]
    public OpponentWeaponInfoForUse opponentWeaponRocketLauncherInfoForUse;
    [HideInInspector]
    public OpponentWeaponInfoForUse opponentWeaponDualRocketLauncherInfoForUse;
    [HideInInspector]
    public OpponentWeaponInfoForUse opponentWeaponQuadRocketLauncherInfoForUse;
    [HideInInspector]
    public OpponentWeaponInfoForUse opponentWeaponPlasmaBeamInfoForUse;
    [HideInInspector]
    public OpponentWeaponInfoForUse opponentWeaponPlasmaBeamHeavyInfoForUse;

    private static Dictionary<string, int> weaponLookup;

    /// <summary>
    /// Matches the exact, case-sensitive enum name. Any string that matches no case, such as a
    /// lowercase or misspelled name, falls through to OPPONENT_BAZOOKA instead of failing.
    /// </summary>
    public OPPONENT_WEAPON_TYPE GetOpponentWeaponIdFromString(string weaponType) {
        switch (weaponType) {
            case "OPPONENT_BAZOOKA": 
                return OPPONENT_WEAPON_TYPE.OPPONENT_BAZOOKA;
            case "OPPONENT_MACHINE_GUN":
                return OPPONENT_WEAPON_TYPE.OPPONENT_MACHINE_GUN;
            case "OPPONENT_SOLO_GUN":
                return OPPONENT_WEAPON_TYPE.OPPONENT_SOLO_GUN;
            case "OPPONENT_PLASMA_GUN":
                return OPPONENT_WEAPON_TYPE.OPPONENT_PLASMA_GUN;
			case "OPPONENT_TASER_GUN":
				return OPPONENT_WEAPON_TYPE.OPPONENT_TASER_GUN;
			case "OPPONENT_LASER_GUN":
				return OPPONENT_WEAPON_TYPE.OPPONENT_LASER_GUN;
			case "OPPONENT_PLASMA_MINIGUN":
				return OPPONENT_WEAPON_TYPE.OPPONENT_PLASMA_MINIGUN;
			case "OPPONENT_ROCKET_LAUNCHER":
				return OPPONENT_WEAPON_TYPE.OPPONENT_ROCKET_LAUNCHER;
			case "OPPONENT_DUAL_ROCKET_LAUNCHER":
				return OPPONENT_WEAPON_TYPE.OPPONENT_DUAL_ROCKET_LAUNCHER;
			case "OPPONENT_QUAD_ROCKET_LAUNCHER":
				return OPPONENT_WEAPON_TYPE.OPPONENT_QUAD_ROCKET_LAUNCHER;
			case "OPPONENT_PLASMA_BEAM":
				return OPPONENT_WEAPON_TYPE.OPPONENT_PLASMA_BEAM;
			case "OPPONENT_PLASMA_BEAM_HEAVY":
				return OPPONENT_WEAPON_TYPE.OPPONENT_PLASMA_BEAM_HEAVY;
        }
        return OPPONENT_WEAPON_TYPE.OPPONENT_BAZOOKA;
    }

    public OpponentWeaponInfoForUse CreateOpponentWeaponUsableInfo(string json) {
        OpponentWeaponInfo weaponInfoFromServer = JsonUtility.FromJson<OpponentWeaponInfo>(json);
        OpponentWeaponInfoForUse weaponInfoForUse = new OpponentWeaponInfoForUse();
        weaponInfoForUse.opponentWeaponId = GetOpponentWeaponIdFromString(weaponInfoFromServer.WeaponId);
		// Each list is created empty first, so callers get an empty list rather than null when a
		// source string is empty.
		weaponInfoForUse.AmmoUpgrades = new List<int> ();
		weaponInfoForUse.DamageUpgrades = new List<int> ();
		weaponInfoForUse.FireDrationUpgrades = new List<int> ();
		weaponInfoForUse.ReloadTimeUpgrades = new List<int> ();
		weaponInfoForUse.SpeedUpgrades = new List<int> ();

		// An empty string yields a null array, which makes the loops below skip that stat and
		// leave its list empty. Split keeps empty entries, so "5,,7" gives three items.
		string[] AmmoUpgrades = weaponInfoFromServer.AmmoUpgrades.Length > 0 ? weaponInfoFromServer.AmmoUpgrades.Split(',') : null;
		string[] SpeedUpgrades = weaponInfoFromServer.SpeedUpgrades.Length > 0 ? weaponInfoFromServer.SpeedUpgrades.Split(',') : null;
		string[] ReloadTimeUpgrades = weaponInfoFromServer.ReloadTimeUpgrades.Length > 0 ? weaponInfoFromServer.ReloadTimeUpgrades.Split(',') : null;
		string[] FireDrationUpgrades = weaponInfoFromServer.FireDrationUpgrades.Length > 0 ? weaponInfoFromServer.FireDrationUpgrades.Split(',') : null;
		string[] DamageUpgrades = weaponInfoFromServer.DamageUpgrades.Length > 0 ? weaponInfoFromServer.DamageUpgrades.Split(',') : null;

		// Reads exactly the first six entries of each non-empty stat, so each such string needs at
		// least six slots; extra entries are ignored. Empty entries become 0 and the others go
		// through int.Parse, so "1,,3,4,5,6" becomes [1,0,3,4,5,6].
		for (int i = 0; i < 6; i++) {
			if (AmmoUpgrades != null) {
				if (AmmoUpgrades [i].Length > 0)
					weaponInfoForUse.AmmoUpgrades.Add (int.Parse (AmmoUpgrades [i]));
				else
					weaponInfoForUse.AmmoUpgrades.Add (0);
			}

			if (SpeedUpgrades != null) {
				if (SpeedUpgrades [i].Length > 0)
					weaponInfoForUse.SpeedUpgrades.Add (int.Parse (SpeedUpgrades [i]));
				else
					weaponInfoForUse.SpeedUpgrades.Add (0);
			}

			if (ReloadTimeUpgrades != null) {
				if (ReloadTimeUpgrades [i].Length > 0)
					weaponInfoForUse.ReloadTimeUpgrades.Add (int.Parse (ReloadTimeUpgrades [i]));
				else
					weaponInfoForUse.ReloadTimeUpgrades.Add (0);
			}

			if (FireDrationUpgrades != null) {
				if (FireDrationUpgrades [i].Length > 0)
					weaponInfoForUse.FireDrationUpgrades.Add (int.Parse (FireDrationUpgrades [i]));
				else
					weaponInfoForUse.FireDrationUpgrades.Add (0);
			}
			
		}

		// Damage reads seven entries instead of six, so a non-empty damage string needs at least
		// seven comma-separated slots, for example "1,2,3,4,5,6,7".
		for (int i = 0; i < 7; i++) {
			
			if (DamageUpgrades != null) {
				if (DamageUpgrades [i].Length > 0)
					weaponInfoForUse.DamageUpgrades.Add (int.Parse (DamageUpgrades [i]));
				else
					weaponInfoForUse.DamageUpgrades.Add (0);
			}

		}
			
        return weaponInfoForUse;                          
    }

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        // Assigned in Awake, so instance is already set when the Start methods of objects in the
        // loaded scene run.
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
