using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Persistent manager made in the Splash scene and kept for the whole session: the coin and key
/// wallet, the launch counter, the tutorial step, the state shared between scenes (stake, canvas
/// size, revive price, current GamePlayController), the more-games images, and the hand-offs to
/// AdMob, Facebook, the Social API and local notifications.
/// </summary>
public class GeneralManager : MonoBehaviour
{
    public static GeneralManager instance;

    public enum BET_AMOUNT
    {
        NONE, BET_AMOUNT_1000, BET_AMOUNT_1500, BET_AMOUNT_2000
    }

    /// <summary>
    /// Which car fired a weapon, so a hit knows whom it damages.
    /// </summary>
    public enum SHOOTER
    {
        POLICE, TAXI
    }

    /// <summary>
    /// The remote config's MoreGamesData, parsed by JsonUtility: an image address and a store link
    /// for up to five games; an empty address is an empty slot.
    /// </summary>
    [Serializable]
    public class MoreGamesData
    {
        public string Game1_Image, Game1_Link;
        public string Game2_Image, Game2_Link;
        public string Game3_Image, Game3_Link;
        public string Game4_Image, Game4_Link;
        public string Game5_Image, Game5_Link;
    }

    [HideInInspector]
    public BET_AMOUNT currentBetAmount = BET_AMOUNT.NONE;
    [HideInInspector]
    public bool isAutoAcceleration = true;
    [HideInInspector]
    public GamePlayController gamePlayController;
    [HideInInspector]
    public float canvasUIRectWidth, canvasUIRectHeight;
    [HideInInspector]
    public int reviveAmount;
    [HideInInspector]
    public float scoreAddition;
    [HideInInspector]
    public bool isQuitting, isAnimGoingOn;

    [HideInInspector]
    public MoreGamesData moreGamesData;
    /// <summary>
    /// The promoted game's icon (MyGameSmallAd_Icon_Link) and the more-games pictures; each stays
    /// null until its download has arrived.
    /// </summary>
    [HideInInspector]
    public Texture2D textureForIcon, MoreGamesImage1, MoreGamesImage2, MoreGamesImage3, MoreGamesImage4, MoreGamesImage5;

    static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
    volatile Task<byte[][]> imageDownloads;

    static readonly string[] criminalNames = { "Vince Malone", "Rico Salazar", "Dex Harlan", "Nina Cortez", "Jack Rourke", "Lenny Marsh" };
    static readonly string[] crimes = { "Bank robbery", "Car theft", "Smuggling", "Armed robbery", "Hit and run", "Fraud" };
    const string LEADERBOARD_TOTAL_SCORE = "leaderboard_total_score";
    static readonly int[] eliminationAchievements = { 10, 50, 100, 500 };
    int reportedEliminations = -1;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this);
        PlayerPrefs.SetInt(Constants.LAUNCH_NUMBER, GetLaunchNumber() + 1);
        FB.Init();
    }

    /// <summary>
    /// Puts downloaded pictures in place on the game's thread once every download has ended.
    /// </summary>
    void Update()
    {
        if (imageDownloads == null || !imageDownloads.IsCompleted)
        {
            return;
        }
        byte[][] images = imageDownloads.Result;
        imageDownloads = null;
        textureForIcon = ToTexture(images[0], textureForIcon);
        MoreGamesImage1 = ToTexture(images[1], MoreGamesImage1);
        MoreGamesImage2 = ToTexture(images[2], MoreGamesImage2);
        MoreGamesImage3 = ToTexture(images[3], MoreGamesImage3);
        MoreGamesImage4 = ToTexture(images[4], MoreGamesImage4);
        MoreGamesImage5 = ToTexture(images[5], MoreGamesImage5);
    }

    public int GetLaunchNumber()
    {
        return PlayerPrefs.GetInt(Constants.LAUNCH_NUMBER, 0);
    }

    /// <summary>
    /// A wallet that was never saved holds the remote config's Initial_Coins.
    /// </summary>
    public int GetTotalCoins()
    {
        int initialCoins = FirebaseRemoteConfigManager.instance == null ? 0 : (int)FirebaseRemoteConfigManager.instance.GetRemoteConfigIntVal("Initial_Coins");
        return PlayerPrefs.GetInt(Constants.TOTAL_COINS, initialCoins);
    }

    public void SetTotalCoins(int coins)
    {
        PlayerPrefs.SetInt(Constants.TOTAL_COINS, coins);
    }

    public int GetTotalKeys()
    {
        return PlayerPrefs.GetInt(Constants.TOTAL_KEYS, 0);
    }

    public void SetTotalKeys(int keys)
    {
        PlayerPrefs.SetInt(Constants.TOTAL_KEYS, keys);
    }

    public TutorialManager.TUTORIAL_STEPS GetCurrentTutorialStep()
    {
        return (TutorialManager.TUTORIAL_STEPS)PlayerPrefs.GetInt("TutorialStep", 0);
    }

    public void SetCurrentTutorialStep(TutorialManager.TUTORIAL_STEPS step)
    {
        PlayerPrefs.SetInt("TutorialStep", (int)step);
    }

    public bool IsEntireTutorialDone()
    {
        return GetCurrentTutorialStep() == TutorialManager.TUTORIAL_STEPS.TUTORIAL_DONE;
    }

    public bool IsInterstitialLoaded()
    {
        return AdMob.instance.IsLoaded();
    }

    public void ShowInterstitial(AdMob.NEXT_STATE_AFTER_INTERSTITIAL nextState)
    {
        AdMob.instance.ShowInterstitial(nextState);
    }

    public string GetCriminalName()
    {
        return criminalNames[UnityEngine.Random.Range(0, criminalNames.Length)];
    }

    public string GetCrime()
    {
        return crimes[UnityEngine.Random.Range(0, crimes.Length)];
    }

    /// <summary>
    /// Downloads the promoted game's icon and the more-games pictures named by the remote config in
    /// the background; Update puts them in place. May be called from any thread.
    /// </summary>
    public void LoadMoreGamesImages()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable || moreGamesData == null)
        {
            return;
        }
        string[] addresses = { FirebaseRemoteConfigManager.instance.GetRemoteConfigStringVal("MyGameSmallAd_Icon_Link"),
            moreGamesData.Game1_Image, moreGamesData.Game2_Image, moreGamesData.Game3_Image, moreGamesData.Game4_Image, moreGamesData.Game5_Image };
        imageDownloads = Task.Run(() => Task.WhenAll(addresses.Select(Download)));
    }

    static async Task<byte[]> Download(string address)
    {
        if (string.IsNullOrEmpty(address))
        {
            return null;
        }
        try
        {
            Uri uri = new Uri(address);
            return uri.IsFile ? await File.ReadAllBytesAsync(uri.LocalPath).ConfigureAwait(false)
                : await http.GetByteArrayAsync(uri).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            Debug.Log("More games image not loaded: " + address + ": " + e.Message);
            return null;
        }
    }

    /// <summary>
    /// Art is blank here, so a picture that arrived becomes a blank texture; a failed download
    /// keeps the picture there was.
    /// </summary>
    static Texture2D ToTexture(byte[] data, Texture2D previous)
    {
        return data == null || data.Length == 0 ? previous : new Texture2D(2, 2);
    }

    public void ShowFacebookShare(string link)
    {
        FB.ShareLink(new Uri(link ?? StorePage()), callback: result => GoogleAnalyticsV4.instance.LogEvent("FacebookShare:" + (result.Cancelled ? "Cancelled" : "Shared")));
    }

    public void FBInvite()
    {
        FB.Mobile.AppInvite(new Uri(StorePage()), callback: result => GoogleAnalyticsV4.instance.LogEvent("FacebookInvite:" + (result.Cancelled ? "Cancelled" : "Sent")));
    }

    public void ShareOnTwitter()
    {
        Application.OpenURL("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString("Chase the taxi with me! " + StorePage()));
    }

    public void ShowGenericShare()
    {
        Application.OpenURL(FirebaseRemoteConfigManager.instance.GetRemoteConfigStringVal("Generic_Share_Text"));
    }

    public void RateUsNow()
    {
        Application.OpenURL(StorePage());
    }

    string StorePage()
    {
        return FirebaseRemoteConfigManager.instance.GetRemoteConfigStringVal("Facebook_Share_Link");
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Replaces the pending reminders with one for the next day's daily bonus.
    /// </summary>
    public void SetLocalNotifications()
    {
        LocalNotification.CancelNotification(1);
        LocalNotification.SendNotification(1, TimeSpan.FromHours(24), "Daily bonus", "Your daily bonus is waiting. Come back and claim it!");
    }

    public void PostScoreToGPGS()
    {
        Social.ReportScore(PlayerPrefs.GetInt("TotalScore", 0), LEADERBOARD_TOTAL_SCORE, success => { });
    }

    /// <summary>
    /// Reports the elimination achievements' progress when the count has changed since the last
    /// report.
    /// </summary>
    public IEnumerator UpdateAchievements()
    {
        int eliminations = PlayerPrefs.GetInt("TotalSuspectsEliminated", 0);
        if (eliminations != reportedEliminations)
        {
            reportedEliminations = eliminations;
            foreach (int goal in eliminationAchievements)
            {
                Social.ReportProgress("achievement_eliminate_" + goal, Math.Min(100.0, eliminations * 100.0 / goal), success => { });
            }
        }
        yield return null;
    }
}
