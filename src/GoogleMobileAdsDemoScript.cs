/*
 * Wraps the Google Mobile Ads SDK for the game. Start subscribes logging handlers to the shared
 * rewarded-video instance, creates and loads a top banner and an interstitial, and shows the
 * banner at once. CheckPontsScript calls ShowInterstitial on level completion and on game over,
 * and the interstitial appears only if it has loaded. Every ad event handler only prints a
 * message, so no game state changes in response to these ads. Every request is built by
 * CreateAdRequest with the same test devices and targeting.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	
	private BannerView bannerView;
	private InterstitialAd interstitial;
	private NativeExpressAdView nativeExpressAdView;
	/// <summary>
	/// Null until Start assigns it; OnDestroy relies on that null to tell whether any handlers were
	/// added.
	/// </summary>
	public RewardBasedVideoAd rewardBasedVideo;
	private float deltaTime;
	public bool isBannerOn;
	private static string outputMessage = string.Empty;

	public static bool once_BannerCall=false;
	public static string OutputMessage
	{
		set { outputMessage = value; }
	}

	public void Start()
	{
			rewardBasedVideo = RewardBasedVideoAd.Instance;

			rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
			rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
			rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
			rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
			rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
			rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

			// RequestBanner creates bannerView, so it must run before the Show call below.
			RequestBanner();

			RequestInterstitial();
			bannerView.Show ();
	}

	// The rewarded video outlives the scene, so its handlers leave with this object; the banner and
	// the interstitial are made again when the scene loads again. Before Start there is nothing to
	// release.
	void OnDestroy()
	{
			if (rewardBasedVideo == null)
			{
				return;
			}
			rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
			rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
			rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
			rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
			rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
			rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;

			// Reaching here means Start ran, so bannerView and interstitial both exist.
			bannerView.Destroy ();
			interstitial.Destroy ();
	}

	// Returns an ad request with custom ad targeting.
	private AdRequest CreateAdRequest()
	{
		return new AdRequest.Builder ()
			.AddTestDevice (AdRequest.TestDeviceSimulator)
			.AddTestDevice ("YOUR_TEST_DEVICE_ID")
			.AddKeyword ("game")
			.SetGender (Gender.Male)
			.SetBirthday (new DateTime (1985, 1, 1))
			.TagForChildDirectedTreatment (false)
			.AddExtra ("color_bg", "9B30FF")
			.Build();
	}

	/// <summary>
	/// The unit id is bound when the view is constructed; the banner sits at the top of the screen
	/// at the standard banner size, and its load results reach the handlers below.
	/// </summary>
	private void RequestBanner()
	{		
			string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
			bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
			bannerView.OnAdLoaded += HandleAdLoaded;
			bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
			bannerView.OnAdOpening += HandleAdOpened;
			bannerView.OnAdClosed += HandleAdClosed;
			bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
			bannerView.LoadAd (CreateAdRequest ());

	}

	/// <summary>
	/// Loaded once here; ShowInterstitial can display it only after this load completes.
	/// </summary>
	private void RequestInterstitial()
	{
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		interstitial = new InterstitialAd(adUnitId);
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.OnAdOpening += HandleInterstitialOpened;
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
		interstitial.LoadAd (CreateAdRequest ());
	}

	private void RequestNativeExpressAdView()
	{
		string adUnitId = "YOUR_NATIVE_EXPRESS_AD_UNIT_ID";
		nativeExpressAdView = new NativeExpressAdView(adUnitId, new AdSize(320, 150), AdPosition.Top);
		nativeExpressAdView.OnAdLoaded += HandleNativeExpressAdLoaded;
		nativeExpressAdView.OnAdFailedToLoad += HandleNativeExpresseAdFailedToLoad;
		nativeExpressAdView.OnAdOpening += HandleNativeExpressAdOpened;
		nativeExpressAdView.OnAdClosed += HandleNativeExpressAdClosed;
		nativeExpressAdView.OnAdLeavingApplication += HandleNativeExpressAdLeftApplication;

		nativeExpressAdView.LoadAd(CreateAdRequest());
	}

	/// <summary>
	/// The rewarded-video instance takes its unit id with each LoadAd call, unlike the banner and
	/// interstitial, which bind it when constructed.
	/// </summary>
	public void RequestRewardBasedVideo()
	{
		string rewardUnitId = "ca-app-pub-3940256099942544/5224354917";
		rewardBasedVideo.LoadAd(CreateAdRequest(),rewardUnitId);
	}

	/// <summary>
	/// Needs Start to have run, since interstitial is null before it. If the ad has not loaded yet,
	/// nothing is shown and play carries on.
	/// </summary>
	public void  ShowInterstitial()
	{
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		else
		{
			print("Interstitial is not ready yet");
		}
	}

	/// <summary>
	/// Shows the rewarded video only if RequestRewardBasedVideo has loaded one; otherwise it only
	/// logs.
	/// </summary>
	public void ShowRewardBasedVideo()
	{
		if (rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
		else
		{
			print("Reward based video ad is not ready yet");
		}
	}

	#region Banner callback handlers

	/// <summary>
	/// Banner events only log; a failed load is not retried here.
	/// </summary>
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print("HandleAdLoaded event received");
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		// args.Message carries the SDK's reason for the failure.
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		print("HandleAdOpened event received");
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		print("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}

	#endregion

	#region Interstitial callback handlers

	/// <summary>
	/// Interstitial events only log, so game flow never waits on an interstitial closing.
	/// </summary>
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		print("HandleInterstitialLoaded event received");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print("HandleInterstitialClosed event received");
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}

	#endregion

	#region NativeExpress ad callback handlers

	public void HandleNativeExpressAdLoaded(object sender, EventArgs args)
	{
		print("HandleNativeExpressAdAdLoaded event received");
	}

	public void HandleNativeExpresseAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleNativeExpressAdFailedToReceiveAd event received with message: "
			+ args.Message);
	}

	public void HandleNativeExpressAdOpened(object sender, EventArgs args)
	{
		print("HandleNativeExpressAdAdOpened event received");
	}

	public void HandleNativeExpressAdClosed(object sender, EventArgs args)
	{
		print("HandleNativeExpressAdAdClosed event received");
	}

	public void HandleNativeExpressAdLeftApplication(object sender, EventArgs args)
	{
		print("HandleNativeExpressAdAdLeftApplication event received");
	}

	#endregion

	#region RewardBasedVideo callback handlers

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoLoaded event received");
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print(
			"HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoStarted event received");
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoClosed event received");
	}

	/// <summary>
	/// Logs the reward's amount and type but grants nothing; the in-game revival comes from the
	/// Unity Ads result in CheckPontsScript.HandleShowResult.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;

		print(
			"HandleRewardBasedVideoRewarded event received for "
			+ amount.ToString() + " " + type);
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoLeftApplication event received");
	}

	#endregion

	
}
