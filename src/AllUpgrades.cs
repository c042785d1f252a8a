using UnityEngine;

/// <summary>
/// Upgrade levels and the values they give, per car, for the garage and the race. Type index: 0
/// acceleration, 1 handling, 2 nitro, 3 top speed. The static values start at level 0 and
/// UpdateData, run at Start, fills them from the saved Upgrades.
/// </summary>
public class AllUpgrades : MonoBehaviour
{
    public static int totalUpgradeLevels = 5;

    private static readonly float[] baseValues = { 300f, 50f, 20f, 150f };
    private static readonly float[] levelSteps = { 25f, 10f, 10f, 10f };
    private static readonly long[] levelPrices = { 1000, 800, 1200, 1500 };

    public static int[] accelerationUpgradesPurchased = new int[UpgradeData.numberOfCars];
    public static int[] handlingUpgradesPurchased = new int[UpgradeData.numberOfCars];
    public static int[] nitroUpgradesPurchased = new int[UpgradeData.numberOfCars];
    public static int[] topSpeedUpgradesPurchased = new int[UpgradeData.numberOfCars];

    public static float[] currentAcceleration = Values(0, accelerationUpgradesPurchased);
    public static float[] currenthandling = Values(1, handlingUpgradesPurchased);
    public static float[] currentNitro = Values(2, nitroUpgradesPurchased);
    public static float[] currenttopSpeed = Values(3, topSpeedUpgradesPurchased);

    private static float[] Values(int type, int[] levels)
    {
        float[] values = new float[UpgradeData.numberOfCars];
        for (int i = 0; i < UpgradeData.numberOfCars; i++)
        {
            values[i] = baseValues[type] + levelSteps[type] * levels[i];
        }
        return values;
    }

    private static int[] Levels(int type)
    {
        switch (type)
        {
            case 0: return accelerationUpgradesPurchased;
            case 1: return handlingUpgradesPurchased;
            case 2: return nitroUpgradesPurchased;
            default: return topSpeedUpgradesPurchased;
        }
    }

    /// <summary>
    /// Price of the next level of this type for this car; 0 at the top level.
    /// </summary>
    public static long CashRequired(int carIndex, int type)
    {
        int level = Levels(type)[carIndex];
        return level >= totalUpgradeLevels ? 0 : levelPrices[type] * (level + 1);
    }

    /// <summary>
    /// Buys the next level when it is below the top level and the profile has the cash; the cash,
    /// the level and the profile's purchase count are saved.
    /// </summary>
    public static bool PurchaseUpgrade(int carIndex, int type)
    {
        GameObject gameManager = GameObject.Find("GameManager");
        Profile profile = gameManager.GetComponent<Profile>();
        Upgrades upgrades = gameManager.GetComponent<Upgrades>();
        profile.LoadData();
        upgrades.LoadData();
        long price = CashRequired(carIndex, type);
        if (Levels(type)[carIndex] >= totalUpgradeLevels || profile.cash < price)
        {
            return false;
        }
        profile.cash -= price;
        profile.upgradesPurchased++;
        switch (type)
        {
            case 0: upgrades.accelerationUpgradesPurchased[carIndex]++; break;
            case 1: upgrades.handlingUpgradesPurchased[carIndex]++; break;
            case 2: upgrades.nitroUpgradesPurchased[carIndex]++; break;
            default: upgrades.topSpeedUpgradesPurchased[carIndex]++; break;
        }
        upgrades.SaveData();
        profile.SaveData();
        Fill(upgrades);
        return true;
    }

    private void Start()
    {
        UpdateData();
    }

    public void UpdateData()
    {
        Upgrades upgrades = GetComponent<Upgrades>();
        upgrades.LoadData();
        Fill(upgrades);
    }

    private static void Fill(Upgrades upgrades)
    {
        upgrades.accelerationUpgradesPurchased.CopyTo(accelerationUpgradesPurchased, 0);
        upgrades.handlingUpgradesPurchased.CopyTo(handlingUpgradesPurchased, 0);
        upgrades.nitroUpgradesPurchased.CopyTo(nitroUpgradesPurchased, 0);
        upgrades.topSpeedUpgradesPurchased.CopyTo(topSpeedUpgradesPurchased, 0);
        Values(0, accelerationUpgradesPurchased).CopyTo(currentAcceleration, 0);
        Values(1, handlingUpgradesPurchased).CopyTo(currenthandling, 0);
        Values(2, nitroUpgradesPurchased).CopyTo(currentNitro, 0);
        Values(3, topSpeedUpgradesPurchased).CopyTo(currenttopSpeed, 0);
    }
}
