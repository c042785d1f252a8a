/*
 * Drives the in-app store through its UI and purchase scripts, using a billing layer that the
 * tests control. The constructor builds the objects the tests use: the game manager with Profile
 * and Upgrades, the ad object with its banner and cross promotion, the billing button and the
 * store UI. It fills every public Text field by reflection and sets two offer prices. Tests
 * approve purchases, or leave them unapproved, through OpenIAB test hooks. They read results back
 * from a newly loaded Profile, from PlayerPrefs and from the ad state.
 */
using System.Linq;
using GoogleMobileAds.Api;
using OnePF;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : EngineTest
{
    readonly InAppPurchasesUI store;
    readonly InAppPurchased offers;

    public StoreTests()
    {
        new GameObject("GameManager", typeof(Profile), typeof(Upgrades));
        var ads = new GameObject("AdMob", typeof(GoogleMobileAdsDemoScript), typeof(CrossPromotion));
        ads.GetComponent<GoogleMobileAdsDemoScript>().cpBanner = Add<RectTransform>("CP Banner");
        Add<InAppBtn>("OpenIAB");
        store = Add<InAppPurchasesUI>("In App UI");
        offers = store.gameObject.AddComponent<InAppPurchased>();
        // Each public Text field gets its own Text object named after the field, so a new label
        // field needs no change here.
        foreach (var f in typeof(InAppPurchasesUI).GetFields().Where(f => f.FieldType == typeof(Text)))
            f.SetValue(store, Add<Text>(f.Name));
        store.firstOfferPrice = 0.99f;
        store.fifthOfferPrice = 49.99f;
    }

    /// <summary>
    /// Loads a separate Profile from saved data, so assertions check what was persisted rather than
    /// the live instance.
    /// </summary>
    static Profile SavedProfile()
    {
        var profile = Add<Profile>("Reader");
        profile.LoadData();
        return profile;
    }

    [Fact]
    public void OffersShowTheirPricesAndCoins()
    {
        Host.Frame();
        // Only the first and fifth prices are set in the constructor, so only those two offers are
        // checked.
        Assert.Equal("$ 0.99", store.firstOfferText.text);
        Assert.Equal("$ 49.99", store.fifthOfferText.text);
        Assert.Equal("10000", store.firstRewardText.text);
        Assert.Equal("100000", store.fifthRewardText.text);
    }

    [Fact]
    public void EachTabShowsOnlyItsContents()
    {
        var tabs = Add<InAppStoreModeChange>("Tabs");
        tabs.coinsContents = Make("Coins");
        tabs.carsContents = Make("Cars");
        tabs.packagesContents = Make("Packages");

        // Each tab click must leave exactly one of the three content objects active.
        tabs.CarsClick();
        Assert.Equal(new[] { false, true, false }, new[] { tabs.coinsContents.activeSelf, tabs.carsContents.activeSelf, tabs.packagesContents.activeSelf });
        tabs.PackagesClick();
        Assert.Equal(new[] { false, false, true }, new[] { tabs.coinsContents.activeSelf, tabs.carsContents.activeSelf, tabs.packagesContents.activeSelf });
        tabs.CoinClick();
        Assert.Equal(new[] { true, false, false }, new[] { tabs.coinsContents.activeSelf, tabs.carsContents.activeSelf, tabs.packagesContents.activeSelf });
    }

    [Fact]
    public void AnUnpaidPurchaseFailsAndCreditsNothing()
    {
        Host.Frame();
        // With no approval queued, buying offer index 4 fails, leaves the saved cash at 0 and logs
        // a failure event.
        offers.Clicked(4);
        Assert.Equal(0, SavedProfile().cash);
        Assert.Contains(Host.Log, l => l.StartsWith("purchaseFailedEvent"));
    }

    [Fact]
    public void APaidOfferCreditsItsCoinsToTheSavedProfile()
    {
        Host.Frame();
        // Coins per offer index. The running total of saved cash goes 10000, 40000, 90000, 160000,
        // 260000.
        long[] coins = { 10000, 30000, 50000, 70000, 100000 };
        long total = 0;
        for (int offer = 0; offer < 5; offer++)
        {
            OpenIAB.ApproveNextPurchaseForTest();
            offers.Clicked(offer);
            total += coins[offer];
            Assert.Equal(total, SavedProfile().cash);
        }
        Assert.Contains(Host.Log, l => l.StartsWith("consumePurchaseSucceededEvent"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ProUnlocksEveryCarAndRemovesAdsWhenBoughtOrFoundInTheInventory(bool inInventory)
    {
        // Pro is either already owned at startup or bought after it. Both paths must set
        // RemoveAds, unlock every car and hide both banners.
        if (inInventory) OpenIAB.AddToInventoryForTest(InAppBtn.SKU_BUY_PRO);
        Host.Frame();
        if (!inInventory)
        {
            OpenIAB.ApproveNextPurchaseForTest();
            GameObject.Find("OpenIAB").GetComponent<InAppBtn>().PurchaseCall(InAppBtn.SKU_BUY_PRO);
        }

        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Assert.True(SavedProfile().allUnlocked);
        var upgrades = Add<Upgrades>("Upgrades Reader");
        Host.Frame();
        // Locking a car before LoadData checks that loading clears the lock again once everything
        // is unlocked.
        upgrades.carLocked[3] = true;
        upgrades.LoadData();
        Assert.All(upgrades.carLocked, locked => Assert.False(locked));
        Assert.False(BannerView.last.isShowing);
        Assert.True(CrossPromotion.cp.bannerHidden);
    }

    [Fact]
    public void EscapeClosesTheStore()
    {
        Host.Frame();
        // Escape is pressed for one frame, which must deactivate the store object.
        Input.keysDown.Add(KeyCode.Escape);
        Host.Frame();
        Assert.False(store.gameObject.activeSelf);
    }
}
