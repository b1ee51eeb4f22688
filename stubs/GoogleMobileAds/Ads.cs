// Stand-in for the Google Mobile Ads SDK: ads load at once (fail when offline); a shown interstitial closes on the next frame; a rewarded video rewards, then closes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// This does nothing here, while the SDK starts itself up at this point.
        /// </summary>
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public readonly List<string> testDevices = new List<string>();
        public readonly Dictionary<string, string> extras = new Dictionary<string, string>();
        public bool? tagForChildDirectedTreatment;

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddTestDevice(string deviceId) { request.testDevices.Add(deviceId); return this; }
            public Builder TagForChildDirectedTreatment(bool tag) { request.tagForChildDirectedTreatment = tag; return this; }
            public Builder AddExtra(string key, string value) { request.extras[key] = value; return this; }
            public AdRequest Build() { return request; }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    // What every ad format shares: one loaded ad at a time, used up when shown.
    public abstract class StandInAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        /// <summary>
        /// This event is declared but never raised in this stub, while the SDK raises it when a
        /// click on an ad leaves the app.
        /// </summary>
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        protected bool loaded;

        public bool IsLoaded() { return loaded; }

        /// <summary>
        /// OnAdLoaded or OnAdFailedToLoad fires before LoadAd returns, and the request's settings
        /// are ignored. The SDK raises these events later, once its network request is done.
        /// </summary>
        protected void Load()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                loaded = false;
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
                return;
            }
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        protected bool Open()
        {
            if (!loaded) return false;
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            return true;
        }

        protected void Close() { OnAdClosed?.Invoke(this, EventArgs.Empty); }
    }

    public class BannerView : StandInAd
    {
        public readonly string adUnitId;
        public readonly AdSize size;
        public readonly AdPosition position;
        public bool visible { get; private set; }
        public bool destroyed { get; private set; }

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId; this.size = size; this.position = position;
        }

        // A loaded banner shows until it is hidden.
        public void LoadAd(AdRequest request)
        {
            if (destroyed) return;
            Load();
            if (loaded) visible = true;
        }
        public void Show() { if (!destroyed) visible = true; }
        public void Hide() { visible = false; }
        public void Destroy() { destroyed = true; visible = false; loaded = false; }
    }

    public class InterstitialAd : StandInAd
    {
        public readonly string adUnitId;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) { Load(); }

        public void Show()
        {
            if (Open()) Engine.RunNextFrame(Close);
        }
    }

    public class RewardBasedVideoAd : StandInAd
    {
        static RewardBasedVideoAd instance;
        static GameObject session;

        // One video object for the app's life; a fresh game (Engine.Reset) gets a fresh one.
        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (session == null)
                {
                    session = new GameObject("RewardBasedVideoAd");
                    session.SetActive(false);
                    UnityEngine.Object.DontDestroyOnLoad(session);
                    instance = new RewardBasedVideoAd();
                }
                return instance;
            }
        }

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public string adUnitId { get; private set; }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load();
        }

        public void Show()
        {
            if (!Open()) return;
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            Engine.RunNextFrame(() =>
            {
                // The reward is always one coin here, while the SDK reports the type and amount
                // set up for the ad unit.
                OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
                Close();
            });
        }
    }
}
