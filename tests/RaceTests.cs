/*
 * Runs races built by Scenes.BuildRace and checks spawning, live ranking, lap counting, the
 * wrong-way warning, the standings panel and opponent start-up. StartRace must run first, since it
 * fills the ranking, enemies and player fields that the helpers use. Cars are moved by setting
 * their position along the loop with Place and then stepping frames of Scenes.Step, so the ranking
 * and lap components see the new positions. Finish-line crossings are faked by sending
 * OnTriggerEnter with the car's collider.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RaceTests : EngineTest
{
    /// <summary>
    /// Set by StartRace from the race scene, and null until it runs.
    /// </summary>
    GetDistanceFromBezier ranking;
    GameObject[] enemies;
    GameObject player;

    void StartRace(int laps = 0)
    {
        // Total_Laps is written only for a positive count. StartRace() with no argument therefore
        // leaves the lap count unsaved, which the three-lap test relies on.
        if (laps > 0) PlayerPrefs.SetInt("Total_Laps", laps);
        Host.SetBuildList("MainMenu", "RaceTest");
        Scenes.BuildRace();
        Host.Frame(Scenes.Step);
        ranking = Object.FindObjectOfType<GetDistanceFromBezier>();
        enemies = GameObject.FindGameObjectsWithTag("Enemy");
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Puts a car at this distance along the curve, which starts 5 m past the line.
    static void Place(GameObject car, float distance)
    {
        car.transform.position = Scenes.LoopPoint(distance + 5);
    }

    static void Steps(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame(Scenes.Step);
    }

    void CrossLine(GameObject car)
    {
        // SendMessage calls the line's trigger method directly, so a crossing is counted without
        // any physics contact.
        Object.FindObjectOfType<FinishLine>().gameObject.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
    }

    /// <summary>
    /// Spreads the field so the ranking has a known answer. Enemy 2 is a lap ahead and the rest
    /// sort by distance: enemy 2, enemy 1 (300), the player (200), enemy 0 (100), enemy 3 (50),
    /// enemy 4 (20). Three steps follow so the ranking picks up the new positions.
    /// </summary>
    void RankSpreadField()
    {
        enemies[2].GetComponent<CarPosition>().currentLap = 1;
        float[] distances = { 100, 300, 10, 50, 20 };
        for (int i = 0; i < 5; i++) Place(enemies[i], distances[i]);
        Place(player, 200);
        Steps(3);
    }

    [Fact]
    public void SpawnPutsFiveNamedOpponentsWithRisingTorqueAndThePlayerOnTheGrid()
    {
        var saved = Add<Profile>("Saved Profile");
        saved.username = "Ace";
        saved.SaveData();
        var upgrades = Add<Upgrades>("Saved Upgrades");
        Host.Frame();
        upgrades.accelerationUpgradesPurchased[0] = 2;
        upgrades.SaveData();
        StartRace();

        string json = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "EnemyNames.json"));
        string[] names = JsonDocument.Parse(json).RootElement.GetProperty("names").EnumerateArray().Select(n => n.GetString()).ToArray();
        Assert.Equal(5, enemies.Length);
        Assert.Equal("Ace", player.name);
        for (int i = 0; i < 5; i++)
        {
            var rcc = enemies[i].GetComponent<RCC_CarControllerV3>();
            Assert.Contains(enemies[i].name, names);
            // Opponent i must have an engine torque between 349 + 50i and 350 + 50i, so 449 to 450
            // for i = 2, and exactly twice that as brake torque.
            Assert.InRange(rcc.engineTorque - i * 50 - 350, -1, 0);
            Assert.Equal(rcc.engineTorque * 2, rcc.brakeTorque);
            // Opponents take spawn points 0 to 4 in order, and the player takes Spawn 5.
            Assert.Equal(GameObject.Find("Spawn " + i).transform.position, enemies[i].transform.position);
        }
        Assert.Equal(GameObject.Find("Spawn 5").transform.position, player.transform.position);
    }

    [Fact]
    public void WithoutASavedNameThePlayerCarIsCalledUsername()
    {
        StartRace();
        Assert.Equal("Username", player.name);
    }

    [Fact]
    public void CarsRankByLapThenDistanceAndACarMovingBackIsFlaggedWrongWay()
    {
        StartRace();
        RankSpreadField();

        Assert.Equal(new[] { enemies[2], enemies[1], player, enemies[0], enemies[3], enemies[4] }, ranking.cars);
        Assert.Equal(3, ranking.playerPosition);
        Assert.Equal(1, enemies[2].GetComponent<CarPosition>().carPosition);
        Assert.Equal(6, enemies[4].GetComponent<CarPosition>().carPosition);
        Assert.All(ranking.carPos, c => Assert.False(c.wrongWay));

        // Moving the player back from 200 to 150 flags it as wrong way after one step. Moving it
        // forward to 400 clears the flag and puts it second, behind only enemy 2, which is a lap
        // ahead.
        Place(player, 150);
        Steps(1);
        Assert.True(player.GetComponent<CarPosition>().wrongWay);
        Place(player, 400);
        Steps(2);
        Assert.False(player.GetComponent<CarPosition>().wrongWay);
        Assert.Equal(2, ranking.playerPosition);
        Assert.All(enemies, e => Assert.False(e.GetComponent<CarPosition>().wrongWay));
    }

    [Fact]
    public void ALapCountsOnlyAfterTheCurvesEndAndTheLastLapFinishesTheRace()
    {
        StartRace(1);
        var lap = player.GetComponent<CarPosition>();
        // A crossing at 500 along the curve leaves the lap at 0. The same crossing after moving
        // the player to (-2, 0, 0) counts lap 1. With Total_Laps at 1, that still does not
        // complete the race; the crossing after ten more steps does.
        Place(player, 500);
        Steps(2);
        CrossLine(player);
        Assert.Equal(0, lap.currentLap);

        player.transform.position = new Vector3(-2, 0, 0);
        Steps(2);
        CrossLine(player);
        Assert.Equal(1, lap.currentLap);
        Assert.False(lap.distanceCompleted);

        Steps(10);
        CrossLine(player);
        FinishLine line = Object.FindObjectOfType<FinishLine>();
        // Finishing copies the line's timer into the car's raceTime. It stores the player's name
        // and time in the static tables at index playerCarPosition - 1 and sets lastScene to Race.
        // It also shows the finish camera and removes the RCC canvas and camera.
        Assert.Equal(line.raceTimer, lap.raceTime);
        Assert.Equal(player.name, FinishLine.carNames[FinishLine.playerCarPosition - 1]);
        Assert.Equal(lap.raceTime, FinishLine.raceTimerToDisplay[FinishLine.playerCarPosition - 1]);
        Assert.Equal(LastScene.Race, AppConstants.lastScene);
        Assert.True(line.raceFinCamera.activeSelf);
        Assert.Null(GameObject.Find("RCCCanvas"));
        Assert.Null(Object.FindObjectOfType<RCC_Camera>());

        // The menu must load between 1.9 and 2.1 seconds after finishing.
        Host.Run(1.9f);
        Assert.NotEqual("MainMenu", SceneManager.GetActiveScene().name);
        Host.Run(0.2f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WithNoLapCountSavedTheRaceRunsThreeLaps()
    {
        StartRace();
        var lap = player.GetComponent<CarPosition>();
        // Cars are driven until the player's raceTime is set. The cap of 10000 steps makes a race
        // that never ends fail the range check instead of hanging.
        for (int i = 0; i < 10000 && lap.raceTime == 0; i++)
        {
            Scenes.DriveCars();
            Host.Frame(Scenes.Step);
        }
        Assert.InRange(lap.raceTime, 3000 / 42f, 3010 / 42f);
    }

    [Fact]
    public void StandingsShowTheOrderThePlayersLapAndPlaceAndHighlightThePlayerAndRivals()
    {
        StartRace();
        RankSpreadField();
        Steps(1);

        var standings = Object.FindObjectOfType<SetPosition>();
        Assert.Equal(ranking.cars.Select(c => c.name), standings.carsTexts.Select(t => t.text));
        Assert.Equal("3", standings.playerPosition.text);
        Assert.Equal("1", standings.playerLap.text);
        Assert.Equal("/ 3", standings.totalLaps.text);
        // With the player third, its row at index 2 is scaled to 1.3 and fully opaque. Its
        // neighbours at indexes 1 and 3 get alpha 0.5, farther rows such as index 0 get 0.3, and
        // the slider sits at the player's anchored x.
        Assert.Equal(1.3f, standings.textParents[2].localScale.x, 3);
        Assert.Equal(1f, standings.carsTexts[2].color.a);
        Assert.Equal(0.5f, standings.carsTexts[1].color.a);
        Assert.Equal(0.5f, standings.carPositionTexts[3].color.a);
        Assert.Equal(0.3f, standings.carsTexts[0].color.a);
        Assert.Equal(standings.anchoredPositionX[2], standings.positionSlider.anchoredPosition.x);
    }

    [Fact]
    public void WrongWayWarningShowsForThePlayerOnlyAfterThreeSeconds()
    {
        StartRace();
        player.GetComponent<CarPosition>().currentLap = 1;
        // The warning is found by name, or through the WrongWay component's field when it starts
        // inactive and GameObject.Find cannot see it.
        GameObject warning = GameObject.Find("Wrong Way") ?? Object.FindObjectOfType<WrongWay>().wrongWayText;
        float distance = 500;
        // The player, on lap 1, backs up 0.3 m each step. After 140 steps the warning must not yet
        // show, and after 160 it must, the delay the test name puts at three seconds. A single
        // step forward hides it at once.
        for (int i = 0; i < 140; i++)
        {
            Place(player, distance -= 0.3f);
            Host.Frame(Scenes.Step);
        }
        Assert.False(warning.activeSelf);
        for (int i = 0; i < 20; i++)
        {
            Place(player, distance -= 0.3f);
            Host.Frame(Scenes.Step);
        }
        Assert.True(warning.activeSelf);

        Place(player, distance + 5);
        Steps(1);
        Assert.False(warning.activeSelf);
    }

    [Fact]
    public void AnOpponentShowsItsNameAndPlaceTakesAColourAndStartsItsAIAfterThreeSeconds()
    {
        StartRace();
        GameObject car = enemies[3];
        var labels = car.GetComponent<InitializeEnemyCars>();
        // After two steps the opponent's labels hold its name and current place, and its body
        // colour is fully opaque. Its AI stays off until between 2.8 and 3.0 seconds.
        Steps(2);

        Assert.Equal(car.name, labels.nameText.text);
        Assert.Equal(car.GetComponent<CarPosition>().carPosition.ToString(), labels.positionText.text);
        Assert.Equal(1f, labels.carMesh.GetColor("_BaseColor").a);
        Host.Run(2.8f);
        Assert.False(car.GetComponent<RCC_AICarController>().enabled);
        Host.Run(0.2f);
        Assert.True(car.GetComponent<RCC_AICarController>().enabled);
    }
}
