/*
 * Drives the weapon upgrade screen for the two weapons held by WeaponManager.instance (weapon1 and
 * weapon2). While it is enabled it swaps the main camera and in-game canvas for its own camera,
 * draws each stat level as a fill bar, and keeps the coin text refreshed. A plus button first
 * stores which weapon and stat are chosen and what the upgrade costs, then opens the upgrade box.
 * Paying with coins or by an ad raises that stat by one level, up to 5, and then redraws both
 * weapons and the carousel. The chosen weapon, stat and price are the state shared between those
 * two steps.
 */
using UnityEngine;
using UnityEngine.UI;
using LaireonFramework;

public class WeaponsPanel : MonoBehaviour 
{
	/// <summary>
	/// Stat that a pending upgrade targets. NONE is the starting value, before any plus button has
	/// run; with NONE, GetUpgradeCost returns 0 and both upgrade methods skip every stat branch.
	/// </summary>
	public enum UPGRADE_TYPE
	{
		AMMO,
		RELOAD_TIME,
		DAMAGE,
		SPEED,
		FIRE_DURATION,
		NONE,
	};

	public GamePlayController gamePlayController;

	public GameObject camOfWeaponsCanvas;

	public Canvas ingameCanvas;

	public Camera mainCam;

	public GameObject weaponsCanvas;

	/// <summary>
	/// Set together with weaponSelectedForUpgrade by the plus-button handlers. GetUpgradeCost,
	/// UpgradeBoxBuyPressed and UpgradeOnWatchingAnAd read it later, so it links the button press
	/// to the payment that follows.
	/// </summary>
	UPGRADE_TYPE currentUpgradeType = UPGRADE_TYPE.NONE;

	[Header("Weapon 1 Details")] 
	public Text weapon1Title;
	public Image weapon1Image;
	public Image weapon1_AmmoBar;
	public Image weapon1_SpeedBar;
	public Image weapon1_ReloadTimeBar;
	public Image weapon1_DamageBar;
	public Image weapon1_FireDurationBar;
	public GameObject ammoObj_Weapon1;
	public GameObject speedObj_Weapon1;
	public GameObject fireDurationObj_Weapon1;

	[Header("Weapon 2 Details")] 
	public Text weapon2Title;
	public Image weapon2Image;
	public Image weapon2_AmmoBar;
	public Image weapon2_SpeedBar;
	public Image weapon2_ReloadTimeBar;
	public Image weapon2_DamageBar;
	public Image weapon2_FireDurationBar;
	public GameObject ammoObj_Weapon2;
	public GameObject speedObj_Weapon2;
	public GameObject fireDurationObj_Weapon2;

	public GameObject weaponAlreadySelectedMessageBox;

	public GameObject noVideoAvaiableMessageBox;

	public GameObject upgradeBox;
	/// <summary>
	/// Weapon that the open upgrade box refers to; only the plus-button handlers assign it.
	/// </summary>
	[HideInInspector]
	public WeaponManager.WEAPON_TYPE weaponSelectedForUpgrade;

	public Text upgradeCostText;
	/// <summary>
	/// Price computed once when the box opens. The buy handler charges this stored value and does
	/// not call GetUpgradeCost again.
	/// </summary>
	[HideInInspector]    
	public int upgradeCost;

	/// <summary>
	/// Notices shown when a plus button is pressed for a stat already at level 5; both weapons
	/// share each one.
	/// </summary>
	public GameObject alreadyMaxedOut_Ammo;
	public GameObject alreadyMaxedOut_Speed;
	public GameObject alreadyMaxedOut_ReloadTime;
	public GameObject alreadyMaxedOut_Damage;
	public GameObject alreadyMaxedOut_FireDuration;

	/// <summary>
	/// Notices shown after a stat is raised, whether by coins or by an ad.
	/// </summary>
	public GameObject upgradeSuccessful_Ammo;
	public GameObject upgradeSuccessful_Speed;
	public GameObject upgradeSuccessful_ReloadTime;
	public GameObject upgradeSuccessful_Damage;
	public GameObject upgradeSuccessful_FireDuration;

	public GameObject weaponUnlockSuccessful;

	public GameObject getCashPanel;

	public GameObject cancelButtonFCAnim;

	public GameObject noEnoughCoinsText;

	/// <summary>
	/// Hides the panel camera at load. OnEnable turns it back on and OnDisable hides it again, so
	/// it is active only while this panel is enabled.
	/// </summary>
	private void Awake()
	{
		camOfWeaponsCanvas.SetActive (false);
	}

	public void ShowGetCashPanel ()
	{
		
		getCashPanel.SetActive (true);

	}



	/// <summary>
	/// Carousel whose elementList entries each carry a WeaponElement; see
	/// UpdateAllCorousalElements.
	/// </summary>
	public CharacterCarousel characterCorousal;



	/// <summary>
	/// Calls Init on the WeaponElement of each carousel entry so the entries redraw after a level
	/// change. GetComponent returns null for an entry without that component, and the Init call
	/// then throws.
	/// </summary>
	public void UpdateAllCorousalElements ()
	{

		for (int i = 0; i < characterCorousal.elementList.Count ; i++)
		{

			characterCorousal.elementList [i].GetComponent <WeaponElement> ().Init ();

		}



	} 


	/// <summary>
	/// Closes the box but leaves currentUpgradeType and weaponSelectedForUpgrade as they are; the
	/// next plus press overwrites them.
	/// </summary>
	public void UpgradeBoxCancelPressed ()
	{

		upgradeBox.SetActive (false);

	}

	/// <summary>
	/// Prefers a loaded rewarded video and falls back to an interstitial, passing the same
	/// WEAPON_UPGRADE reward type to either. If neither is loaded, a no-video message is shown and
	/// the upgrade box stays open. This method raises no stat; UpgradeOnWatchingAnAd applies the
	/// upgrade, and it is not called from here.
	/// </summary>
	public void UpgradeBoxWatchVideoPressed ()
	{	
		if (AdMob.instance.IsRewardedVideoLoaded ()) {
			AdMob.instance.ShowRewardBasedVideo (AdMob.REWARD_TYPE.WEAPON_UPGRADE); 
			GoogleAnalyticsV4.instance.LogEvent ("RewardedAdShownAtPlacement:WeaponUpgrade");
			upgradeBox.SetActive (false);
		} else if (AdMob.instance.IsInterstitialLoaded_ToRefillRewardedAds ()) {
			AdMob.instance.ShowInterstitial_ToRefillRewardedAds (AdMob.REWARD_TYPE.WEAPON_UPGRADE); 
			GoogleAnalyticsV4.instance.LogEvent ("InterstitialAd_For_Reward_ShownAtPlacement:WeaponUpgrade");
			upgradeBox.SetActive (false);
		} else {
			noVideoAvaiableMessageBox.SetActive (true);
		}



	}

	/// <summary>
	/// Applies the pending upgrade without charging coins, using the weapon and stat stored by the
	/// last plus press. Each branch reads the stat level and writes level + 1 only while the level
	/// is below 5: ammo at 3 becomes 4, while ammo at 5 stays 5, though the success notice and
	/// analytics event still fire. With NONE no branch runs, but the redraw and box closing below
	/// still happen.
	/// </summary>
	public void UpgradeOnWatchingAnAd ()
	{

		if (currentUpgradeType == UPGRADE_TYPE.AMMO) {
			int currentNumber = WeaponManager.instance.GetAmmoBarNumber (weaponSelectedForUpgrade);

			if (currentNumber < 5) {
				WeaponManager.instance.SetAmmoBarNumber (weaponSelectedForUpgrade, currentNumber + 1);
			}

			upgradeSuccessful_Ammo.SetActive (true);

			GoogleAnalyticsV4.instance.LogEvent ("WeaponUpgrade:" + weaponSelectedForUpgrade.ToString () + ":Ammo:Ad");
		} else if (currentUpgradeType == UPGRADE_TYPE.SPEED) {
			int currentNumber = WeaponManager.instance.GetSpeedBarNumber (weaponSelectedForUpgrade);

			if (currentNumber < 5) {
				WeaponManager.instance.SetSpeedBarNumber (weaponSelectedForUpgrade, currentNumber + 1);
			}

			upgradeSuccessful_Speed.SetActive (true);

			GoogleAnalyticsV4.instance.LogEvent ("WeaponUpgrade:" + weaponSelectedForUpgrade.ToString () + ":Speed:Ad");
		} else if (currentUpgradeType == UPGRADE_TYPE.RELOAD_TIME) {
			int currentNumber = WeaponManager.instance.GetReloadTimeBarNumber (weaponSelectedForUpgrade);

			if (currentNumber < 5) {
				WeaponManager.instance.SetReloadTimeBarNumber (weaponSelectedForUpgrade, currentNumber + 1);
			}

			upgradeSuccessful_ReloadTime.SetActive (true);

			GoogleAnalyticsV4.instance.LogEvent ("WeaponUpgrade:" + weaponSelectedForUpgrade.ToString () + ":ReloadTime:Ad");
		} else if (currentUpgradeType == UPGRADE_TYPE.DAMAGE) {
			int currentNumber = WeaponManager.instance.GetDamageBarNumber (weaponSelectedForUpgrade);

			if (currentNumber < 5) {
				WeaponManager.instance.SetDamageBarNumber (weaponSelectedForUpgrade, currentNumber + 1);
			}

			upgradeSuccessful_Damage.SetActive (true);

			GoogleAnalyticsV4.instance.LogEvent ("WeaponUpgrade:" + weaponSelectedForUpgrade.ToString () + ":Damage:Ad");
		} else if (currentUpgradeType == UPGRADE_TYPE.FIRE_DURATION) {
			int currentNumber = WeaponManager.instance.GetFireDurationBarNumber (weaponSelectedForUpgrade);

			if (currentNumber < 5) {
				WeaponManager.instance.SetFireDurationBarNumber (weaponSelectedForUpgrade, currentNumber + 1);
			}

			upgradeSuccessful_FireDuration.SetActive (true);

			GoogleAnalyticsV4.instance.LogEvent ("WeaponUpgrade:" + weaponSelectedForUpgrade.ToString () + ":FireDuration:Ad");
		}

		// Both weapons are redrawn, not just one, because weaponSelectedForUpgrade may be either
		// of them.
		UpdateWeapon1Details ();

		UpdateWeapon2Details ();

		UpdateAllCorousalElements();

		upgradeBox.SetActive (false);

	}

	/// <summary>
	/// Pays for the pending upgrade with coins. The test is strictly greater-than, so a cost equal
	/// to the balance is accepted: with 300 coins and an upgradeCost of 300, the stat rises and the
	/// balance becomes 0. When coins are short, only the notice is shown and the box stays open.
	/// </summary>
	public void UpgradeBoxBuyPressed ()
	{ 
		
		if (upgradeCost > GeneralManager.instance.GetTotalCoins()) {
			noEnoughCoinsText.SetActive (true);
		} else {
			
				// Same per-stat branches as UpgradeOnWatchingAnAd. Each also subtracts the stored
				// upgradeCost from the balance and logs a resource-sink event tagged with the
				// weapon and stat.
				if (currentUpgradeType == UPGRADE_TYPE.AMMO) {
					int currentNumber = WeaponManager.instance.GetAmmoBarNumber (weaponSelectedForUpgrade);

					if (currentNumber < 5) {
						WeaponManager.instance.SetAmmoBarNumber (weaponSelectedForUpgrade, currentNumber + 1);
					}

					upgradeSuccessful_Ammo.SetActive (true);
		
					GeneralManager.instance.SetTotalCoins (GeneralManager.instance.GetTotalCoins () - upgradeCost);

					GoogleAnalyticsV4.instance.LogEvent ("WeaponUpgrade:" + weaponSelectedForUpgrade.ToString () + ":Ammo:Coins");

					GoogleAnalyticsV4.instance.LogResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Sink, "UpgradeWeapon", weaponSelectedForUpgrade.ToString () + "_Ammo" , "Coins", upgradeCost);
				} else if (currentUpgradeType == UPGRADE_TYPE.SPEED) {
					int currentNumber = WeaponManager.instance.GetSpeedBarNumber (weaponSelectedForUpgrade);

					if (currentNumber < 5) {
						WeaponManager.instance.SetSpeedBarNumber (weaponSelectedForUpgrade, currentNumber + 1);
					}

					upgradeSuccessful_Speed.SetActive (true);

					GeneralManager.instance.SetTotalCoins (GeneralManager.instance.GetTotalCoins () - upgradeCost);

					GoogleAnalyticsV4.instance.LogEvent ("WeaponUpgrade:" + weaponSelectedForUpgrade.ToString () + ":Speed:Coins");

					GoogleAnalyticsV4.instance.LogResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Sink, "UpgradeWeapon", weaponSelectedForUpgrade.ToString () + "_Speed" , "Coins", upgradeCost);
				} else if (currentUpgradeType == UPGRADE_TYPE.RELOAD_TIME) {
					int currentNumber = WeaponManager.instance.GetReloadTimeBarNumber (weaponSelectedForUpgrade);

					if (currentNumber < 5) {
						WeaponManager.instance.SetReloadTimeBarNumber (weaponSelectedForUpgrade, currentNumber + 1);
					}

					upgradeSuccessful_ReloadTime.SetActive (true);

					GeneralManager.instance.SetTotalCoins (GeneralManager.instance.GetTotalCoins () - upgradeCost);

					GoogleAnalyticsV4.instance.LogEvent ("WeaponUpgrade:" + weaponSelectedForUpgrade.ToString () + ":ReloadTime:Coins");

					GoogleAnalyticsV4.instance.LogResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Sink, "UpgradeWeapon", weaponSelectedForUpgrade.ToString () + "_ReloadTime" , "Coins", upgradeCost);
				} else if (currentUpgradeType == UPGRADE_TYPE.DAMAGE) {
					int currentNumber = WeaponManager.instance.GetDamageBarNumber (weaponSelectedForUpgrade);

					if (currentNumber < 5) {
						WeaponManager.instance.SetDamageBarNumber (weaponSelectedForUpgrade, currentNumber + 1);
					}

					upgradeSuccessful_Damage.SetActive (true);

					GeneralManager.instance.SetTotalCoins (GeneralManager.instance.GetTotalCoins () - upgradeCost);

					GoogleAnalyticsV4.instance.LogEvent ("WeaponUpgrade:" + weaponSelectedForUpgrade.ToString () + ":Damage:Coins");

					GoogleAnalyticsV4.instance.LogResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Sink, "UpgradeWeapon", weaponSelectedForUpgrade.ToString () + "_Damage" , "Coins", upgradeCost);
				} else if (currentUpgradeType == UPGRADE_TYPE.FIRE_DURATION) {
					int currentNumber = WeaponManager.instance.GetFireDurationBarNumber (weaponSelectedForUpgrade);

					if (currentNumber < 5) {
						WeaponManager.instance.SetFireDurationBarNumber (weaponSelectedForUpgrade, currentNumber + 1);
					}

					upgradeSuccessful_FireDuration.SetActive (true);

					GeneralManager.instance.SetTotalCoins (GeneralManager.instance.GetTotalCoins () - upgradeCost);

					GoogleAnalyticsV4.instance.LogEvent ("WeaponUpgrade:" + weaponSelectedForUpgrade.ToString () + ":FireDuration:Coins");

					GoogleAnalyticsV4.instance.LogResourceEvent (GameAnalyticsSDK.GAResourceFlowType.Sink, "UpgradeWeapon", weaponSelectedForUpgrade.ToString () + "_FireDuration" , "Coins", upgradeCost);
				}

				UpdateWeapon1Details ();

				UpdateWeapon2Details ();

				UpdateAllCorousalElements();
								
				upgradeBox.SetActive (false);

		}

	}

	/// <summary>
	/// Coin balance text; OnEnable sets it and Update refreshes it periodically.
	/// </summary>
	public Text totalCoinsCountText;

	/// <summary>
	/// On enable, forces a garbage collection, shows the coin balance, swaps the main camera and
	/// in-game canvas for the panel camera, and draws both weapons. OnDisable reverses the camera
	/// and canvas swap.
	/// </summary>
	void OnEnable ()
	{
		System.GC.Collect ();

		totalCoinsCountText.text = GeneralManager.instance.GetTotalCoins ().ToString ();

		camOfWeaponsCanvas.SetActive (true);

		mainCam.enabled = false;

		ingameCanvas.enabled = false;

		// Stored on the manager on every enable, replacing any earlier reference.
		WeaponManager.instance.weaponsPanel = this;

		UpdateWeapon1Details ();

		UpdateWeapon2Details ();

		// The flag is kept in PlayerPrefs and set to 1 on the first enable. The tutorial plus
		// button and cancel animation therefore appear only the first time this panel opens on the
		// device, and every later enable hides them.
		if (PlayerPrefs.GetInt ("IS_TUTORIAL_PLUS_SHOWN", 0) == 0) {
			tutorialPlusButton.SetActive (true);
			cancelButtonFCAnim.SetActive (true);
			PlayerPrefs.SetInt ("IS_TUTORIAL_PLUS_SHOWN", 1);
		} else {
			tutorialPlusButton.SetActive (false);
			cancelButtonFCAnim.SetActive (false);
		}
	}

	/// <summary>
	/// Restores the main camera and in-game canvas that OnEnable turned off.
	/// </summary>
	void OnDisable ()
	{
		camOfWeaponsCanvas.SetActive (false);

		mainCam.enabled = true;

		ingameCanvas.enabled = true;
	}

	/// <summary>
	/// Redraws weapon1. Only one of the speed, fire-duration and ammo rows is shown, picked in that
	/// order of priority from the WeaponManager flags. Each bar fills to level * 20 / 100: level 0
	/// is empty, level 3 gives 0.6 and level 5 is full. The title, image, reload-time bar and
	/// damage bar are updated in every case.
	/// </summary>
	public void UpdateWeapon1Details ()
	{

		if (WeaponManager.instance.IsSpeedBarEnabled (WeaponManager.instance.weapon1)) {
			speedObj_Weapon1.SetActive (true);
			ammoObj_Weapon1.SetActive (false);
			fireDurationObj_Weapon1.SetActive (false);
			weapon1_SpeedBar.fillAmount = ( (WeaponManager.instance.GetSpeedBarNumber (WeaponManager.instance.weapon1) * 20f) / 100);
		} else if (WeaponManager.instance.IsFireDurationBarEnabled (WeaponManager.instance.weapon1)) {
			speedObj_Weapon1.SetActive (false);
			ammoObj_Weapon1.SetActive (false);
			fireDurationObj_Weapon1.SetActive (true);
			weapon1_FireDurationBar.fillAmount = ( (WeaponManager.instance.GetFireDurationBarNumber (WeaponManager.instance.weapon1) * 20f) / 100);
		} else {
			speedObj_Weapon1.SetActive (false);
			fireDurationObj_Weapon1.SetActive (false);
			ammoObj_Weapon1.SetActive (true);
			weapon1_AmmoBar.fillAmount = ( (WeaponManager.instance.GetAmmoBarNumber (WeaponManager.instance.weapon1) * 20f) / 100);
		}

		weapon1Title.text = WeaponManager.instance.GetTitle (WeaponManager.instance.weapon1);
		weapon1Image.sprite = WeaponManager.instance.GetWeaponImage (WeaponManager.instance.weapon1);
		weapon1_ReloadTimeBar.fillAmount = ( (WeaponManager.instance.GetReloadTimeBarNumber (WeaponManager.instance.weapon1) * 20f) / 100);
		weapon1_DamageBar.fillAmount = ( (WeaponManager.instance.GetDamageBarNumber (WeaponManager.instance.weapon1) * 20f) / 100);

	}

	/// <summary>
	/// Looks up the price of the stored stat for weaponSelectedForUpgrade from WeaponManager's
	/// per-stat cost methods, or returns 0 for NONE. Callers must set both fields before calling
	/// it.
	/// </summary>
	public int GetUpgradeCost ()
	{

		if (currentUpgradeType == UPGRADE_TYPE.AMMO) {
			return WeaponManager.instance.GetUpgradeCost_Ammo (weaponSelectedForUpgrade);
		} else if (currentUpgradeType == UPGRADE_TYPE.SPEED) {
			return WeaponManager.instance.GetUpgradeCost_Speed (weaponSelectedForUpgrade);
		} else if (currentUpgradeType == UPGRADE_TYPE.RELOAD_TIME) {
			return WeaponManager.instance.GetUpgradeCost_ReloadTime (weaponSelectedForUpgrade);
		} else if (currentUpgradeType == UPGRADE_TYPE.DAMAGE) {
			return WeaponManager.instance.GetUpgradeCost_Damage (weaponSelectedForUpgrade);
		} else if (currentUpgradeType == UPGRADE_TYPE.FIRE_DURATION) {
			return WeaponManager.instance.GetUpgradeCost_FireDuration (weaponSelectedForUpgrade);
		}

		return 0;

	}

	/// <summary>
	/// Every plus handler follows this pattern. A stat at level 5 or above only shows its maxed-out
	/// notice. Otherwise the handler stores the weapon and stat, computes and shows the price, and
	/// opens the upgrade box to wait for coins or an ad.
	/// </summary>
	public void Weapon1_AmmoPlusPressed () 
	{
		int temp = WeaponManager.instance.GetAmmoBarNumber (WeaponManager.instance.weapon1);

		if (temp >= 5) {
			alreadyMaxedOut_Ammo.SetActive (true);
			return;
		} else {

			// Weapon and stat are assigned before GetUpgradeCost because it reads both of them.
			weaponSelectedForUpgrade = WeaponManager.instance.weapon1;
			currentUpgradeType = UPGRADE_TYPE.AMMO;
			upgradeCost = GetUpgradeCost ();
			upgradeCostText.text = upgradeCost.ToString ();
			upgradeBox.SetActive (true);

		}

	}

	public void Weapon1_SpeedPlusPressed () 
	{			
		int temp = WeaponManager.instance.GetSpeedBarNumber (WeaponManager.instance.weapon1);

		if (temp >= 5) {
			alreadyMaxedOut_Speed.SetActive (true);
			return;
		} else {

			weaponSelectedForUpgrade = WeaponManager.instance.weapon1;
			currentUpgradeType = UPGRADE_TYPE.SPEED;
			upgradeCost = GetUpgradeCost ();
			upgradeCostText.text = upgradeCost.ToString ();
			upgradeBox.SetActive (true);


		}

	}

	public void Weapon1_ReloadTimePlusPressed () 
	{			
		int temp = WeaponManager.instance.GetReloadTimeBarNumber (WeaponManager.instance.weapon1);

		if (temp >= 5) {
			alreadyMaxedOut_ReloadTime.SetActive (true);
			return;
		} else {

			weaponSelectedForUpgrade = WeaponManager.instance.weapon1;
			currentUpgradeType = UPGRADE_TYPE.RELOAD_TIME;
			upgradeCost = GetUpgradeCost ();
			upgradeCostText.text = upgradeCost.ToString ();
			upgradeBox.SetActive (true);


		}

	}

	public void Weapon1_DamagePlusPressed () 
	{			
		int temp = WeaponManager.instance.GetDamageBarNumber (WeaponManager.instance.weapon1);

		if (temp >= 5) {
			alreadyMaxedOut_Damage.SetActive (true);
			return;
		} else {

			weaponSelectedForUpgrade = WeaponManager.instance.weapon1;
			currentUpgradeType = UPGRADE_TYPE.DAMAGE;
			upgradeCost = GetUpgradeCost ();
			upgradeCostText.text = upgradeCost.ToString ();
			upgradeBox.SetActive (true);


		}

	}

	public void Weapon1_FireDurationPlusPressed () 
	{			
		int temp = WeaponManager.instance.GetFireDurationBarNumber (WeaponManager.instance.weapon1);

		if (temp >= 5) {
			alreadyMaxedOut_FireDuration.SetActive (true);
			return;
		} else {

			weaponSelectedForUpgrade = WeaponManager.instance.weapon1;
			currentUpgradeType = UPGRADE_TYPE.FIRE_DURATION;
			upgradeCost = GetUpgradeCost ();
			upgradeCostText.text = upgradeCost.ToString ();
			upgradeBox.SetActive (true);


		}

	}

	/// <summary>
	/// Same as the weapon1 handlers but for weapon2; the two weapons share the maxed-out notices
	/// and the upgrade box.
	/// </summary>
	public void Weapon2_AmmoPlusPressed () 
	{
		int temp = WeaponManager.instance.GetAmmoBarNumber (WeaponManager.instance.weapon2);

		if (temp >= 5) {
			alreadyMaxedOut_Ammo.SetActive (true);
			return;
		} else {

			weaponSelectedForUpgrade = WeaponManager.instance.weapon2;
			currentUpgradeType = UPGRADE_TYPE.AMMO;
			upgradeCost = GetUpgradeCost ();
			upgradeCostText.text = upgradeCost.ToString ();
			upgradeBox.SetActive (true);

		}

	}

	public void Weapon2_SpeedPlusPressed () 
	{			
		int temp = WeaponManager.instance.GetSpeedBarNumber (WeaponManager.instance.weapon2);

		if (temp >= 5) {
			alreadyMaxedOut_Speed.SetActive (true);
			return;
		} else {

			weaponSelectedForUpgrade = WeaponManager.instance.weapon2;
			currentUpgradeType = UPGRADE_TYPE.SPEED;
			upgradeCost = GetUpgradeCost ();
			upgradeCostText.text = upgradeCost.ToString ();
			upgradeBox.SetActive (true);


		}

	}

	public void Weapon2_ReloadTimePlusPressed () 
	{			
		int temp = WeaponManager.instance.GetReloadTimeBarNumber (WeaponManager.instance.weapon2);

		if (temp >= 5) {
			alreadyMaxedOut_ReloadTime.SetActive (true);
			return;
		} else {

			weaponSelectedForUpgrade = WeaponManager.instance.weapon2;
			currentUpgradeType = UPGRADE_TYPE.RELOAD_TIME;
			upgradeCost = GetUpgradeCost ();
			upgradeCostText.text = upgradeCost.ToString ();
			upgradeBox.SetActive (true);


		}

	}

	public void Weapon2_DamagePlusPressed () 
	{			
		int temp = WeaponManager.instance.GetDamageBarNumber (WeaponManager.instance.weapon2);

		if (temp >= 5) {
			alreadyMaxedOut_Damage.SetActive (true);
			return;
		} else {

			weaponSelectedForUpgrade = WeaponManager.instance.weapon2;
			currentUpgradeType = UPGRADE_TYPE.DAMAGE;
			upgradeCost = GetUpgradeCost ();
			upgradeCostText.text = upgradeCost.ToString ();
			upgradeBox.SetActive (true);


		}

	}

	public void Weapon2_FireDurationPlusPressed () 
	{			
		int temp = WeaponManager.instance.GetFireDurationBarNumber (WeaponManager.instance.weapon2);

		if (temp >= 5) {
			alreadyMaxedOut_FireDuration.SetActive (true);
			return;
		} else {

			weaponSelectedForUpgrade = WeaponManager.instance.weapon2;
			currentUpgradeType = UPGRADE_TYPE.FIRE_DURATION;
			upgradeCost = GetUpgradeCost ();
			upgradeCostText.text = upgradeCost.ToString ();
			upgradeBox.SetActive (true);


		}

	}

	/// <summary>
	/// Mirror of UpdateWeapon1Details for weapon2, with the same row priority and the same
	/// 20-per-level fill.
	/// </summary>
	public void UpdateWeapon2Details ()
	{

		if (WeaponManager.instance.IsSpeedBarEnabled (WeaponManager.instance.weapon2)) {
			speedObj_Weapon2.SetActive (true);
			ammoObj_Weapon2.SetActive (false);
			fireDurationObj_Weapon2.SetActive (false);
			weapon2_SpeedBar.fillAmount = ( (WeaponManager.instance.GetSpeedBarNumber (WeaponManager.instance.weapon2) * 20f) / 100);
		} else if (WeaponManager.instance.IsFireDurationBarEnabled (WeaponManager.instance.weapon2)) {
			speedObj_Weapon2.SetActive (false);
			ammoObj_Weapon2.SetActive (false);
			fireDurationObj_Weapon2.SetActive (true);
			weapon2_FireDurationBar.fillAmount = ( (WeaponManager.instance.GetFireDurationBarNumber (WeaponManager.instance.weapon2) * 20f) / 100);
		} else {
			speedObj_Weapon2.SetActive (false);
			ammoObj_Weapon2.SetActive (true);
			fireDurationObj_Weapon2.SetActive (false);
			weapon2_AmmoBar.fillAmount = ( (WeaponManager.instance.GetAmmoBarNumber (WeaponManager.instance.weapon2) * 20f) / 100);
		}

		weapon2Title.text = WeaponManager.instance.GetTitle (WeaponManager.instance.weapon2);
		weapon2Image.sprite = WeaponManager.instance.GetWeaponImage (WeaponManager.instance.weapon2);
		weapon2_ReloadTimeBar.fillAmount = ( (WeaponManager.instance.GetReloadTimeBarNumber (WeaponManager.instance.weapon2) * 20f) / 100);
		weapon2_DamageBar.fillAmount = ( (WeaponManager.instance.GetDamageBarNumber (WeaponManager.instance.weapon2) * 20f) / 100);

	}

	/// <summary>
	/// Shown only on the first panel enable, according to the PlayerPrefs flag in OnEnable.
	/// </summary>
	public GameObject tutorialPlusButton;

	/// <summary>
	/// Asks gamePlayController to update its weapon buttons first, then hides the weapons canvas.
	/// </summary>
	public void CancelButtonPressed ()
	{
		gamePlayController.UpdateWeaponButtons ();

		weaponsCanvas.SetActive (false);
	}


	/// <summary>
	/// Frame counter that throttles the coin-text refresh in Update.
	/// </summary>
	int count = 0;





	/// <summary>
	/// Refreshes the coin text once count passes 15. Count runs from 1 to 16, so the text updates
	/// every 16 frames and picks up balance changes made anywhere.
	/// </summary>
	void Update ()
	{

		count++;
		if (count > 15) {
			totalCoinsCountText.text = GeneralManager.instance.GetTotalCoins ().ToString ();
			count = 0;
		}


	}



}
