// The start: plays the engine's part on the main path (Scenes builds the scenes and drives the
// cars), taps what a player taps and prints what the game shows. The game's rules stay in src/.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    const float Step = Scenes.Step;

    static int Main()
    {
        // Program reads profileinfo.dat back from this folder at the end. Deleting it first means
        // each run starts with no saved profile, so the name screen shows as on a first start.
        string saves = Path.Combine(Path.GetTempPath(), "racing-example");
        if (Directory.Exists(saves)) Directory.Delete(saves, true);
        Environment.SetEnvironmentVariable(Application.SaveFolderVariable, saves);
        Console.WriteLine("Saves in " + saves);
        Host.Reset();
        Host.SetBuildList("MainMenu", "RaceTest");
        // The handler is attached before the first LoadScene so that the menu is built too. A
        // scene named MainMenu gets the menu and any other name gets the race.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("== scene " + scene.name);
            if (scene.name == "MainMenu") Scenes.BuildMainMenu(); else Scenes.BuildRace();
        };
        SceneManager.LoadScene("MainMenu");
        // Two frames pass before the menu is inspected, so its freshly built scripts have run.
        Host.Frame(Step);
        Host.Frame(Step);

        Console.WriteLine("First start, name screen shown: " + GameObject.Find("Username UI").activeSelf);
        GameObject.Find("Name Field").GetComponent<InputField>().onEndEdit.Invoke("Ace");
        Scenes.Tap("Confirm");
        Console.WriteLine("Menu shows name: " + GameObject.Find("Username").GetComponent<Text>().text);
        Scenes.Tap("Play");
        Scenes.Tap("Confirm Car");
        Host.Frame(Step);

        int lastLap = 0;
        // The cap of 20000 frames at 0.02 s is 400 s of game time. The loop ends sooner once the
        // active scene is no longer RaceTest.
        for (int frame = 0; frame < 20000 && SceneManager.GetActiveScene().name == "RaceTest"; frame++)
        {
            Scenes.DriveCars();
            Host.Frame(Step);
            SetPosition standings = UnityEngine.Object.FindObjectOfType<SetPosition>();
            // lastLap counts the laps already printed, so one block is printed each time the
            // player's lap goes past it. This waits until the standings component exists.
            if (standings != null && GameObject.FindGameObjectWithTag("Player").GetComponent<CarPosition>().currentLap > lastLap)
            {
                lastLap++;
                Console.WriteLine("Lap " + standings.playerLap.text + standings.totalLaps.text + "  place "
                    + standings.playerPosition.text + "  time " + GameObject.Find("RaceTimer").GetComponent<Text>().text);
                for (int i = 0; i < standings.carsTexts.Length; i++) Console.WriteLine("   " + (i + 1) + ". " + standings.carsTexts[i].text);
            }
        }
        // The race is taken as ended only if the game returned to MainMenu within the cap.
        if (SceneManager.GetActiveScene().name != "MainMenu") { Console.WriteLine("The race did not end"); return 1; }

        Host.Frame(Step);
        Host.Frame(Step);
        YouWinUI results = UnityEngine.Object.FindObjectOfType<YouWinUI>();
        Console.WriteLine("Results: place " + results.playerPositionText.text + ", cash earned " + results.playerCashText.text);
        // The names and timers rows are read by the same index, one line per names row.
        for (int i = 0; i < results.names.transform.childCount; i++)
            Console.WriteLine("   " + (i + 1) + ". " + results.names.transform.GetChild(i).GetComponent<Text>().text
                + "  " + results.timers.transform.GetChild(i).GetComponent<Text>().text);
        Console.WriteLine("Saved profile: " + File.ReadAllText(Path.Combine(saves, "profileinfo.dat")));
        return 0;
    }
}
