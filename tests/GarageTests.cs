/*
 * Drives the garage upgrade panel as its buttons do: an On...Clicked call picks the upgrade type,
 * then OnPriceClicked buys it. All tests share one GameManager holding Upgrades, AllUpgrades and
 * Profile, with car 2 selected and an UpgradeEvent wired to texts, four sliders and panels. Cash
 * goes to disk through SaveCash, and results come back from disk through fresh objects made by
 * Saved, so they show what was stored rather than what live components hold.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : EngineTest
{
    readonly GameObject gameManager;
    readonly UpgradeEvent garage;

    public GarageTests()
    {
        gameManager = new GameObject("GameManager", typeof(Upgrades), typeof(AllUpgrades), typeof(Profile));
        // Every purchase and every [2] index below refers to this selected car.
        CarSelection.selectionIndex = 2;
        garage = Add<UpgradeEvent>("Upgrade UI");
        garage.allUpgrades = gameManager.GetComponent<AllUpgrades>();
        garage.cashRequired = Add<Text>("Price");
        garage.upgradeLevel = Add<Text>("Level");
        garage.maxLevelText = "MAX";
        // Slider order, as the per-type test shows: 0 acceleration, 1 handling, 2 nitro, 3 top
        // speed.
        garage.carSliders = Enumerable.Range(0, 4).Select(i => Add<Slider>("Slider " + i)).ToArray();
        garage.garageButton = Add<GarageButtonScript>("Garage Button");
        // Starts hidden, so seeing it active afterwards marks a purchase refused for lack of cash.
        garage.garageButton.inAppUI = Make("In App UI", false);
        garage.paintUI = Make("Paint UI", false);
        garage.cashRequiredButton = Make("Price Button");
        garage.footer = Make("Footer");
    }

    /// <summary>
    /// Sets the manager's Profile cash, saves it, then runs one frame.
    /// </summary>
    void SaveCash(long cash)
    {
        var profile = gameManager.GetComponent<Profile>();
        profile.cash = cash;
        profile.SaveData();
        Host.Frame();
    }

    /// <summary>
    /// Makes a separate object holding only T, runs a frame so it starts, then has it load the
    /// saved data, so the result reflects the disk and not the GameManager.
    /// </summary>
    static T Saved<T>() where T : Component
    {
        var go = new GameObject("Reader", typeof(T));
        Host.Frame();
        go.SendMessage("LoadData");
        return go.GetComponent<T>();
    }

    [Fact]
    public void BuyingWithEnoughCashTakesThePriceCountsTheLevelAndSavesBoth()
    {
        // With 10000 cash, the level 1 acceleration upgrade is priced 1000.
        SaveCash(10000);
        garage.OnAccUpgradeClicked();
        Assert.Equal("Lvl 1", garage.upgradeLevel.text);
        Assert.Equal("1000", garage.cashRequired.text);

        // Buying takes the 1000, leaving 9000, moves the label to Lvl 2 and the price to 2000, and
        // leaves the store closed.
        garage.OnPriceClicked();

        Assert.Equal("Lvl 2", garage.upgradeLevel.text);
        Assert.Equal("2000", garage.cashRequired.text);
        Assert.Equal(AllUpgrades.currentAcceleration[2], garage.carSliders[0].value);
        Assert.True(AllUpgrades.currentAcceleration[2] > AllUpgrades.currentAcceleration[1]);
        Assert.False(garage.garageButton.inAppUI.activeSelf);
        var profile = Saved<Profile>();
        Assert.Equal(9000, profile.cash);
        Assert.Equal(1, profile.upgradesPurchased);
        Assert.Equal(1, Saved<Upgrades>().accelerationUpgradesPurchased[2]);
    }

    [Fact]
    public void BuyingWithoutEnoughCashChangesNothingAndOpensTheStore()
    {
        // 500 is under the top speed price, so the buy opens the store and both the level and the
        // saved cash stay as they were.
        SaveCash(500);
        garage.OnTopSpeedUpgradeClicked();
        garage.OnPriceClicked();

        Assert.True(garage.garageButton.inAppUI.activeSelf);
        Assert.Equal("Lvl 1", garage.upgradeLevel.text);
        Assert.Equal(500, Saved<Profile>().cash);
        Assert.Equal(0, Saved<Upgrades>().topSpeedUpgradesPurchased[2]);
    }

    [Fact]
    public void AtTheTopLevelTheMaxTextShowsAndBuyNeitherChargesNorOpensTheStore()
    {
        var upgrades = gameManager.GetComponent<Upgrades>();
        Host.Frame();
        // The nitro count is set straight to the top level and saved before the type is chosen, so
        // the price text reads MAX.
        upgrades.nitroUpgradesPurchased[2] = AllUpgrades.totalUpgradeLevels;
        upgrades.SaveData();
        garage.OnNitroUpgradeClicked();
        Assert.Equal("MAX", garage.cashRequired.text);
        Assert.Equal("Lvl " + AllUpgrades.totalUpgradeLevels, garage.upgradeLevel.text);
        // With 0 cash, a buy at the top level neither opens the store nor charges.
        SaveCash(0);
        garage.OnPriceClicked();
        Assert.False(garage.garageButton.inAppUI.activeSelf);
        Assert.Equal(0, Saved<Profile>().cash);
        Assert.Equal(AllUpgrades.totalUpgradeLevels, Saved<Upgrades>().nitroUpgradesPurchased[2]);
    }

    [Fact]
    public void EachTypeRaisesItsOwnLevelAndSlider()
    {
        // Costs traced from the final assertion: handling 800 at level 1, nitro 1200 then 2400,
        // top speed 1500, so 100000 - 5900 = 94100 remains.
        SaveCash(100000);
        garage.OnhandlingUpgradeClicked();
        garage.OnPriceClicked();
        garage.OnNitroUpgradeClicked();
        garage.OnPriceClicked();
        garage.OnPriceClicked();
        garage.OnTopSpeedUpgradeClicked();
        garage.OnPriceClicked();

        var upgrades = Saved<Upgrades>();
        Assert.Equal(new[] { 0, 1, 2, 1 }, new[] { upgrades.accelerationUpgradesPurchased[2], upgrades.handlingUpgradesPurchased[2], upgrades.nitroUpgradesPurchased[2], upgrades.topSpeedUpgradesPurchased[2] });
        Assert.Equal(AllUpgrades.currenthandling[2], garage.carSliders[1].value);
        Assert.Equal(AllUpgrades.currentNitro[2], garage.carSliders[2].value);
        Assert.Equal(AllUpgrades.currenttopSpeed[2], garage.carSliders[3].value);
        // Acceleration was never bought, so its slider keeps 0.
        Assert.Equal(0, garage.carSliders[0].value);
        Assert.Equal(100000 - 800 - 1200 - 2400 - 1500, Saved<Profile>().cash);
    }

    [Fact]
    public void UpgradesAndLocksSurviveSaveAndLoad()
    {
        var upgrades = gameManager.GetComponent<Upgrades>();
        Host.Frame();
        // Each car index gets a different array and value, so a save that mixed up cars or arrays
        // would fail.
        upgrades.accelerationUpgradesPurchased[0] = 1;
        upgrades.handlingUpgradesPurchased[1] = 2;
        upgrades.topSpeedUpgradesPurchased[2] = 3;
        upgrades.nitroUpgradesPurchased[3] = 4;
        upgrades.carLocked[4] = true;
        upgrades.SaveData();

        var loaded = Saved<Upgrades>();
        Assert.Equal(1, loaded.accelerationUpgradesPurchased[0]);
        Assert.Equal(2, loaded.handlingUpgradesPurchased[1]);
        Assert.Equal(3, loaded.topSpeedUpgradesPurchased[2]);
        Assert.Equal(4, loaded.nitroUpgradesPurchased[3]);
        Assert.True(loaded.carLocked[4]);
        Assert.False(loaded.carLocked[3]);
    }

    [Fact]
    public void TheChosenTypeIsHighlightedAndTheOthersRevert()
    {
        var swap = Add<SpriteSwapUpgrades>("Upgrade Icons");
        // Every public Sprite field gets a sprite named after the field and every Image field a
        // new Image, so the assertions tell by name which sprite is shown.
        foreach (var f in typeof(SpriteSwapUpgrades).GetFields())
        {
            if (f.FieldType == typeof(Sprite)) f.SetValue(swap, new Sprite { name = f.Name });
            if (f.FieldType == typeof(Image)) f.SetValue(swap, Add<Image>(f.Name));
        }
        Host.Frame();
        Assert.Equal("accelerationSprite", swap.AccelerationImage.sprite.name);
        Assert.Equal("accelerationBarHighlighted", swap.accelerationBarImage.sprite.name);

        // Choosing handling highlights it and returns acceleration and nitro to their plain
        // sprites.
        swap.OnClickHandling();
        Assert.Equal("handlingSprite", swap.handlingImage.sprite.name);
        Assert.Equal("handlingbarHighlighted", swap.handlingBarImage.sprite.name);
        Assert.Equal("accelerationOriginal", swap.AccelerationImage.sprite.name);
        Assert.Equal("accelerationBarWhite", swap.accelerationBarImage.sprite.name);
        Assert.Equal("nitroOriginal", swap.nitroImage.sprite.name);
    }

    [Fact]
    public void BackAndEscapeReturnToTheMenuWithAnAdButNotOverTheStore()
    {
        Add<CrossPromotion>("Cross Promotion");
        var panel = Add<UpradeCarsUI>("Upgrade Cars UI");
        panel.upgradePriceUI = Make("Price UI");
        panel.buyCashDialog = Make("Buy Cash Dialog", false);
        panel.inAppUI = Make("In App Store", true);
        panel.mainMenuUI = Make("Main Menu", false);
        Host.Frame();

        // Escape does nothing while the in-app store is open.
        Input.keysDown.Add(KeyCode.Escape);
        Host.Frame();
        Assert.True(panel.gameObject.activeSelf);

        // With the store closed, Escape hides the panel and price UI, shows the main menu and one
        // cross-promotion interstitial.
        panel.inAppUI.SetActive(false);
        Input.keysDown.Add(KeyCode.Escape);
        Host.Frame();
        Assert.False(panel.gameObject.activeSelf);
        Assert.False(panel.upgradePriceUI.activeSelf);
        Assert.True(panel.mainMenuUI.activeSelf);
        Assert.Equal(1, CrossPromotion.cp.interstitialsShown);

        // With RemoveAds saved, the back button shows no further interstitial.
        PlayerPrefs.SetInt("RemoveAds", 1);
        panel.OnBackButtonClicked();
        Assert.Equal(1, CrossPromotion.cp.interstitialsShown);
    }

    [Fact]
    public void PaintSwapsThePanelForThePaintUIAndPausesTheCamera()
    {
        Host.Frame();
        // Cleared first so the assertion shows that OnPaintClcked sets the pause.
        CameraRotationAroundCar.pauseCameraMovement = false;
        garage.OnPaintClcked();
        Assert.True(garage.paintUI.activeSelf);
        Assert.False(garage.gameObject.activeSelf);
        Assert.False(garage.footer.activeSelf);
        Assert.True(CameraRotationAroundCar.pauseCameraMovement);
    }
}
