/*
 * Checks the ad scripts after one Host.Frame, on a scene with a GameManager Profile holding 100
 * saved cash and an AdMob object carrying GoogleMobileAdsDemoScript and CrossPromotion. Rewards
 * are checked through cash read back by a separate Profile, and interstitials and banners through
 * the ad objects and the CP banner's RectTransform. AppConstants.shouldAllowBanner and the
 * RemoveAds preference decide whether banners and panel ads appear.
 */
using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation.AppLovin;
using GoogleMobileAds.Api.Mediation.InMobi;
using GoogleMobileAds.Api.Mediation.UnityAds;
using UnityEngine;
using Xunit;

public class AdsTests : EngineTest
{
    readonly GoogleMobileAdsDemoScript adMob;

    /// <summary>
    /// Cash is saved before the frame so the reward shows as an exact total, and cpBanner is set
    /// before Host.Frame so its anchors can be checked later.
    /// </summary>
    public AdsTests()
    {
        var gameManager = new GameObject("GameManager", typeof(Profile));
        gameManager.GetComponent<Profile>().cash = 100;
        gameManager.GetComponent<Profile>().SaveData();
        var ads = new GameObject("AdMob", typeof(GoogleMobileAdsDemoScript), typeof(CrossPromotion));
        adMob = ads.GetComponent<GoogleMobileAdsDemoScript>();
        adMob.cpBanner = Add<RectTransform>("CP Banner");
        Host.Frame();
    }

    [Fact]
    public void StartPassesConsentAndAWatchedRewardedVideoAdds5000ToTheSavedCash()
    {
        Assert.Same(adMob, GoogleMobileAdsDemoScript.adMob);
        Assert.Equal("1", InMobi.consent["gdpr"]);
        Assert.True(UnityAds.gdprConsent);
        Assert.True(AppLovin.initialized);
        Assert.True(adMob.IsVideoLoaded());

        // 100 saved plus the 5000 reward gives 5100; a new Profile loading from disk shows the
        // reward was saved, not only held in memory.
        UtilityAds.ShowRewardedVideo();
        var profile = Add<Profile>("Reader");
        profile.LoadData();
        Assert.Equal(5100, profile.cash);

        // Showing while no video is loaded pays nothing, so cash stays 5100, and afterwards a
        // video is loaded again.
        Assert.False(adMob.IsVideoLoaded());
        adMob.ShowRewardBasedVideo();
        profile.LoadData();
        Assert.Equal(5100, profile.cash);
        Assert.True(adMob.IsVideoLoaded());
    }

    [Fact]
    public void ShowingAnInterstitialRequestsTheNextOne()
    {
        // The shown interstitial counts one showing and is replaced by a new one that is already
        // loaded.
        InterstitialAd shown = adMob.interstitial;
        adMob.ShowInterstitial();
        Assert.Equal(1, shown.timesShown);
        Assert.NotSame(shown, adMob.interstitial);
        Assert.True(adMob.interstitial.IsLoaded());
    }

    [Fact]
    public void TheBannerHidesAndShowsOnlyWhereBannersAreAllowed()
    {
        // Showing takes effect only while AppConstants.shouldAllowBanner is true.
        adMob.HideAdmobBanner();
        Assert.False(BannerView.last.isShowing);
        AppConstants.shouldAllowBanner = false;
        adMob.ShowAdmobBanner();
        Assert.False(BannerView.last.isShowing);
        AppConstants.shouldAllowBanner = true;
        adMob.ShowAdmobBanner();
        Assert.True(BannerView.last.isShowing);
    }

    [Fact]
    public void AnAdPanelShowsAnAdAndMovesTheBannersDownWhileEnabledUnlessAdsAreRemoved()
    {
        // The panel starts inactive and a frame passes, so the later SetActive(true) is what
        // enables OnEnableAdCall.
        GameObject panel = Make("Game Over", false);
        panel.AddComponent<OnEnableAdCall>();
        Host.Frame();

        // Enabling shows one cross-promotion interstitial and moves the AdMob banner and the CP
        // banner's anchors and pivot to the bottom edge.
        panel.SetActive(true);
        Assert.Equal(1, CrossPromotion.cp.interstitialsShown);
        Assert.Equal(AdPosition.Bottom, BannerView.last.position);
        Assert.Equal(new Vector2(0, 0), adMob.cpBanner.anchorMin);
        Assert.Equal(new Vector2(1, 0), adMob.cpBanner.anchorMax);
        Assert.Equal(new Vector2(0.5f, 0), adMob.cpBanner.pivot);

        // Disabling puts both banners back at the top.
        panel.SetActive(false);
        Assert.Equal(AdPosition.Top, BannerView.last.position);
        Assert.Equal(new Vector2(0, 1), adMob.cpBanner.anchorMin);
        Assert.Equal(new Vector2(1, 1), adMob.cpBanner.anchorMax);
        Assert.Equal(new Vector2(0.5f, 1), adMob.cpBanner.pivot);

        // With RemoveAds saved as 1, enabling shows no new interstitial and the banner stays at
        // the top.
        PlayerPrefs.SetInt("RemoveAds", 1);
        panel.SetActive(true);
        Assert.Equal(1, CrossPromotion.cp.interstitialsShown);
        Assert.Equal(AdPosition.Top, BannerView.last.position);
    }
}
