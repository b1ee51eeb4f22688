/*
 * Sends game analytics events to Firebase Analytics and GameAnalytics through one persistent
 * instance held in the static field. On Start it checks Firebase dependencies, tries to fix them
 * if they are missing, checks again, and enables Firebase on the main thread only if they are then
 * available. Until that happens, Firebase event and screen calls are silently dropped, but
 * GameAnalytics calls always go through. Initialization also logs a one-time first-launch event
 * and a stored random test-bed group.
 */
using Firebase;
using Firebase.Extensions;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using GameAnalyticsSDK;
using System;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {

    /// <summary>
    /// Gates every Firebase call; it stays false if dependency resolution fails.
    /// </summary>
    private bool isFirebaseAnalyticsEnabled = false;
    DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

    public static GoogleAnalyticsV4 instance = null;

    public const string CURRENCY = "Coins";
    public const string ITEM_TYPE_PURCHASE = "Purchase";
    public const string ITEM_TYPE_REWARD = "Reward";
    public const string ITEM_TYPE_REVIVE = "Revive";
    public const string ITEM_TYPE_EARN = "Earn";
    public const string ITEM_TYPE_UNLOCKWEAPON = "UnlockWeapon";
    public const string ITEM_TYPE_UPGRADEWEAPON = "UpgradeWeapon";
    public const string ITEM_TYPE_UNLOCKLEVEL = "UnlockLevel";
    public const string ITEM_TYPE_DAILYBONUS = "DailyBonus";
    public const string ITEM_TYPE_CHALLENGEMODEBET = "ChallengeModeBet";


    void Awake() {
        instance = this;
        // Keeps the object across scene loads so that instance stays valid.
        DontDestroyOnLoad(this);
    }

    // Use this for initialization
    public virtual void Start() {

        FirebaseApp.CheckDependenciesAsync().ContinueWith(checkTask => {
            // Forward the result of the check task to the next task in the sequence.
            DependencyStatus dependencyStatus = checkTask.Result;
            if (dependencyStatus != DependencyStatus.Available) {
                // After the fix attempt, its own result is ignored and the status comes from a
                // fresh check.
                return FirebaseApp.FixDependenciesAsync().ContinueWith(t => {
                    // Check again to ensure all dependencies are now present and correct.
                    return FirebaseApp.CheckDependenciesAsync();
                }).Unwrap();
            }
            return checkTask;
        }).Unwrap().ContinueWithOnMainThread(task => {
                // Assigns the field, not the local of the same name in the earlier lambda.
                dependencyStatus = task.Result;
                if (dependencyStatus == DependencyStatus.Available) {
                    InitializeFirebase();
                } else {
                    Debug.LogError(
                      "Could not resolve all Firebase dependencies: " + dependencyStatus);

                }
        });
    }

    void InitializeFirebase() {
        isFirebaseAnalyticsEnabled = true;
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        FirebaseRemoteConfigManager.instance.InitializeFirebase();

        // The stored flag makes both first-launch events fire only once per install, and only once
        // Firebase is ready.
        if (PlayerPrefs.GetInt("FirstLaunch_GameOpen", 0) == 0) {
            LogFirebaseEvent("FirstLaunch_GameOpen");
            LogEvent("FirstLaunch_GameOpen");
            PlayerPrefs.SetInt("FirstLaunch_GameOpen", 1);
        }
        if(!PlayerPrefs.HasKey("TestBedNumber")) {
            // The integer Range excludes its maximum, so the group is 1 to 10 and stays fixed once
            // stored.
            PlayerPrefs.SetInt("TestBedNumber", UnityEngine.Random.Range(1, 11)); 
        }
        Firebase.Analytics.Parameter[] data = new Firebase.Analytics.Parameter[1] {
                new Firebase.Analytics.Parameter(
                  "TestBed",PlayerPrefs.GetInt("TestBedNumber"))
        };
        GoogleAnalyticsV4.instance.LogFirebaseEvent("TestBedEvent", data);
    }

    public void LogEvent(string eventName) {
        GameAnalytics.NewDesignEvent(eventName);
    }
    public void LogFirebaseEvent(string eventName) {
        if (isFirebaseAnalyticsEnabled) {
            FirebaseAnalytics.LogEvent(eventName);
        }
    }
    public void LogFirebaseEvent(string eventName,Firebase.Analytics.Parameter[] p1) {
        if (isFirebaseAnalyticsEnabled) {
            FirebaseAnalytics.LogEvent(eventName,p1);
        }
    }

    public void LogResourceEvent(GAResourceFlowType flowType, string itemType, string itemId, string currency, float amount) {
        // GameAnalytics takes currency and amount before item type and id, so the arguments are
        // reordered here.
        GameAnalytics.NewResourceEvent(flowType,currency,amount,itemType,itemId);
    }



    public void LogScreen(string screenName) {
        if (isFirebaseAnalyticsEnabled) {
            FirebaseAnalytics.SetCurrentScreen(screenName, null);
        }
    }
}
