/*
 * Drives the launch flow through the consent screen, the timed splash and the loading scene, using
 * the test engine's host to advance simulated time. Each test builds its objects in code and sets
 * PlayerPrefs. It then steps time with Host.Frame or Host.Run and reads the active scene or the
 * state of the objects. The consent tests call Launch() first and assert only after the single
 * frame it advances.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LaunchTests : EngineTest
{
    /// <summary>
    /// Builds the consent setup. The build list's second entry is the splash that the accepted path
    /// loads. A camera tagged MainCamera lets Camera.main resolve. Two hidden panels are what the
    /// component is expected to show or keep hidden. isConsent and the panels are set before the
    /// frame advances.
    /// </summary>
    PotraitKroScreneko Launch()
    {
        Host.SetBuildList("Consent", "P-Splash");
        new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
        var launch = Add<PotraitKroScreneko>("Launch");
        launch.isConsent = true;
        launch.consentObj = Make("Consent Panel", false);
        launch.consentNext = Make("Next Panel", false);
        Host.Frame();
        return launch;
    }

    [Fact]
    public void AFirstLaunchShowsTheConsentPanelAndTheScreensAspect()
    {
        Screen.width = 1200;
        var launch = Launch();
        Assert.True(launch.consentObj.activeSelf);
        Assert.False(launch.consentNext.activeSelf);
        Assert.Equal(0.625f, Camera.main.aspect);
        // Two seconds without acceptance must leave the starting scene, whose name is empty, still
        // active, so an unanswered consent screen does not move on.
        Host.Run(2f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AnAcceptedLaunchHidesThePanelAndLoadsTheSplashASecondLater()
    {
        PlayerPrefs.SetInt("Accepted", 1);
        var launch = Launch();
        Assert.False(launch.consentObj.activeSelf);
        Assert.True(launch.consentNext.activeSelf);
        // The splash load is expected between 0.9 and 1.1 seconds after the first frame, which
        // brackets a one-second delay.
        Host.Run(0.9f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Host.Run(0.2f);
        Assert.Equal("P-Splash", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BothTicksEnableTheAcceptButtonWhichSavesConsentAndGoesOn()
    {
        var launch = Launch();
        var accept = Add<Button>("Accept", launch.consentObj);
        accept.interactable = false;
        accept.onClick.AddListener(launch.OnAcceptClicked);
        // Only the first toggle is marked as the age toggle, and both share the accept button. The
        // assertions below show that the button is interactable only while both are ticked, and
        // that unticking either one disables it again.
        toggleOnOff[] toggles = { Add<toggleOnOff>("Age Toggle", launch.consentObj), Add<toggleOnOff>("Privacy Toggle", launch.consentObj) };
        toggles[0].isAgeToggle = true;
        foreach (var toggle in toggles)
        {
            toggle.myToggle = Make(toggle.name + " Mark", false);
            toggle.accepted = accept;
        }

        toggles[0].ToggleClicked();
        Assert.False(accept.interactable);
        toggles[1].ToggleClicked();
        Assert.True(accept.interactable);
        toggles[0].ToggleClicked();
        Assert.False(accept.interactable);
        // Ticking the age toggle again restores the both-ticked state before the click, so the
        // saved flag and the panel swap below follow from an enabled button.
        toggles[0].ToggleClicked();
        accept.onClick.Invoke();

        Assert.Equal(1, PlayerPrefs.GetInt("Accepted"));
        Assert.False(launch.consentObj.activeSelf);
        Assert.True(launch.consentNext.activeSelf);
        Host.Run(1.1f);
        Assert.Equal("P-Splash", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheSplashLoadsTheNextSceneAfterItsTimerAndFadesIntoANamedScene()
    {
        Host.SetBuildList("P-Splash", "MainMenu", "Level1");
        // Every loaded scene gets a Canvas, because the fade object below is parented under it and
        // found through it.
        SceneManager.sceneLoaded += (scene, mode) => Make("Canvas");
        var splash = new GameObject("Splash", typeof(SpriteRenderer), typeof(SceneLoader)).AddComponent<next>();
        splash.splashTimer = 2;
        splash.canshowLogs = true;
        Host.Frame();
        // Setting canshowLogs on the splash is expected to raise the static
        // AppControllerAds.PutOffLogs after one frame.
        Assert.True(AppControllerAds.PutOffLogs);
        // With splashTimer 2, build index 0 must still be active at 1.9 s, and the next build
        // entry, MainMenu, must be active by 2.1 s.
        Host.Run(1.9f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Host.Run(0.2f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        // A named load first places a Fadein clone as the canvas's first child at the local
        // origin. The scene itself changes only two frames later.
        next.LoadNextScene("Level1");
        Transform fade = GameObject.Find("Canvas").transform.GetChild(0);
        Assert.Equal("Fadein(Clone)", fade.name);
        Assert.Equal(Vector3.zero, fade.localPosition);
        Host.Frame();
        Host.Frame();
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.False(splash.GetComponent<SpriteRenderer>().enabled);
    }

    [Theory]
    [InlineData(1, 2)]
    [InlineData(2, 4)]
    [InlineData(3, 0)]
    public void TheLoadingBarFillsWithTimeAndLoadsTheSceneForItsBuildIndex(int loadingScene, int expected)
    {
        Host.SetBuildList("A", "B", "C", "D", "E");
        PlayerPrefs.SetInt("Selected_Level", 4);
        SplashScreen loading = null;
        // The guard adds the loading component only for the first loaded scene, so later loads it
        // triggers don't add a second one.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (loading != null) return;
            loading = Add<SplashScreen>("Loading");
            loading.loadingBar = Add<UnityEngine.UI.Image>("Bar");
            loading.loadingBar.fillAmount = 0;
            loading.loadSpeed = 0.5f;
        };
        SceneManager.LoadScene(loadingScene);
        Host.Frame(0.1f);
        Assert.Equal(loadingScene, SceneManager.GetActiveScene().buildIndex);
        Host.Frame(0.1f);
        // The bar fills at loadSpeed times elapsed time: 0.5 × 0.1 s = 0.05 after the one frame
        // the component has run. The expected target depends on the loading scene's index: scene 1
        // leads to 2, scene 2 to 4, and scene 3 to 0.
        Assert.Equal(0.05f, loading.loadingBar.fillAmount, 4);
        Assert.Equal(expected, SceneManager.GetActiveScene().buildIndex);
    }
}
