// The start: plays the engine's part on the main path (Scenes builds the scenes and drives the
// cars), taps what a player taps and prints what the game shows. The game's rules stay in src/.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    const float Step = Scenes.Step;

    static int Main()
    {
        string saves = Path.Combine(Path.GetTempPath(), "racing-example");
        if (Directory.Exists(saves)) Directory.Delete(saves, true);
        Environment.SetEnvironmentVariable(Application.SaveFolderVariable, saves);
        Console.WriteLine("Saves in " + saves);
        Host.Reset();
        Host.SetBuildList("MainMenu", "RaceTest");
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("== scene " + scene.name);
            if (scene.name == "MainMenu") Scenes.BuildMainMenu(); else Scenes.BuildRace();
        };
        SceneManager.LoadScene("MainMenu");
        Host.Frame(Step);
        Host.Frame(Step);

        Console.WriteLine("First start, name screen shown: " + GameObject.Find("Username UI").activeSelf);
        GameObject.Find("Name Field").GetComponent<InputField>().onEndEdit.Invoke("Ace");
        Scenes.Tap("Confirm");
        Console.WriteLine("Menu shows name: " + GameObject.Find("Username").GetComponent<Text>().text);
        Scenes.Tap("Play");
        PlayerPrefs.SetInt("Total_Laps", 2);
        PlayerPrefs.SetInt("Selected_Car", 0);
        Scenes.Tap("Confirm Car");
        Host.Frame(Step);

        int lastLap = -1;
        for (int frame = 0; frame < 20000 && SceneManager.GetActiveScene().name == "RaceTest"; frame++)
        {
            Scenes.DriveCars();
            Host.Frame(Step);
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            int lap = player == null ? lastLap : player.GetComponent<CarPosition>().currentLap;
            if (lap != lastLap && GameObject.Find("Standings") != null)
            {
                lastLap = lap;
                Console.WriteLine("Lap " + GameObject.Find("Player Lap").GetComponent<Text>().text + "/2"
                    + "  place " + GameObject.Find("Player Place").GetComponent<Text>().text
                    + "  time " + GameObject.Find("RaceTimer").GetComponent<Text>().text);
                foreach (Transform row in GameObject.Find("Standings").transform)
                    Console.WriteLine("   " + row.GetComponentText("Place") + ". " + row.GetComponentText("Name"));
            }
        }
        if (SceneManager.GetActiveScene().name != "MainMenu") { Console.WriteLine("The race did not end"); return 1; }

        Host.Frame(Step);
        Host.Frame(Step);
        YouWinUI results = UnityEngine.Object.FindObjectOfType<YouWinUI>();
        Console.WriteLine("Results: place " + results.playerPositionText.text + ", cash earned " + results.playerCashText.text);
        for (int i = 0; i < results.names.transform.childCount; i++)
            Console.WriteLine("   " + (i + 1) + ". " + results.names.transform.GetChild(i).GetComponent<Text>().text
                + "  " + results.timers.transform.GetChild(i).GetComponent<Text>().text);
        Console.WriteLine("Saved profile: " + File.ReadAllText(Path.Combine(saves, "profileinfo.dat")));
        return 0;
    }

    static string GetComponentText(this Transform row, string child)
    {
        return row.Cast<Transform>().First(t => t.name == child).GetComponent<Text>().text;
    }
}
