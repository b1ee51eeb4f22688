/*
 * Keeps the game's tunable values in Firebase Remote Config and pushes them into the other game
 * managers. SetDefaultValues registers a local default for every key. AssignFetchedData reads the
 * active values and rebuilds the more-games data and the per-weapon info objects held by
 * GeneralManager, WeaponManager and OpponentWeaponManager. InitializeFirebase first runs
 * AssignFetchedData on the defaults or on values activated earlier, then starts a fetch.
 * FetchComplete handles the result and, on success, activates the new values, sets the ready flag
 * and runs AssignFetchedData again. It needs this component's Awake and the three managers'
 * instances in place before InitializeFirebase is called.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using Firebase;
using Firebase.Extensions;
using Firebase.Analytics;
using Firebase.RemoteConfig;

/// <summary>
/// Meant to be a single scene component reached through the static instance; the values themselves
/// live in the process-wide FirebaseRemoteConfig, not in this object.
/// </summary>
public class FirebaseRemoteConfigManager : MonoBehaviour {
    const int kMaxLogSize = 16382;
    /// <summary>
    /// Assigned in Awake, so it stays null until this component's Awake has run; a second instance
    /// of the component would replace it.
    /// </summary>
    public static FirebaseRemoteConfigManager instance = null;
    /// <summary>
    /// Set to true only in FetchComplete after a successful fetch, and nothing here sets it back to
    /// false, so until then callers are reading default or previously activated values.
    /// </summary>
    [HideInInspector]
    public bool isFirebaseRemoteConfigReady = false;
    Vector2 controlsScrollViewVector = Vector2.zero; 
    Vector2 scrollViewVector = Vector2.zero;
    bool UIEnabled = true;
    string logText = String.Empty;
    Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;

    /// <summary>
    /// Awake runs before any Start in the scene, so other scripts can reach instance from their own
    /// Start methods.
    /// </summary>
    void Awake() {
        instance = this;
    }
    
    /// <summary>
    /// Builds a key-to-value map and registers it as the fallback returned when no fetched value is
    /// active for a key. Dictionary.Add throws ArgumentException on a repeated key, so each key may
    /// appear only once. Number settings are boxed ints and the rest are strings; the reader
    /// chooses between GetRemoteConfigStringVal and GetRemoteConfigIntVal.
    /// </summary>
    void SetDefaultValues() {
        System.Collections.Generic.Dictionary<string, object> defaults =
           new System.Collections.Generic.Dictionary<string, object>();

        // These are the values that are used if we haven't fetched data from the
        // server
        // yet, or if we ask for values that the server doesn't have:
        defaults.Add("Initial_Coins", (int)5000);
        defaults.Add("Facebook_Share_Link", "https://apps.example/details?id=com.example.racing");
        defaults.Add("CoinReward_On_VideoAd", (int)1000);
        defaults.Add("Latest_BuildVersion_Android", "1.3.17");
        defaults.Add("Latest_BuildVersion_iOS", "1.3.17");
        defaults.Add("Dessert_Level_Unlock_Cost", (int)5000);
        defaults.Add("Snow_Level_Unlock_Cost", (int)10000);
        defaults.Add("Weapon_Cost_SoloGun", (int)5000);
        defaults.Add("Weapon_Cost_PlasmaGun", (int)6000);
        defaults.Add("Weapon_Cost_TaserGun", (int)7000);
        defaults.Add("Weapon_Cost_PlasmaMiniGun", (int)9000);
        defaults.Add("Weapon_Cost_RocketLauncher", (int)10000);
        defaults.Add("Weapon_Cost_DualRocketLauncher", (int)11000);
        defaults.Add("Weapon_Cost_QuadRocketLauncher", (int)12000);
        defaults.Add("Weapon_Cost_PlasmaBeam", (int)13000);
        defaults.Add("Weapon_Cost_PlasmaBeamHeavy", (int)14000);
        // A colon-separated list of 13 amounts rising from 2000 to 14000 in steps of 1000.
        defaults.Add("DailyBonus_Reward_Amounts", "2000:3000:4000:5000:6000:7000:8000:9000:10000:11000:12000:13000:14000");
        defaults.Add("MyGameSmallAd_Icon_Link", "https://icons.example/BaseBall_512.png");
        defaults.Add("MyGameSmallAd_Click_Link", "https://apps.example/details?id=com.example.baseball");
        // Unlike the other costs, this one and Revive_Cost_Increment are stored as strings. They
        // can still be read as numbers, because GetRemoteConfigIntVal reads LongValue from the
        // stored value.
        defaults.Add("Initial_Revive_Cost", "1000");
        defaults.Add("Revive_Cost_Increment", "1000");
        // Each weapon entry is a JSON object whose stats are comma-separated strings. Cost lists
        // have six entries starting at 0, most upgrade lists have six, and DamageUpgrades has
        // seven. An empty string marks a stat with no upgrade path for that weapon. This entry is
        // on one line while the next ones put \n between fields; JSON ignores that whitespace, so
        // both forms parse the same.
        defaults.Add("Weapon_Bazooka_Info", "{ \"WeaponId\" : \"BAZOOKA\", \"UnlockCost\":\"0\", \"AmmoUpgradeCost\" : \"\", \"AmmoUpgrades\" : \"\", \"SpeedUpgradeCost\" : \"0,1000,1000,1000,1000,1000\", \"SpeedUpgrades\" : \"2000,2400,2800,3200,3600,4000\", \"ReloadTimeUpgradeCost\" : \"0,1000,1000,1000,1000,1000\", \"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\", \"FireDrationUpgradeCost\" : \"\", \"FireDrationUpgrades\" : \"\", \"DamageUpgradeCost\" : \"0,1000,1000,1000,1000,1000\", \"DamageUpgrades\" : \"45,50,55,60,65,70,75\" }");
        defaults.Add("Weapon_MachineGun_Info", "{\n\"WeaponId\" : \"MACHINE_GUN\",\n\"UnlockCost\":\"0\",\n\"AmmoUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"AmmoUpgrades\" : \"30,55,80,100,125,150\",\n\"SpeedUpgradeCost\" : \"\",\n\"SpeedUpgrades\" : \"\",\n\"ReloadTimeUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\",\n\"FireDrationUpgradeCost\" : \"\",\n\"FireDrationUpgrades\" : \"\",\n\"DamageUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"DamageUpgrades\" : \"5,10,15,20,25,30,35\"\n}");
        // The UnlockCost inside each weapon entry repeats the matching Weapon_Cost_ key above
        // (5000 here, Weapon_Cost_SoloGun 5000). Changing one remotely without the other leaves
        // the two figures out of step.
        defaults.Add("Weapon_SoloGun_Info", "{\n\"WeaponId\" : \"SOLO_GUN\",\n\"UnlockCost\":\"5000\",\n\"AmmoUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"AmmoUpgrades\" : \"30,55,80,100,125,150\",\n\"SpeedUpgradeCost\" : \"\",\n\"SpeedUpgrades\" : \"\",\n\"ReloadTimeUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\",\n\"FireDrationUpgradeCost\" : \"\",\n\"FireDrationUpgrades\" : \"\",\n\"DamageUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"DamageUpgrades\" : \"10,15,20,25,30,35,40\"\n}");
        defaults.Add("Weapon_PlasmaGun_Info", "{\n\"WeaponId\" : \"PLASMA_GUN\",\n\"UnlockCost\":\"6000\",\n\"AmmoUpgradeCost\" : \"\",\n\"AmmoUpgrades\" : \"\",\n\"SpeedUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"SpeedUpgrades\" : \"1700,2100,2500,2900,3300,3800\",\n\"ReloadTimeUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\",\n\"FireDrationUpgradeCost\" : \"\",\n\"FireDrationUpgrades\" : \"\",\n\"DamageUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"DamageUpgrades\" : \"55,60,65,70,75,80,85\"\n}");
        defaults.Add("Weapon_TaserGun_Info", "{\n\"WeaponId\" : \"TASER_GUN\",\n\"UnlockCost\":\"7000\",\n\"AmmoUpgradeCost\" : \"\",\n\"AmmoUpgrades\" : \"\",\n\"SpeedUpgradeCost\" : \"\",\n\"SpeedUpgrades\" : \"\",\n\"ReloadTimeUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\",\n\"FireDrationUpgradeCost\" : \"\",\n\"FireDrationUpgrades\" : \"\",\n\"DamageUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"DamageUpgrades\" : \"65,70,75,80,85,90,95\"\n}");
        defaults.Add("Weapon_PlasmaMiniGun_Info", "{\n\"WeaponId\" : \"PLASMA_MINIGUN\",\n\"UnlockCost\":\"9000\",\n\"AmmoUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"AmmoUpgrades\" : \"30,55,80,100,125,150\",\n\"SpeedUpgradeCost\" : \"\",\n\"SpeedUpgrades\" : \"\",\n\"ReloadTimeUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\",\n\"FireDrationUpgradeCost\" : \"\",\n\"FireDrationUpgrades\" : \"\",\n\"DamageUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"DamageUpgrades\" : \"20,25,30,35,40,45,50\"\n}");
        defaults.Add("Weapon_RocketLauncher_Info", "{\n\"WeaponId\" : \"ROCKET_LAUNCHER\",\n\"UnlockCost\":\"10000\",\n\"AmmoUpgradeCost\" : \"\",\n\"AmmoUpgrades\" : \"\",\n\"SpeedUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"SpeedUpgrades\" : \"2000,2200,2400,2600,2800,3000\",\n\"ReloadTimeUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\",\n\"FireDrationUpgradeCost\" : \"\",\n\"FireDrationUpgrades\" : \"\",\n\"DamageUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"DamageUpgrades\" : \"100,100,100,100,100,100,100\"\n}");
        defaults.Add("Weapon_DualRocketLauncher_Info", "{\n\"WeaponId\" : \"DUAL_ROCKET_LAUNCHER\",\n\"UnlockCost\":\"11000\",\n\"AmmoUpgradeCost\" : \"\",\n\"AmmoUpgrades\" : \"\",\n\"SpeedUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"SpeedUpgrades\" : \"2000,2200,2400,2600,2800,3000\",\n\"ReloadTimeUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\",\n\"FireDrationUpgradeCost\" : \"\",\n\"FireDrationUpgrades\" : \"\",\n\"DamageUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"DamageUpgrades\" : \"100,100,100,100,100,100,100\"\n}");
        defaults.Add("Weapon_QuadRocketLauncher_Info", "{\n\"WeaponId\" : \"QUAD_ROCKET_LAUNCHER\",\n\"UnlockCost\":\"12000\",\n\"AmmoUpgradeCost\" : \"\",\n\"AmmoUpgrades\" : \"\",\n\"SpeedUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"SpeedUpgrades\" : \"2000,2200,2400,2600,2800,3000\",\n\"ReloadTimeUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\",\n\"FireDrationUpgradeCost\" : \"\",\n\"FireDrationUpgrades\" : \"\",\n\"DamageUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"DamageUpgrades\" : \"100,100,100,100,100,100,100\"\n}");
        // The two beam entries are the only ones here with a FireDrationUpgrades list (5 to 15 in
        // steps of 2); they have no ammo or speed lists.
        defaults.Add("Weapon_PlasmaBeam_Info", "{\n\"WeaponId\" : \"PLASMA_BEAM\",\n\"UnlockCost\":\"13000\",\n\"AmmoUpgradeCost\" : \"\",\n\"AmmoUpgrades\" : \"\",\n\"SpeedUpgradeCost\" : \"\",\n\"SpeedUpgrades\" : \"\",\n\"ReloadTimeUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\",\n\"FireDrationUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"FireDrationUpgrades\" : \"5,7,9,11,13,15\",\n\"DamageUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"DamageUpgrades\" : \"20,30,40,50,60,70,80\"\n}");
        defaults.Add("Weapon_PlasmaBeamHeavy_Info", "{\n\"WeaponId\" : \"PLASMA_BEAM_HEAVY\",\n\"UnlockCost\":\"14000\",\n\"AmmoUpgradeCost\" : \"\",\n\"AmmoUpgrades\" : \"\",\n\"SpeedUpgradeCost\" : \"\",\n\"SpeedUpgrades\" : \"\",\n\"ReloadTimeUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\",\n\"FireDrationUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"FireDrationUpgrades\" : \"5,7,9,11,13,15\",\n\"DamageUpgradeCost\" : \"0,1000,1000,1000,1000,1000\",\n\"DamageUpgrades\" : \"30,40,50,60,70,80,90\"\n}");
        // Enable flags use 1 and 0 rather than booleans, so read them with GetRemoteConfigIntVal
        // and compare against 1.
        defaults.Add("EnableBannerAds", (int)1);
        defaults.Add("EnableBannerAdsFromGameCounter", (int)3);
        defaults.Add("EnableAdAtLaunch", (int)1);
        defaults.Add("EnableLaunchAdFromLaunchNumber", (int)3);
        defaults.Add("EnableAdAtPause", (int)1);
        defaults.Add("EnablePauseAdFromGameCounter", (int)4);
        defaults.Add("TimeDiffInTwoInterstitialAds", (int)45);

        defaults.Add("Enable_DailyReward_Booster", (int)0);
        defaults.Add("DailyReward_Booster_Percent", (int)50);
        defaults.Add("DashMode_Unlock_TaxiEliminationCount", (int)100);
        defaults.Add("Enable_GameOver_BonusCoins_VideoButton", (int)0);
        defaults.Add("GameOver_BonusCoins_Percent", (int)50);
        defaults.Add("Rate_Us_Shown_After_Kills", (int)5);        
        // Five image and link pairs, with empty strings for the unused slots 3 to 5.
        // AssignFetchedData turns this into GeneralManager.MoreGamesData with JsonUtility, which
        // matches JSON field names to that type's serialized fields.
        defaults.Add("MoreGamesData", "{ \"Game1_Image\" : \"https://icons.example/CricketChallenge1024x500.jpg\",\"Game1_Link\":\"https://apps.example/details?id=com.example.cricketchallenge\",\"Game2_Image\" : \"https://icons.example/FruitCrushSweetJellySmash_1024_500.jpg\",\"Game2_Link\" : \"https://apps.example/details?id=com.example.sweetjellysmash\",\"Game3_Image\" : \"\",\"Game3_Link\" : \"\",\"Game4_Image\" : \"\",\"Game4_Link\" : \"\",\"Game5_Image\" : \"\",\"Game5_Link\" : \"\"}");
        defaults.Add("GG_Refresh_Interval", (int)65);

        defaults.Add("Enable_GameOver_InterstitialAds", (int)1);
        defaults.Add("EnableGameOverInterstitialAdsFromGameCounter", (int)1);
        defaults.Add("Generic_Share_Text", "https://share.example/Share");
        defaults.Add("Cache_Ads_Period", (int)30);

        // Opponent entries carry only stat lists with no costs. Remote
        // values should keep this same shape, since they go through
        // CreateOpponentWeaponUsableInfo.
        defaults.Add("Opponent_Weapon_MachineGun_Info", "{ \"WeaponId\" : \"OPPONENT_MACHINE_GUN\", \n\t\t\t\t\"AmmoUpgrades\" : \"30,55,80,100,125,150\", \n\t\t\t\t\"SpeedUpgrades\" : \"\", \n\t\t\t\t\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\", \n\t\t\t\t\"FireDrationUpgrades\" : \"\", \n\t\t\t\t\"DamageUpgrades\" : \"5,10,15,20,25,30,35\" }");
        defaults.Add("Opponent_Weapon_Bazooka_Info", "{ \"WeaponId\" : \"OPPONENT_BAZOOKA\",\n\t\t\t\t\"AmmoUpgrades\" : \"\", \n\t\t\t\t\"SpeedUpgrades\" : \"2000,2400,2800,3200,3600,4000\", \n\t\t\t\t\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\", \n\t\t\t\t\"FireDrationUpgrades\" : \"\", \n\t\t\t\t\"DamageUpgrades\" : \"45,50,55,60,65,70,75\" }");
        defaults.Add("Opponent_Weapon_SoloGun_Info", "{ \"WeaponId\" : \"OPPONENT_SOLO_GUN\", \n\t\t\t\t\"AmmoUpgrades\" : \"30,55,80,100,125,150\", \n\t\t\t\t\"SpeedUpgrades\" : \"\",\n\t\t\t\t\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\",\n\t\t\t\t\"FireDrationUpgrades\" : \"\", \n\t\t\t\t\"DamageUpgrades\" : \"10,15,20,25,30,35,40\" }");
        defaults.Add("Opponent_Weapon_PlasmaGun_Info", "{ \"WeaponId\" : \"OPPONENT_PLASMA_GUN\",\n\t\t\t\t\"AmmoUpgrades\" : \"\", \n\t\t\t\t\"SpeedUpgrades\" : \"1700,2100,2500,2900,3300,3800\",\n\t\t\t\t\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\",\n\t\t\t\t\"FireDrationUpgrades\" : \"\", \n\t\t\t\t\"DamageUpgrades\" : \"55,60,65,70,75,80,85\" }");
        defaults.Add("Opponent_Weapon_TaserGun_Info", "{ \"WeaponId\" : \"OPPONENT_TASER_GUN\", \n\t\t\t\t\"AmmoUpgrades\" : \"\", \n\t\t\t\t\"SpeedUpgrades\" : \"\", \n\t\t\t\t\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\", \n\t\t\t\t\"FireDrationUpgrades\" : \"\", \n\t\t\t\t\"DamageUpgrades\" : \"65,70,75,80,85,90,95\" }");
        defaults.Add("Opponent_Weapon_PlasmaMiniGun_Info", "{ \"WeaponId\" : \"OPPONENT_PLASMA_MINIGUN\",\n\t\t\t\t\"AmmoUpgrades\" : \"30,55,80,100,125,150\",\n\t\t\t\t\"SpeedUpgrades\" : \"\", \n\t\t\t\t\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\", \n\t\t\t\t\"FireDrationUpgrades\" : \"\", \n\t\t\t\t\"DamageUpgrades\" : \"20,25,30,35,40,45,50\" }");
        defaults.Add("Opponent_Weapon_RocketLauncher_Info", "{ \"WeaponId\" : \"OPPONENT_ROCKET_LAUNCHER\", \n\t\t\t\t\"AmmoUpgrades\" : \"\",\n\t\t\t\t\"SpeedUpgrades\" : \"2000,2200,2400,2600,2800,3000\",\n\t\t\t\t\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\", \n\t\t\t\t\"FireDrationUpgrades\" : \"\", \n\t\t\t\t\"DamageUpgrades\" : \"100,100,100,100,100,100,100\" }");
        defaults.Add("Opponent_Weapon_DualRocketLauncher_Info", "{ \"WeaponId\" : \"OPPONENT_DUAL_ROCKET_LAUNCHER\", \n\t\t\t\t\"AmmoUpgrades\" : \"\", \n\t\t\t\t\"SpeedUpgrades\" : \"2000,2200,2400,2600,2800,3000\",\n\t\t\t\t\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\", \n\t\t\t\t\"FireDrationUpgrades\" : \"\",\n\t\t\t\t\"DamageUpgrades\" : \"100,100,100,100,100,100,100\" }");
        defaults.Add("Opponent_Weapon_QuadRocketLauncher_Info", "{ \"WeaponId\" : \"OPPONENT_QUAD_ROCKET_LAUNCHER\", \n\t\t\t\t\"AmmoUpgrades\" : \"\", \n\t\t\t\t\"SpeedUpgrades\" : \"2000,2200,2400,2600,2800,3000\", \n\t\t\t\t\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\", \n\t\t\t\t\"FireDrationUpgrades\" : \"\", \n\t\t\t\t\"DamageUpgrades\" : \"100,100,100,100,100,100,100\" }");
        defaults.Add("Opponent_Weapon_PlasmaBeam_Info", "{ \"WeaponId\" : \"OPPONENT_PLASMA_BEAM\", \n\t\t\t\t\"AmmoUpgrades\" : \"\", \n\t\t\t\t\"SpeedUpgrades\" : \"\", \n\t\t\t\t\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\", \n\t\t\t\t\"FireDrationUpgrades\" : \"5,7,9,11,13,15\", \n\t\t\t\t\"DamageUpgrades\" : \"20,30,40,50,60,70,80\" }");
        defaults.Add("Opponent_Weapon_PlasmaBeamHeavy_Info", "{ \"WeaponId\" : \"OPPONENT_PLASMA_BEAM_HEAVY\", \n\t\t\t\t\"AmmoUpgrades\" : \"\", \n\t\t\t\t\"SpeedUpgrades\" : \"\", \n\t\t\t\t\"ReloadTimeUpgrades\" : \"6,5,4,3,2,1\", \n\t\t\t\t\"FireDrationUpgrades\" : \"5,7,9,11,13,15\", \n\t\t\t\t\"DamageUpgrades\" : \"30,40,50,60,70,80,90\" }");

        // This must run before the first AssignFetchedData call so that every key read there
        // returns these values rather than nothing.
        FirebaseRemoteConfig.SetDefaults(defaults);
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// The order matters: defaults first, so the reads have values; then AssignFetchedData, so the
    /// managers have usable weapon data before any network reply; then the fetch, whose completion
    /// refreshes that data again.
    /// </summary>
    public void InitializeFirebase() {
        SetDefaultValues();
        AssignFetchedData();
        FetchData();
    }

    /// <summary>
    /// Returns the currently active value for the key, which is the fetched value once
    /// ActivateFetched has run and otherwise the default from SetDefaultValues.
    /// </summary>
    public string GetRemoteConfigStringVal(string keyString) {
        return FirebaseRemoteConfig.GetValue(keyString, null).StringValue;
    }

    /// <summary>
    /// Returns a long, including for the keys set as int defaults, so callers needing an int must
    /// cast; a string value such as "1000" is also read back as a number.
    /// </summary>
    public long GetRemoteConfigIntVal(string keyString) {
        return FirebaseRemoteConfig.GetValue(keyString, null).LongValue;
    }

    /// <summary>
    /// Runs twice in a normal start-up: once from InitializeFirebase and once after a successful
    /// activation. Each run overwrites every field it touches, so nothing from the earlier run is
    /// kept. It dereferences GeneralManager.instance, WeaponManager.instance and
    /// OpponentWeaponManager.instance, so all three must exist. It also expects each JSON string to
    /// be in the shape its parser reads.
    /// </summary>
    public void AssignFetchedData() {
        GeneralManager.instance.moreGamesData = JsonUtility.FromJson<GeneralManager.MoreGamesData>(GetRemoteConfigStringVal("MoreGamesData"));
        // Called only after moreGamesData is replaced, so anything it reads from that field sees
        // the new value.
        GeneralManager.instance.LoadMoreGamesImages();

        // Each field is cleared before it is rebuilt. If the create call throws, the field is left
        // null rather than holding the previous weapon info, and the assignments after it in this
        // method do not run.
        WeaponManager.instance.weaponBazookaInfoForUse = null;
        WeaponManager.instance.weaponBazookaInfoForUse = WeaponManager.instance.CreateWeaponUsableInfo(GetRemoteConfigStringVal("Weapon_Bazooka_Info"));
        WeaponManager.instance.weaponMachineGunInfoForUse = null;
        WeaponManager.instance.weaponMachineGunInfoForUse = WeaponManager.instance.CreateWeaponUsableInfo(GetRemoteConfigStringVal("Weapon_MachineGun_Info"));
        WeaponManager.instance.weaponSoloGunInfoForUse = null;
        WeaponManager.instance.weaponSoloGunInfoForUse = WeaponManager.instance.CreateWeaponUsableInfo(GetRemoteConfigStringVal("Weapon_SoloGun_Info"));
        WeaponManager.instance.weaponPlasmaGunInfoForUse = null;
        WeaponManager.instance.weaponPlasmaGunInfoForUse = WeaponManager.instance.CreateWeaponUsableInfo(GetRemoteConfigStringVal("Weapon_PlasmaGun_Info"));
        WeaponManager.instance.weaponTaserGunInfoForUse = null;
        WeaponManager.instance.weaponTaserGunInfoForUse = WeaponManager.instance.CreateWeaponUsableInfo(GetRemoteConfigStringVal("Weapon_TaserGun_Info"));
        WeaponManager.instance.weaponPlasmaMiniGunInfoForUse = null;
        WeaponManager.instance.weaponPlasmaMiniGunInfoForUse = WeaponManager.instance.CreateWeaponUsableInfo(GetRemoteConfigStringVal("Weapon_PlasmaMiniGun_Info"));
        WeaponManager.instance.weaponRocketLauncherInfoForUse = null;
        WeaponManager.instance.weaponRocketLauncherInfoForUse = WeaponManager.instance.CreateWeaponUsableInfo(GetRemoteConfigStringVal("Weapon_RocketLauncher_Info"));
        WeaponManager.instance.weaponDualRocketLauncherInfoForUse = null;
        WeaponManager.instance.weaponDualRocketLauncherInfoForUse = WeaponManager.instance.CreateWeaponUsableInfo(GetRemoteConfigStringVal("Weapon_DualRocketLauncher_Info"));
        WeaponManager.instance.weaponQuadRocketLauncherInfoForUse = null;
        WeaponManager.instance.weaponQuadRocketLauncherInfoForUse = WeaponManager.instance.CreateWeaponUsableInfo(GetRemoteConfigStringVal("Weapon_QuadRocketLauncher_Info"));
        WeaponManager.instance.weaponPlasmaBeamInfoForUse = null;
        WeaponManager.instance.weaponPlasmaBeamInfoForUse = WeaponManager.instance.CreateWeaponUsableInfo(GetRemoteConfigStringVal("Weapon_PlasmaBeam_Info"));
        WeaponManager.instance.weaponPlasmaBeamHeavyInfoForUse = null;
        WeaponManager.instance.weaponPlasmaBeamHeavyInfoForUse = WeaponManager.instance.CreateWeaponUsableInfo(GetRemoteConfigStringVal("Weapon_PlasmaBeamHeavy_Info"));

        // Opponent weapons use a different factory, CreateOpponentWeaponUsableInfo, and keys with
        // the Opponent_ prefix, so player and opponent stats can be tuned apart.
        OpponentWeaponManager.instance.opponentWeaponMachineGunInfoForUse = null;
        OpponentWeaponManager.instance.opponentWeaponMachineGunInfoForUse = OpponentWeaponManager.instance.CreateOpponentWeaponUsableInfo(GetRemoteConfigStringVal("Opponent_Weapon_MachineGun_Info"));
        OpponentWeaponManager.instance.opponentWeaponBazookaInfoForUse = null;
        OpponentWeaponManager.instance.opponentWeaponBazookaInfoForUse = OpponentWeaponManager.instance.CreateOpponentWeaponUsableInfo(GetRemoteConfigStringVal("Opponent_Weapon_Bazooka_Info"));
        OpponentWeaponManager.instance.opponentWeaponSoloGunInfoForUse = null;
        OpponentWeaponManager.instance.opponentWeaponSoloGunInfoForUse = OpponentWeaponManager.instance.CreateOpponentWeaponUsableInfo(GetRemoteConfigStringVal("Opponent_Weapon_SoloGun_Info"));
        OpponentWeaponManager.instance.opponentWeaponPlasmaGunInfoForUse = null;
        OpponentWeaponManager.instance.opponentWeaponPlasmaGunInfoForUse = OpponentWeaponManager.instance.CreateOpponentWeaponUsableInfo(GetRemoteConfigStringVal("Opponent_Weapon_PlasmaGun_Info"));
        OpponentWeaponManager.instance.opponentWeaponTaserGunInfoForUse = null;
        OpponentWeaponManager.instance.opponentWeaponTaserGunInfoForUse = OpponentWeaponManager.instance.CreateOpponentWeaponUsableInfo(GetRemoteConfigStringVal("Opponent_Weapon_TaserGun_Info"));
        OpponentWeaponManager.instance.opponentWeaponPlasmaMiniGunInfoForUse = null;
        OpponentWeaponManager.instance.opponentWeaponPlasmaMiniGunInfoForUse = OpponentWeaponManager.instance.CreateOpponentWeaponUsableInfo(GetRemoteConfigStringVal("Opponent_Weapon_PlasmaMiniGun_Info"));
        OpponentWeaponManager.instance.opponentWeaponRocketLauncherInfoForUse = null;
        OpponentWeaponManager.instance.opponentWeaponRocketLauncherInfoForUse = OpponentWeaponManager.instance.CreateOpponentWeaponUsableInfo(GetRemoteConfigStringVal("Opponent_Weapon_RocketLauncher_Info"));
        OpponentWeaponManager.instance.opponentWeaponDualRocketLauncherInfoForUse = null;
        OpponentWeaponManager.instance.opponentWeaponDualRocketLauncherInfoForUse = OpponentWeaponManager.instance.CreateOpponentWeaponUsableInfo(GetRemoteConfigStringVal("Opponent_Weapon_DualRocketLauncher_Info"));
        OpponentWeaponManager.instance.opponentWeaponQuadRocketLauncherInfoForUse = null;
        OpponentWeaponManager.instance.opponentWeaponQuadRocketLauncherInfoForUse = OpponentWeaponManager.instance.CreateOpponentWeaponUsableInfo(GetRemoteConfigStringVal("Opponent_Weapon_QuadRocketLauncher_Info"));
        OpponentWeaponManager.instance.opponentWeaponPlasmaBeamInfoForUse = null;
        OpponentWeaponManager.instance.opponentWeaponPlasmaBeamInfoForUse = OpponentWeaponManager.instance.CreateOpponentWeaponUsableInfo(GetRemoteConfigStringVal("Opponent_Weapon_PlasmaBeam_Info"));
        OpponentWeaponManager.instance.opponentWeaponPlasmaBeamHeavyInfoForUse = null;
        OpponentWeaponManager.instance.opponentWeaponPlasmaBeamHeavyInfoForUse = OpponentWeaponManager.instance.CreateOpponentWeaponUsableInfo(GetRemoteConfigStringVal("Opponent_Weapon_PlasmaBeamHeavy_Info"));
    }
    
    // Start a fetch request.
    public void FetchData() {
        // TimeSpan.Zero as the cache expiry asks the server every time instead of reusing a cached
        // result. A throttled request is still reported through FetchComplete as a Failure.
        DebugLog("Fetching data...");
        System.Threading.Tasks.Task fetchTask =
        FirebaseRemoteConfig.FetchAsync(TimeSpan.Zero);
        // FetchComplete runs on Unity's main thread, since AssignFetchedData updates the managers.
        fetchTask.ContinueWithOnMainThread(FetchComplete);
    }
    
    /// <summary>
    /// The task state is only logged. The decision to apply values comes from
    /// FirebaseRemoteConfig.Info.LastFetchStatus, which is checked even when the task was canceled
    /// or faulted.
    /// </summary>
    void FetchComplete(Task fetchTask) {
        if (fetchTask.IsCanceled) {
            DebugLog("Fetch canceled.");
        } else if (fetchTask.IsFaulted) {
            DebugLog("Fetch encountered an error.");
        } else if (fetchTask.IsCompleted) {
            DebugLog("Fetch completed successfully!");
        }

        var info = FirebaseRemoteConfig.Info;
        switch (info.LastFetchStatus) {
          case Firebase.RemoteConfig.LastFetchStatus.Success:
            // Activation has to come before AssignFetchedData; without it GetValue would keep
            // returning the old active values and the managers would be rebuilt from stale data.
            FirebaseRemoteConfig.ActivateFetched();
            DebugLog(String.Format("Remote data loaded and ready (last fetch time {0}).", info.FetchTime));
            // The flag is set before AssignFetchedData, so it is already true even if rebuilding
            // the managers throws.
            isFirebaseRemoteConfigReady = true;
            AssignFetchedData();
            break;
          case Firebase.RemoteConfig.LastFetchStatus.Failure:
            // Only the Error and Throttled reasons produce a log line; any other failure reason
            // passes through silently and leaves the previous values active.
            switch (info.LastFetchFailureReason) {
              case Firebase.RemoteConfig.FetchFailureReason.Error:
                DebugLog("Fetch failed for unknown reason");
                break;
              case Firebase.RemoteConfig.FetchFailureReason.Throttled:
                // ThrottledEndTime is when the server will accept fetches again; fetches before
                // then fail with the same reason.
                DebugLog("Fetch throttled until " + info.ThrottledEndTime);
                break;
            }
            break;
          // Pending leaves the flag and the managers unchanged; nothing here fetches again
          // afterwards.
          case Firebase.RemoteConfig.LastFetchStatus.Pending:
            DebugLog("Latest Fetch call still pending.");
            break;
        }
    }

    /// <summary>
    /// Prefixes every message with "Log:" and writes it to the Unity console through Debug.Log.
    /// </summary>
    public void DebugLog(string s) {
        Debug.Log("Log:"+s);
    }
}
