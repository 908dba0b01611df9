/*
 * Stand-in for the Google Mobile Ads plug-in, an ad service that is not rebuilt: an ad loads at
 * once unless AdRequest.NoFill is set, and showing it raises its events and spends it; an
 * interstitial, once shown or destroyed, loads no more.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        /// <summary>When set, no ad loads and OnAdFailedToLoad is raised instead.</summary>
        public static bool NoFill;

        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public abstract class Ad
    {
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public bool IsLoaded() { return loaded; }

        protected void Load(bool used = false)
        {
            loaded = !AdRequest.NoFill && !used;
            if (loaded)
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
        }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Shown();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected abstract void Shown();
    }

    public class InterstitialAd : Ad
    {
        bool used;

        public InterstitialAd(string adUnitId) { }

        public event EventHandler<EventArgs> OnAdOpening;

        public void LoadAd(AdRequest request) { Load(used); }

        public void Destroy() { used = true; }

        protected override void Shown()
        {
            used = true;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Reward : EventArgs
    {
    }

    public class RewardBasedVideoAd : Ad
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) { Load(); }

        protected override void Shown() { OnAdRewarded?.Invoke(this, new Reward()); }
    }
}
