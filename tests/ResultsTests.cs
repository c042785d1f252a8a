/*
 * Checks the results panel shown when the menu loads after a race: place-based pay, the rows of
 * names and times, player and opponent pictures, level unlocking and the panel's buttons. Before
 * the menu is built, Results() prepares everything the panel reads. That means a saved profile
 * with 100 cash, the isFirstRun flag, lastScene set to Race and the static FinishLine tables. It
 * then returns the YouWinUI that Scenes.BuildMainMenu creates. Panel() gives an unstarted panel
 * for the button tests, which set up their own scene and level state.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ResultsTests : EngineTest
{
    static YouWinUI Results(int place, bool allUnlocked = false)
    {
        var saved = Add<Profile>("Saved Profile");
        saved.username = "Ace";
        saved.cash = 100;
        saved.allUnlocked = allUnlocked;
        saved.SaveData();
        PlayerPrefs.SetInt("isFirstRun", 1);
        AppConstants.lastScene = LastScene.Race;
        FinishLine.playerCarPosition = place;
        for (int i = 0; i < 6; i++)
        {
            FinishLine.carNames[i] = "Car " + i;
            // Only the first two cars get times, 10.5 and 21 seconds; the other four stay at 0.
            FinishLine.raceTimerToDisplay[i] = i < 2 ? 10.5f * (i + 1) : 0;
        }
        Scenes.BuildMainMenu();
        Host.Frame();
        return Object.FindObjectOfType<YouWinUI>();
    }

    static Profile SavedProfile()
    {
        var profile = Add<Profile>("Reader");
        profile.LoadData();
        return profile;
    }

    // A results panel that is not started, for its buttons alone.
    static YouWinUI Panel()
    {
        var panel = Add<YouWinUI>("YouWin Panel");
        // Disabled so Unity never calls its Start, and only its click methods are used.
        panel.enabled = false;
        return panel;
    }

    static string Row(GameObject rows, int i)
    {
        return rows.transform.GetChild(i).GetComponent<Text>().text;
    }

    [Theory]
    [InlineData(1, 5000, 5, "1st", 1)]
    [InlineData(2, 4000, 4, "2nd", 0)]
    [InlineData(4, 3000, 2, "4th", 0)]
    public void ThePlacePaysCashXPAndStarsAndIsSaved(int place, int cash, int xp, string placeText, int won)
    {
        // Each row pairs a place with its pay: 1st gives 5000 cash and 5 stars of XP, 2nd gives
        // 4000 and 4, and 4th gives 3000 and 2. The saved profile then holds 100 plus that cash
        // and one race finished, with a win only for 1st.
        YouWinUI results = Results(place);
        Assert.True(GameObject.Find("Level Select UI").activeSelf);
        Assert.Null(GameObject.Find("Main Menu UI"));
        Assert.Equal(placeText, results.playerPositionText.text);
        Assert.Equal(cash.ToString(), results.playerCashText.text);
        Assert.Equal(xp, results.playerStars.Count(s => s.gameObject.activeSelf));
        Profile profile = SavedProfile();
        Assert.Equal(100 + cash, profile.cash);
        Assert.Equal(cash, profile.cashEarned);
        Assert.Equal(xp, profile.xp);
        Assert.Equal(1, profile.racesFinished);
        Assert.Equal(won, profile.racesWon);
    }

    [Fact]
    public void TheNextMenuLoadShowsThePlainMenuAndPaysNothingMore()
    {
        Host.SetBuildList("MainMenu");
        SceneManager.sceneLoaded += (scene, mode) => Scenes.BuildMainMenu();
        Results(1).OnContinueClicked();
        Host.Frame();
        Host.Frame();
        Assert.Null(Object.FindObjectOfType<YouWinUI>());
        Assert.True(GameObject.Find("Main Menu UI").activeSelf);
        // 5100 is the 100 starting cash plus the 5000 first-place pay, so the second menu load
        // paid nothing more.
        Assert.Equal(5100, SavedProfile().cash);
    }

    [Fact]
    public void RowsShowNamesAndTimesAndThePlayersRowBlinks()
    {
        YouWinUI results = Results(2);
        Assert.Equal("Car 0", Row(results.names, 0));
        // 10.5 s shows as 00:10:500 and 21 s as 00:21:00. Row 3, whose stored time is 0, is
        // expected to read 00:24:00. The player, placed 2nd, takes row 1 under the profile name.
        Assert.Equal("00:10:500", Row(results.timers, 0));
        Assert.Equal("Ace", Row(results.names, 1));
        Assert.Equal("00:21:00", Row(results.timers, 1));
        Assert.Equal("00:21:00", results.playerTimeText.text);
        Assert.Equal("Car 3", Row(results.names, 3));
        Assert.Equal("00:24:00", Row(results.timers, 3));

        Text playerRow = results.names.transform.GetChild(1).GetComponent<Text>();
        // The player's name row starts transparent and is opaque 0.55 s later.
        Assert.Equal(0f, playerRow.color.a);
        Host.Run(0.55f);
        Assert.Equal(1f, playerRow.color.a);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ASavedPictureBecomesThePlayersImageAndOpponentsGetAvatars(bool pictureSaved)
    {
        if (pictureSaved)
        {
            // A short image file that the test expects to load as a texture 64 pixels wide.
            // Without it the player picture stays empty.
            byte[] png = new byte[24];
            new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }.CopyTo(png, 0);
            png[19] = 64;
            png[23] = 32;
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "ProfileImage.png"), png);
        }
        YouWinUI results = Results(3);
        Image playerRowImage = results.images.transform.GetChild(2).GetComponent<Image>();
        Assert.Equal(pictureSaved ? 64 : 0, results.playerImage.sprite?.texture.width ?? 0);
        // The player's picture and the row picture at the player's place, index 2 for 3rd, must be
        // the same sprite, or both null. Opponent rows take their sprites from opponentTextures.
        Assert.Same(pictureSaved ? results.playerImage.sprite : null, playerRowImage.sprite);
        Assert.Contains(results.images.transform.GetChild(0).GetComponent<Image>().sprite, results.opponentTextures);
    }

    [Theory]
    [InlineData(1, false, true)]
    [InlineData(4, false, false)]
    [InlineData(4, true, true)]
    public void BackUnlocksLevelsByXPOrAllUnlockedAndCloses(int place, bool allUnlocked, bool secondLevelOpen)
    {
        YouWinUI results = Results(place, allUnlocked);
        results.OnBackButtonClicked();
        Assert.False(results.gameObject.activeSelf);
        var levels = Object.FindObjectOfType<LevelSelection>();
        Assert.True(levels.levelButtons[0].interactable);
        // The first level is open in all three cases. The second opens after 1st place (5 XP) or
        // when allUnlocked is saved, but not after 4th place (2 XP) alone.
        Assert.Equal(secondLevelOpen, levels.levelButtons[1].interactable);
    }

    [Theory]
    [InlineData(0, 6, "")]
    [InlineData(3, 2, "Desert")]
    [InlineData(5, 6, "Desert")]
    [InlineData(7, 2, "Snow")]
    [InlineData(10, 6, "Snow")]
    [InlineData(11, 5, "")]
    public void NextLoadsTheFollowingLevel(int sceneID, int expectedIndex, string texture)
    {
        // Twelve scenes are listed and scene 5 is loaded. Each row pairs
        // SetLevelTexture.currentSceneID with the build index Next should load and the
        // Texture_Type it saves. For example, id 3 loads index 2 with Desert, and id 11 ends on
        // index 5, the scene loaded here, with an empty type.
        Host.SetBuildList(Enumerable.Range(0, 12).Select(i => "Scene " + i).ToArray());
        SceneManager.LoadScene(5);
        Host.Frame();
        SetLevelTexture.currentSceneID = sceneID;
        Panel().OnNextClicked();
        Host.Frame();
        Assert.Equal(expectedIndex, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(texture, PlayerPrefs.GetString("Texture_Type"));
    }

    [Fact]
    public void RestartReloadsAtNormalSpeedAndContinueGoesToTheMenu()
    {
        Host.SetBuildList("MainMenu", "RaceTest");
        SceneManager.LoadScene(1);
        Host.Frame();
        Time.timeScale = 0;
        Panel().OnRestartClicked();
        Host.Frame();
        // Restart sets the time scale back from the paused 0 to 1 and reloads the current scene,
        // which also removes the panel made in it.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("RaceTest", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("YouWin Panel"));

        Panel().OnContinueClicked();
        Host.Frame();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }
}
