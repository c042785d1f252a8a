// Stand-in for the Google Mobile Ads plug-in and its mediation adapters. Requests load at once and
// showing an ad raises its events in order; nothing leaves the machine. Banners keep their position
// and visibility so a host can see them.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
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

    public class BannerView
    {
        /// <summary>The banner made last, for the host to look at.</summary>
        public static BannerView last;
        public AdPosition position;
        public bool isShowing;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// The ad unit ID and the size are ignored in this stub.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.position = position;
            last = this;
        }

        /// <summary>
        /// Loads at once and marks the banner showing. The plug-in loads over the network and
        /// raises OnAdLoaded or OnAdFailedToLoad later, and this stub never fails.
        /// </summary>
        public void LoadAd(AdRequest request) { isShowing = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); }
        public void Show() { isShowing = true; }
        public void Hide() { isShowing = false; }
        public void SetPosition(AdPosition adPosition) { position = adPosition; }
    }

    public class InterstitialAd
    {
        bool loaded;
        public int timesShown;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { }

        public bool IsLoaded() { return loaded; }
        public void LoadAd(AdRequest request) { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            timesShown++;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }

        public bool IsLoaded() { return loaded; }
        public void LoadAd(AdRequest request, string adUnitId) { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            // The reward is always Amount 1, and all events are raised within this one call. In
            // the plug-in, the reward comes from the ad unit's settings and the events arrive over
            // time.
            OnAdRewarded?.Invoke(this, new Reward { Type = "Reward", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        internal static void Reset() { instance = null; }
    }
}

namespace GoogleMobileAds.Api.Mediation.UnityAds
{
    public static class UnityAds
    {
        public static bool gdprConsent;
        public static void SetGDPRConsentMetaData(bool consent) { gdprConsent = consent; }
    }
}

namespace GoogleMobileAds.Api.Mediation.InMobi
{
    public static class InMobi
    {
        public static Dictionary<string, string> consent;
        public static void UpdateGDPRConsent(Dictionary<string, string> consentObject) { consent = consentObject; }
    }
}

namespace GoogleMobileAds.Api.Mediation.AppLovin
{
    public static class AppLovin
    {
        public static bool initialized;
        public static void Initialize() { initialized = true; }
    }
}
