/*
 * Checks the main menu's panel switching, the Escape-key rating prompt, scene changes from the
 * showroom and the level loader, and the first-run name screen. Menu() wires a UIManager by hand.
 * Tests that go through Scenes.BuildMainMenu get a full menu instead and press its buttons with
 * Scenes.Tap. Saved state passes between objects only through PlayerPrefs and
 * Profile.SaveData/LoadData. So each test writes a value with one component and reads it back with
 * a new one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    /// <summary>
    /// Writes a profile with the given name through SaveData, so that a later Profile, whether made
    /// by the menu or by the test, can read it back with LoadData.
    /// </summary>
    static Profile SaveName(string name)
    {
        var profile = Add<Profile>("Saved Profile");
        profile.username = name;
        profile.SaveData();
        return profile;
    }

    UIManager Menu()
    {
        var gameManager = new GameObject("GameManager", typeof(Upgrades), typeof(AllUpgrades), typeof(Profile));
        var menu = Add<UIManager>("Main Menu UI");
        menu.profile = gameManager.GetComponent<Profile>();
        menu.username = Add<Text>("Username");
        // Reflection fills every public GameObject field of UIManager with an inactive object.
        // Each panel that a button opens therefore starts hidden, and an activeSelf check shows
        // that the button acted. Only sliderUI is switched on afterwards, because the paint test
        // expects OnPaintClicked to hide it.
        foreach (var f in typeof(UIManager).GetFields())
            if (f.FieldType == typeof(GameObject)) f.SetValue(menu, Make(f.Name, false));
        menu.sliderUI.SetActive(true);
        menu.upgradeEvent = Add<UpgradeEvent>("Upgrade UI");
        menu.upgradeEvent.allUpgrades = gameManager.GetComponent<AllUpgrades>();
        menu.upgradeEvent.upgradeLevel = Add<Text>("Level");
        menu.upgradeEvent.cashRequired = Add<Text>("Price");
        Host.Frame();
        return menu;
    }

    [Fact]
    public void TheMenuShowsTheSavedNameAndVolumeAndItsButtonsOpenTheirPanels()
    {
        SaveName("Ace");
        PlayerPrefs.SetFloat("Volume", 0.7f);
        var menu = Menu();
        Assert.Equal("Ace", menu.username.text);
        Assert.Equal(0.7f, AudioListener.volume);

        menu.OnProfileClicked();
        Assert.True(menu.profileUI.activeSelf);
        menu.OnPaintClicked();
        Assert.True(menu.paintUI.activeSelf);
        Assert.False(menu.sliderUI.activeSelf);
        // Opening the paint panel also hides the slider and the menu itself, so the menu is
        // reactivated before each later button.
        Assert.False(menu.gameObject.activeSelf);

        menu.gameObject.SetActive(true);
        menu.OnImageClicked();
        var image = menu.imageSelectUI.AddComponent<ImageSelectUI>();
        image.uiManager = menu.gameObject;
        // The image panel's back button shows the object held in its uiManager field, set just
        // above, and hides its own panel.
        image.OnBackButtonClicked();
        Assert.True(menu.gameObject.activeSelf);
        Assert.False(menu.imageSelectUI.activeSelf);

        menu.OnSettingsClicked();
        Assert.True(menu.settingsUI.activeSelf);
        menu.gameObject.SetActive(true);
        menu.OnPlayClicked();
        Assert.True(menu.carSelectionUI.activeSelf);
        Assert.False(menu.gameObject.activeSelf);

        PlayerPrefs.SetInt("Selected_Car", 3);
        menu.OnUpgradeClicked();
        // OnUpgradeClicked reads Selected_Car into the upgrade panel's carIndex. With no purchases
        // saved, the level text starts at Lvl 1.
        Assert.Equal(3, menu.upgradeEvent.carIndex);
        Assert.Equal("Lvl 1", menu.upgradeEvent.upgradeLevel.text);
    }

    [Fact]
    public void EscapeOnTheShownMenuAsksForARatingThenQuitsOnceRated()
    {
        var menu = Menu();
        menu.gameID = "com.example.racing";
        Assert.Equal(1f, AudioListener.volume);
        // The first Escape press with nothing rated opens the rating panel instead of quitting.
        // Only after OnRateUsClicked stores Rated = 1 and opens a store address built from gameID
        // does a second press request quit.
        Input.keysDown.Add(KeyCode.Escape);
        Host.Frame();
        Assert.True(menu.rateUsUI.activeSelf);
        Assert.False(Application.quitRequested);

        menu.OnRateUsClicked();
        Assert.Equal("market://details?id=com.example.racing", Application.openedURLs[0]);
        Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
        Input.keysDown.Add(KeyCode.Escape);
        Host.Frame();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void ShowroomConfirmLoadsTheRaceAndLevelLoadLoadsLevel1()
    {
        Host.SetBuildList("MainMenu", "RaceTest", "Level1");
        Add<ShowroomUI>("Showroom").OnConfirmClick();
        Host.Frame();
        Assert.Equal("RaceTest", SceneManager.GetActiveScene().name);
        Add<LevelLoad>("Level Load").levelLoad();
        Host.Frame();
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AConfirmedNameIsSavedAndLaterStartsSkipTheNameScreen()
    {
        Host.SetBuildList("MainMenu");
        // Each load of scene 0 rebuilds the menu, so the second LoadScene below starts from a
        // fresh set of objects. Two frames pass before the checks.
        SceneManager.sceneLoaded += (scene, mode) => Scenes.BuildMainMenu();
        SceneManager.LoadScene(0);
        Host.Frame();
        Host.Frame();
        // On a first start the name screen stands in place of the main menu, and the
        // cross-promotion flag rateUsShown is set.
        Assert.True(CrossPromotion.cp.rateUsShown);
        Assert.Null(GameObject.Find("Main Menu UI"));

        GameObject.Find("Name Field").GetComponent<InputField>().onEndEdit.Invoke("Ace");
        Scenes.Tap("Confirm");
        Assert.Null(GameObject.Find("Username UI"));
        Assert.NotNull(GameObject.Find("Main Menu UI"));
        Assert.Equal("Ace", GameObject.Find("Username").GetComponent<Text>().text);
        var saved = Add<Profile>("Reader");
        saved.LoadData();
        Assert.Equal("Ace", saved.username);

        // With Rated saved, the flag cleared and lastScene set to MainMenu, the reload must skip
        // the name screen and leave rateUsShown false.
        PlayerPrefs.SetInt("Rated", 1);
        CrossPromotion.cp.rateUsShown = false;
        AppConstants.lastScene = LastScene.MainMenu;
        SceneManager.LoadScene(0);
        Host.Frame();
        Host.Frame();
        Assert.Null(GameObject.Find("Username UI"));
        Assert.NotNull(GameObject.Find("Main Menu UI"));
        Assert.False(CrossPromotion.cp.rateUsShown);
    }

    [Theory]
    [InlineData("")]
    [InlineData("Zed")]
    public void AnEmptyFieldKeepsTheSavedNameOrMakesAGuestName(string savedName)
    {
        // An empty saved name leads Confirm to make a name of Guest followed by digits, while a
        // non-empty one is kept. Either way the saved name and the menu's Username text must
        // match.
        SaveName(savedName);
        Scenes.BuildMainMenu();
        Host.Frame();
        Scenes.Tap("Confirm");
        var saved = Add<Profile>("Reader");
        saved.LoadData();
        if (savedName == "") Assert.Matches("^Guest[0-9]+$", saved.username);
        else Assert.Equal("Zed", saved.username);
        Assert.Equal(saved.username, GameObject.Find("Username").GetComponent<Text>().text);
    }

    [Fact]
    public void GenderButtonsSaveTheChoiceAndShowIt()
    {
        PlayerPrefs.SetString("Gender", "female");
        Scenes.BuildMainMenu();
        Host.Frame();
        var naming = Object.FindObjectOfType<UsernameSelection>();
        // With female saved, the female button is the disabled one, so the saved choice is shown
        // by disabling its button. Tapping Male swaps which of the two is disabled.
        Assert.True(naming.maleButton.interactable);
        Assert.False(naming.femaleButton.interactable);

        Scenes.Tap("Male");
        Assert.Equal("male", PlayerPrefs.GetString("Gender"));
        Assert.False(naming.maleButton.interactable);
        Assert.True(naming.femaleButton.interactable);
    }
}
