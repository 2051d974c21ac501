// Stand-in for the AdMob plugin (GoogleMobileAds.Api), an ad service that can't be had here: it
// prints each request with its extras, load, show, hide and destroy. A load with an empty ad unit
// id fails through OnAdFailedToLoad, others load; an interstitial is no longer loaded once shown.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("AdMob: initialised " + appId);
        }
    }

    public enum AdSize
    {
        SmartBanner
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdRequest
    {
        public Dictionary<string, string> extras = new Dictionary<string, string>();

        public class Builder
        {
            AdRequest request = new AdRequest();

            public Builder AddExtra(string key, string value)
            {
                request.extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                return request;
            }
        }
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning disable CS0067
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067
        protected string kind;
        protected string adUnitId;
        protected bool loaded;

        protected void Load(AdRequest request)
        {
            Debug.Log("AdMob: " + kind + " request " + adUnitId + " " + string.Join(" ", request.extras.Select(e => e.Key + "=" + e.Value)));
            // Here the result is decided, and its event raised, inside the LoadAd call itself. The
            // AdMob SDK instead loads over the network and raises OnAdLoaded or OnAdFailedToLoad
            // later.
            loaded = adUnitId != string.Empty;
            if (loaded)
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad unit id" });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        // A full-screen ad opens, is closed, and is no longer loaded.
        public virtual void Show()
        {
            Debug.Log("AdMob: " + kind + " shown");
            if (kind == "banner")
                return;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
            loaded = false;
        }

        public void Destroy()
        {
            Debug.Log("AdMob: " + kind + " destroyed");
            loaded = false;
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            kind = "banner";
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load(request);
        }

        public void Hide()
        {
            Debug.Log("AdMob: banner hidden");
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
            kind = "interstitial";
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load(request);
        }
    }

    public class RewardBasedVideoAd : Ad
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd { kind = "rewarded video" };
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load(request);
        }

        public override void Show()
        {
            // Here every show rewards at once, even when nothing was loaded first. The AdMob SDK
            // raises OnAdRewarded only after the user has watched the video.
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            base.Show();
        }
    }
}
