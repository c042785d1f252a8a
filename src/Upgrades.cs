/*
 * Keeps per-car upgrade counts and lock flags and persists them as JSON in upgradeinfo.bat under
 * the persistent data path. SaveData copies the arrays into a fresh UpgradeData, and LoadData
 * reads them back using the same field pairing. Awake must run first so that the arrays exist.
 */
using System.IO;
using UnityEngine;

public class Upgrades : MonoBehaviour
{
    public bool[] carLocked;

    public int[] nitroUpgradesPurchased;

    public int[] accelerationUpgradesPurchased;
    public int[] handlingUpgradesPurchased;
    public int[] topSpeedUpgradesPurchased;

    private int _carIndex;

    /// <summary>
    /// A method to Awake
    /// </summary>
    private void Awake()
    {
        // Sized like UpgradeData's arrays; the save and load loops index both up to numberOfCars.
        nitroUpgradesPurchased = new int[UpgradeData.numberOfCars];
        handlingUpgradesPurchased = new int[UpgradeData.numberOfCars];
        topSpeedUpgradesPurchased = new int[UpgradeData.numberOfCars];
        accelerationUpgradesPurchased = new int[UpgradeData.numberOfCars];

        // Every entry starts false; only LoadData changes these values here.
        carLocked = new bool[UpgradeData.numberOfCars];
    }

    /// <summary>
    /// A method to SaveData
    /// </summary>
    public void SaveData()
    {
        UpgradeData data = new UpgradeData();
        for (int i = 0; i < UpgradeData.numberOfCars; i++)
        {
            data.accUpgradesPurchased[i] = accelerationUpgradesPurchased[i];
            // Handling counts go into topSpUpgradesPurchased and top speed counts into
            // transmissionUpgradesPurchased; LoadData reads them back with this same pairing, so
            // both methods must change together.
            data.topSpUpgradesPurchased[i] = handlingUpgradesPurchased[i];
            data.transmissionUpgradesPurchased[i] = topSpeedUpgradesPurchased[i];
            data.nitroUpgradesPurchased[i] = nitroUpgradesPurchased[i];
            data.isCarLocked[i] = carLocked[i];
        }
        // Overwrites the whole file on each call, writing all ten cars.
        File.WriteAllText(Application.persistentDataPath + "/upgradeinfo.bat", JsonUtility.ToJson(data));
    }

    /// <summary>
    /// A method to LoadData
    /// </summary>
    public void LoadData()
    {
        // With no save file, the values set in Awake stay as they are.
        if (File.Exists(Application.persistentDataPath + "/upgradeinfo.bat"))
        {
            UpgradeData data;
            try
            {
                data = JsonUtility.FromJson<UpgradeData>(File.ReadAllText(Application.persistentDataPath + "/upgradeinfo.bat"));
            }
            catch (System.ArgumentException)
            {
                // Malformed JSON raises ArgumentException, which abandons the load with nothing
                // changed.
                return;
            }
            if (data == null)
            {
                return;
            }

            for (int i = 0; i < UpgradeData.numberOfCars; i++)
            {
                // Only positive saved counts are copied, so a zero in the file leaves the current
                // in-memory count; lock flags, by contrast, are always copied.
                if (data.accUpgradesPurchased[i] > 0)
                {
                    accelerationUpgradesPurchased[i] = data.accUpgradesPurchased[i];
                }

                if (data.topSpUpgradesPurchased[i] > 0)
                {
                    handlingUpgradesPurchased[i] = data.topSpUpgradesPurchased[i];
                }

                if (data.transmissionUpgradesPurchased[i] > 0)
                {
                    topSpeedUpgradesPurchased[i] = data.transmissionUpgradesPurchased[i];
                }

                if (data.nitroUpgradesPurchased[i] > 0)
                {
                    nitroUpgradesPurchased[i] = data.nitroUpgradesPurchased[i];
                }
                carLocked[i] = data.isCarLocked[i];
            }
        }
    }
}

/// <summary>
/// A serializable class to hold upgrade data by index
/// </summary>
[System.Serializable]
public class UpgradeData
{
    public static UpgradeData current;

    /// <summary>
    /// An interger to hole the total number of cars
    /// </summary>
    public const int numberOfCars = 10;

    public int[] accUpgradesPurchased;
    public int[] topSpUpgradesPurchased;
    public int[] transmissionUpgradesPurchased;
    public int[] nitroUpgradesPurchased;
    public bool[] isCarLocked;

    /// <summary>
    /// Allocates every array at numberOfCars length so SaveData can index all ten cars.
    /// </summary>
    public UpgradeData()
    {
        accUpgradesPurchased = new int[numberOfCars];
        topSpUpgradesPurchased = new int[numberOfCars];
        transmissionUpgradesPurchased = new int[numberOfCars];
        nitroUpgradesPurchased = new int[numberOfCars];
        isCarLocked = new bool[numberOfCars];
    }
}
