// Stand-in for the Google Mobile Ads plugin, which is not rebuilt here: no ad is fetched or shown.
// A load completes on the next frame (it fails when the ad unit id is empty), events are raised on the
// next frame from one hidden object kept across scene loads, and what would be shown is written as an
// "[ad]" line to standard output. Only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// Does nothing in this stub, whereas the plugin initializes the Mobile Ads SDK with the
        /// app id.
        /// </summary>
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize("SMART_BANNER");
        public static readonly AdSize Banner = new AdSize("BANNER");
        readonly string name;
        AdSize(string name) { this.name = name; }
        public override string ToString() => name;
    }

    public enum AdPosition { Top, Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    /// <summary>Raises the plugin's callbacks on the next frame, on the main thread.</summary>
    class AdEvents : MonoBehaviour
    {
        static AdEvents runner;
        List<Action> queue = new List<Action>();

        public static void Next(Action action)
        {
            if (!runner)
            {
                var host = new GameObject("AdEvents");
                DontDestroyOnLoad(host);
                runner = host.AddComponent<AdEvents>();
            }
            runner.queue.Add(action);
        }

        public static void Load(string adUnitId, Func<bool> live, Action loaded, Action<AdFailedToLoadEventArgs> failed) => Next(() =>
        {
            if (!live()) return;
            if (string.IsNullOrEmpty(adUnitId)) failed(new AdFailedToLoadEventArgs { Message = "No ad unit id" });
            else loaded();
        });

        void Update()
        {
            var now = queue;
            queue = new List<Action>();
            now.ForEach(action => action());
        }
    }

    public class BannerView
    {
        readonly string id;
        readonly AdSize size;
        readonly AdPosition position;
        bool destroyed;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            id = adUnitId;
            size = adSize;
            this.position = position;
        }

        public void LoadAd(AdRequest request) => AdEvents.Load(id, () => !destroyed, () =>
        {
            Console.WriteLine("[ad] banner " + id + " " + size + " " + position);
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }, e => OnAdFailedToLoad?.Invoke(this, e));

        /// <summary>
        /// Only prints a line, whereas the plugin shows the loaded banner on screen.
        /// </summary>
        public void Show() => Console.WriteLine("[ad] banner " + id + " shown");
        public void Hide() => Console.WriteLine("[ad] banner " + id + " hidden");

        public void Destroy()
        {
            destroyed = true;
            Console.WriteLine("[ad] banner " + id + " destroyed");
        }
    }

    public class InterstitialAd
    {
        readonly string id;
        bool loaded, destroyed;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { id = adUnitId; }

        public void LoadAd(AdRequest request) => AdEvents.Load(id, () => !destroyed, () =>
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }, e => OnAdFailedToLoad?.Invoke(this, e));

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("[ad] interstitial " + id);
            // Opening and closing both come on the next frame; with the plugin, the close comes
            // when the user dismisses the ad.
            AdEvents.Next(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        string id;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd() { }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            id = adUnitId;
            loaded = false;
            AdEvents.Load(adUnitId, () => true, () =>
            {
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }, e => OnAdFailedToLoad?.Invoke(this, e));
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("[ad] rewarded video " + id);
            // Rewards and closes on the next frame without anything playing, whereas the plugin
            // rewards only after the user watches the video.
            AdEvents.Next(() =>
            {
                OnAdRewarded?.Invoke(this, new Reward());
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}
