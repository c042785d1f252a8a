/*
 * Keeps the player's profile in public fields and copies them field by field into a ProfileData,
 * which is written as JSON to a fixed file. LoadData reads that file back into the same fields.
 * Fields change only when the whole file parses.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// The player's profile on "GameManager", kept as ProfileData in a JSON file under
/// persistentDataPath.
/// </summary>
public class Profile : MonoBehaviour
{
    public string username;
    public long cash;
    public long xp;
    public long cashEarned;
    public int upgradesPurchased;
    public long xpEarned;
    public float gameplayTime;
    public int racesStarted;
    public int racesFinished;
    public int racesWon;
    public bool allUnlocked;

    private static string FilePath
    {
        // One fixed file name under persistentDataPath, shared by SaveData and LoadData.
        get { return Application.persistentDataPath + "/profileinfo.dat"; }
    }

    public void SaveData()
    {
        ProfileData data = new ProfileData
        {
            username = username,
            cash = cash,
            xp = xp,
            cashEarned = cashEarned,
            upgradesPurchased = upgradesPurchased,
            xpEarned = xpEarned,
            gameplayTime = gameplayTime,
            racesStarted = racesStarted,
            racesFinished = racesFinished,
            racesWon = racesWon,
            allUnlocked = allUnlocked
        };
        File.WriteAllText(FilePath, JsonUtility.ToJson(data));
    }

    public void LoadData()
    {
        // With no file, as on a first start, the fields keep their current values.
        if (!File.Exists(FilePath))
        {
            return;
        }
        ProfileData data;
        try
        {
            data = JsonUtility.FromJson<ProfileData>(File.ReadAllText(FilePath));
        }
        catch (System.ArgumentException)
        {
            return;
        }
        if (data == null)
        {
            return;
        }
        username = data.username;
        cash = data.cash;
        xp = data.xp;
        cashEarned = data.cashEarned;
        upgradesPurchased = data.upgradesPurchased;
        xpEarned = data.xpEarned;
        gameplayTime = data.gameplayTime;
        racesStarted = data.racesStarted;
        racesFinished = data.racesFinished;
        racesWon = data.racesWon;
        allUnlocked = data.allUnlocked;
    }
}
