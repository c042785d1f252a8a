using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using GoogleMobileAds;
using GoogleMobileAds.Api.Mediation.UnityAds;
using GoogleMobileAds.Api.Mediation.InMobi;
using GoogleMobileAds.Api.Mediation.AppLovin;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public static GoogleMobileAdsDemoScript adMob;
    public string banner_ID;
    public string inter_ID;
    public string rewarded_ID;
    public string bannerIOS_ID;
    public string interIOS_ID;

    public enum BannerPosition { Top, Bottom};
    private BannerView bannerView;
    public InterstitialAd interstitial;
    public RewardBasedVideoAd rewardBasedVideo;

    [Header("For Cross-Promotion Ads")]
    public RectTransform cpBanner;

    void Awake()
    {
        adMob = this;
        Debug.Log(adMob);
    }
    void Start()
    {
        var mediationExtras = new Dictionary<string, string>();
        mediationExtras.Add("gdpr_consent_available", "true");
        mediationExtras.Add("gdpr", "1");
        InMobi.UpdateGDPRConsent(mediationExtras);

        AppLovin.Initialize();
        DontDestroyOnLoad(gameObject);

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        //Request Ads from here    
        RequestBanner();
        RequestInterstitial();
        RequestRewardBasedVideo();

        UnityAds.SetGDPRConsentMetaData(true);
    }
    //Function For Reward Ad
    public bool IsVideoLoaded()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //Function For Banner Request
    public void RequestBanner()
    {
        #if UNITY_ANDROID
        string adUnitId = banner_ID;
#elif UNITY_IPHONE
        string adUnitId = bannerIOS_ID; 
#else
        string adUnitId = banner_ID;
#endif

        //Smart Banner can also be used instead of Adsize.Banner
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        // Called when an ad is clicked.
        bannerView.OnAdOpening += HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        bannerView.OnAdClosed += HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
        bannerView.LoadAd(createAdRequest());
    }
    //Function For Interstitial Request
    public void RequestInterstitial()
    {
#if UNITY_ANDROID
        string adUnitId = inter_ID;
#elif UNITY_IPHONE
        string adUnitId = interIOS_ID; 
#else
        string adUnitId = inter_ID;
#endif

        //Singaling Events
        interstitial = new InterstitialAd(adUnitId);
        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called before the ad is shown.
        interstitial.OnAdOpening += HandleInterstitialOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
        interstitial.LoadAd(createAdRequest());
    }

    //Function For Ad Requests
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder().Build();
    }
    //Function For Reward Ad Request
    public void RequestRewardBasedVideo()
    {
#if UNITY_ANDROID
        string adUnitId = rewarded_ID;
#elif UNITY_IPHONE
        string adUnitId = bannerIOS_ID; 
#else
        string adUnitId = rewarded_ID;
#endif
        rewardBasedVideo.LoadAd(createAdRequest(), adUnitId);
    }

    //Function For Showing Ads
    public void ShowInterstitial()
    {
        interstitial.Show();
        AppControllerAds.isAdmobIntLoading = true;
        RequestInterstitial();
    }
    public void ShowInterstitialRewarded()
    {
            print("Interstitial is not ready yet.");
    }
    public void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            Debug.Log("Callbacks Local Admob Rewarded Video Starting");
            rewardBasedVideo.Show();
        }
        else
        {
            Debug.Log("Callbacks Local Admob Rewarded Video Not Loaded Yet");
            print("CB Pangay AdMob Reward based video ad is not ready yet.");
            RequestRewardBasedVideo();
        }
    }
    public void HideAdmobBanner()
    {
        Debug.Log("Banner view: " + bannerView);
        if (bannerView != null)
        {
            bannerView.Hide();
            Debug.Log("Hide admob banner");
        }
    }
    public void ShowAdmobBanner()
    {
        if (AppConstants.shouldAllowBanner == true)
        {
            AppControllerAds.isAdMobBannerShowing = true;
            if (bannerView != null)
            {
                bannerView.Show();
            }
        }
    }

    #region BannerCallback Handler

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received.");
        AppControllerAds.isAdMobBannerShowing = true;
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
        AppControllerAds.isAdMobBannerShowing = false;
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received");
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

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
        AppControllerAds.isAdmobIntLoading = false;
    }

    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
        print("HandleInterstitialOpened event received");
        AppControllerAds.isAdmobIntLoading = false;
    }

    void HandleInterstitialClosing(object sender, System.EventArgs args)
    {
        print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        print("HandleInterstitialClosed event received");
        AppControllerAds.isAdmobIntLoading = false;
    }

    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }
    #endregion

    #region RewardVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print("Admob pangay HandleRewardBasedVideoLoaded event received.");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("Admob pangay HandleRewardBasedVideoFailedToLoad event received with message: "
                            + args.Message);
        Debug.Log("AdMob Rewarded Video Failed to Load");
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        print("Admob pangay HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        print("Admob pangay HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        print("Admob pangay HandleRewardBasedVideoClosed event received");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        print("Admob pangay HandleRewardBasedVideoRewarded event received for "
                                                + amount.ToString() + " " + type);
        Debug.Log("Admob pangay Pangy Admob Rewarded Video Completed");
        RewardUser();
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        print("Admob pangay HandleRewardBasedVideoLeftApplication event received");
    }

    #endregion

    #region Cross-Promotion banner position setter code

    public void SetBannerPosition(BannerPosition bannerPosition)
    {
        cpBanner = BannerPresets
        (
            bannerPosition: bannerPosition,
            rect: cpBanner
        );
        Debug.Log("CP Banner" + cpBanner);
        Debug.Log("Admob Banner" + bannerView);
        switch (bannerPosition)
        {
            case BannerPosition.Top:
                bannerView.SetPosition(AdPosition.Top);
                break;
            case BannerPosition.Bottom:
                bannerView.SetPosition(AdPosition.Bottom);
                break;
            default: break;
        }
    }

    public static RectTransform BannerPresets(BannerPosition bannerPosition, RectTransform rect)
    {
        switch (bannerPosition)
        {
            case BannerPosition.Top:
                rect.anchorMin = new Vector2(0f, 1f);
                rect.anchorMax = new Vector2(1f, 1f);
                rect.pivot = new Vector2(0.5f, 1f);
                break;

            case BannerPosition.Bottom:
                rect.anchorMin = new Vector2(0f, 0f);
                rect.anchorMax = new Vector2(1f, 0f);
                rect.pivot = new Vector2(0.5f, 0f);
                break;

            default: break;
        }
        return rect;
    }
    #endregion
    //Function For Rewarding AdMob Reward User
    void RewardUser()
    {
        Profile stats = GameObject.Find("GameManager").GetComponent<Profile>();
        stats.LoadData();
        stats.cash += 5000;
        //Save Data
        stats.SaveData();
    }
}
