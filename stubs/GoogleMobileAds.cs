// Stand-in for the rest of the Google Mobile Ads plug-in (namespace GoogleMobileAds.Api; Reward,
// AdFailedToLoadEventArgs, CustomNativeEventArgs and MediationExtras are in src/): no ad network.
// LoadAd loads at once; Show prints what it shows and raises the events, and an interstitial or a
// rewarded video is used up by it; Destroy unloads any ad. The request's targeting goes nowhere.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top
    }

    public enum Gender
    {
        Male
    }

    public class CustomNativeTemplateAd
    {
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public Builder AddKeyword(string keyword)
            {
                return this;
            }

            public Builder SetGender(Gender gender)
            {
                return this;
            }

            public Builder SetBirthday(DateTime birthday)
            {
                return this;
            }

            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
            {
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    /// <summary>
    /// The events and the load and show that every ad format shares.
    /// </summary>
    public abstract class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded;
#pragma warning disable 0067 // With no network, a load never fails and nobody leaves the game.
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore 0067
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        protected string adUnitId;

        private readonly bool usedUpByShow;

        private bool loaded;

        protected Ad(string adUnitId, bool usedUpByShow)
        {
            this.adUnitId = adUnitId;
            this.usedUpByShow = usedUpByShow;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Raise(OnAdLoaded, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Debug.Log("Google Mobile Ads: showing " + GetType().Name + " " + adUnitId);
            Raise(OnAdOpening, EventArgs.Empty);
            Play();
            Raise(OnAdClosed, EventArgs.Empty);
            loaded = loaded && !usedUpByShow;
        }

        protected virtual void Play()
        {
        }

        protected void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId, false)
        {
        }
    }

    public class NativeExpressAdView : Ad
    {
        public NativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId, false)
        {
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId, true)
        {
        }
    }

    public class RewardBasedVideoAd : Ad
    {
        /// <summary>
        /// The reward set on the rewarded ad unit.
        /// </summary>
        public const string RewardType = "coins";

        public const double RewardAmount = 10;

        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;

        public event EventHandler<Reward> OnAdRewarded;

        private RewardBasedVideoAd() : base(null, true)
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            LoadAd(request);
        }

        protected override void Play()
        {
            Raise(OnAdStarted, EventArgs.Empty);
            Raise(OnAdRewarded, new Reward { Type = RewardType, Amount = RewardAmount });
        }
    }
}
