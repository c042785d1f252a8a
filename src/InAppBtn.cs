/*
 * Sells coin packs, a premium pack and a pro unlock through OpenIAB on the Google store, and
 * applies what was bought to the saved game data. Start maps each SKU and starts billing; the
 * billing-supported callback sets the ready flag that PurchaseCall checks and queries the
 * inventory, whose result restores premium and pro entitlements and consumes any coin packs still
 * held. Successful purchases add cash or unlock content on the Profile and Upgrades components of
 * the object named GameManager, and the pro and restore paths also hide banners through the ad and
 * cross-promotion singletons. Handlers are attached in OnEnable and removed in OnDisable, so
 * events reach this component only while it is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

using OnePF;

public class InAppBtn : MonoBehaviour
{
    public const string SKU_10000_COINS = "buy_10000_coins";
    public const string SKU_50000_COINS = "buy_50000_coins";
    public const string SKU_100000_COINS = "buy_100000_coins";
    public const string SKU_1000000_COINS = "buy_1000000_coins";
    public const string SKU_2000000_COINS = "buy_2000000_coins";

    private const string SKU = "sku";

    public const string SKU_PREMIUM_PACK = "premium_pack";
    public const string SKU_BUY_PRO = "buy_pro";
    /// <summary>
    /// Holds a text status of the latest inventory, purchase or consume result; each handler below
    /// overwrites it.
    /// </summary>
    private string _label = string.Empty;
    /// <summary>
    /// Set only by the billing callbacks; until billingSupportedEvent fires, PurchaseCall does
    /// nothing.
    /// </summary>
    private bool _isInitialized;
    private Inventory _inventory;

    /// <summary>
    /// Static so other scripts can read whether the last successful inventory query found a pro
    /// purchase; it stays false until such a query arrives.
    /// </summary>
    public static bool userHasPro;

    private void OnEnable()
    {
        // Listen to all events for illustration purposes
        OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    private void OnDisable()
    {
        // Remove all event handlers
        OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    void Awake()
    {
        // Keeping this object across scene loads keeps the event subscriptions and the ready flag
        // alive after the first scene is left.
        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {
        // Map skus for different stores
        OpenIAB.mapSku(SKU_10000_COINS, OpenIAB_Android.STORE_GOOGLE, SKU_10000_COINS);
        OpenIAB.mapSku(SKU_50000_COINS, OpenIAB_Android.STORE_GOOGLE, SKU_50000_COINS);
        OpenIAB.mapSku(SKU_100000_COINS, OpenIAB_Android.STORE_GOOGLE, SKU_100000_COINS);
        OpenIAB.mapSku(SKU_1000000_COINS, OpenIAB_Android.STORE_GOOGLE, SKU_1000000_COINS);
        OpenIAB.mapSku(SKU_PREMIUM_PACK, OpenIAB_Android.STORE_GOOGLE, SKU_PREMIUM_PACK);
        OpenIAB.mapSku(SKU_2000000_COINS, OpenIAB_Android.STORE_GOOGLE, SKU_2000000_COINS);
        OpenIAB.mapSku(SKU_BUY_PRO, OpenIAB_Android.STORE_GOOGLE, SKU_BUY_PRO);
        string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        //Init OpenIAB
        var options = new Options
        {
            checkInventory = false,
            verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING,
            prefferedStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE },
            availableStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE },
            storeKeys = new Dictionary<string, string> { { OpenIAB_Android.STORE_GOOGLE, publicKey } },
            storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT,
        };
        // Init answers asynchronously through billingSupportedEvent or billingNotSupportedEvent;
        // with checkInventory false the inventory is queried by billingSupportedEvent instead,
        // only the Google store is searched or preferred, and purchases are verified with the key
        // given for it.
        OpenIAB.init(options);
    }

    /// <summary>
    /// Starts a purchase for the given SKU with an empty payload; calls made before billing is
    /// confirmed, or after it was refused, are dropped silently, and the outcome arrives through
    /// purchaseSucceededEvent or purchaseFailedEvent.
    /// </summary>
    public void PurchaseCall(string productType)
    {
        if (_isInitialized)
        {
            OpenIAB.purchaseProduct(productType, string.Empty);
        }
    }

    #region Event handlers

    private void billingSupportedEvent()
    {
        // Only SKU_BUY_PRO is named in the query, yet the handler below also looks up the premium
        // and coin SKUs in the inventory it receives.
        _isInitialized = true;
        Debug.Log("billingSupportedEvent");
        // Query inventory to see if user has previously purchased pro
        OpenIAB.queryInventory(new[] { SKU_BUY_PRO });
    }

    private void billingNotSupportedEvent(string error)
    {
        _isInitialized = false;
        Debug.Log("billingNotSupportedEvent: " + error);
    }

    /// <summary>
    /// A null inventory leaves all saved state untouched.
    /// </summary>
    private void queryInventorySucceededEvent(Inventory inventory)
    {
        Debug.Log("queryInventorySucceededEvent: " + inventory);
        if (inventory != null)
        {
            _label = inventory.ToString();
            _inventory = inventory;

            var premiumPackPurchase = inventory.GetPurchase(SKU_PREMIUM_PACK);
            bool premiumPackPurchased = (premiumPackPurchase != null);
            Debug.Log("User " + (premiumPackPurchased ? "HAS" : "HAS NOT") + " purchased premium pack");

            // Premium is checked before pro, so a pro owner without the premium pack gets
            // RemoveAds set to 0 here and back to 1 below.
            if (premiumPackPurchased)
            {
                PlayerPrefs.SetInt("RemoveAds", 1);
                PlayerPrefs.Save();
                GoogleMobileAdsDemoScript.adMob.HideAdmobBanner();
                CrossPromotion.cp.HideBanner();
            }
            else
            {
                PlayerPrefs.SetInt("RemoveAds", 0);
                PlayerPrefs.Save();
            }

            var proPurchase = inventory.GetPurchase(SKU_BUY_PRO);
            bool proPurchased = (proPurchase != null);
            userHasPro = proPurchased;
            Debug.Log("User " + (proPurchased ? "HAS" : "HAS NOT") + " purchased pro");

            if (proPurchased)
            {
                Upgrades upgrades = GameObject.Find("GameManager").GetComponent<Upgrades>();
                upgrades.LoadData();
                // Unlike purchaseSucceededEvent, Profile is not loaded before allUnlocked is set
                // and saved here.
                Profile stats = GameObject.Find("GameManager").GetComponent<Profile>();
                stats.allUnlocked = true;
                PlayerPrefs.Save();
                stats.SaveData();
                // Every entry of carLocked is cleared, so all cars unlock whatever their count.
                for (int i = 0; i < upgrades.carLocked.Length; i++)
                {
                    upgrades.carLocked[i] = false;
                }
                upgrades.SaveData();

                PlayerPrefs.SetInt("RemoveAds", 1);
                PlayerPrefs.Save();
                GoogleMobileAdsDemoScript.adMob.HideAdmobBanner();
                CrossPromotion.cp.HideBanner();
            }

            // Coin packs still held by the store are consumed here without adding cash, which lets
            // the same pack be bought again; results come back through the consume handlers.
            var buy_10000_coins = inventory.GetPurchase(SKU_10000_COINS);
            if (buy_10000_coins != null)
            {
                OpenIAB.consumeProduct(inventory.GetPurchase(SKU_10000_COINS));
            }
            var buy_50000_coins = inventory.GetPurchase(SKU_50000_COINS);
            if (buy_50000_coins != null)
            {
                OpenIAB.consumeProduct(inventory.GetPurchase(SKU_50000_COINS));
            }
            var buy_100000_coins = inventory.GetPurchase(SKU_100000_COINS);
            if (buy_100000_coins != null)
            {
                OpenIAB.consumeProduct(inventory.GetPurchase(SKU_100000_COINS));
            }
            var buy_1000000_coins = inventory.GetPurchase(SKU_1000000_COINS);
            if (buy_1000000_coins != null)
            {
                OpenIAB.consumeProduct(inventory.GetPurchase(SKU_1000000_COINS));
            }
            var buy_2000000_coins = inventory.GetPurchase(SKU_2000000_COINS);
            if (buy_2000000_coins != null)
            {
                OpenIAB.consumeProduct(inventory.GetPurchase(SKU_2000000_COINS));
            }
        }
    }

    /// <summary>
    /// A failed query changes no saved entitlements; only the status text is replaced.
    /// </summary>
    private void queryInventoryFailedEvent(string error)
    {
        Debug.Log("queryInventoryFailedEvent: " + error);
        _label = error;
    }

    private static Dictionary<string, int> fn = new Dictionary<string, int>() {
                            { "buy_10000_coins", 10000},
                            { "buy_50000_coins", 50000},
                            { "buy_100000_coins", 100000},
                            { "buy_1000000_coins", 1000000},
                            { "buy_2000000_coins", 2000000}
    };

    /// <summary>
    /// Profile and Upgrades are loaded first so the change builds on the saved values, and stats is
    /// saved again after the switch whichever SKU matched, including an unknown one.
    /// </summary>
    public void purchaseSucceededEvent(Purchase purchase)
    {
        Profile stats = GameObject.Find("GameManager").GetComponent<Profile>();
        stats.LoadData();
        Upgrades upgrades = GameObject.Find("GameManager").GetComponent<Upgrades>();
        upgrades.LoadData();
        Debug.Log("purchaseSucceededEvent: " + purchase);
        _label = "PURCHASED:" + purchase.ToString();

        switch (purchase.Sku)
        {
            case SKU_10000_COINS:
                // The first three packs raise two counters: the Coins key in PlayerPrefs by a
                // fixed 1000, 5000 or 15000, and stats.cash by the matching InAppPurchasesUI offer
                // value; the two larger packs raise only stats.cash.
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 1000);
                stats.cash += (long)InAppPurchasesUI.firstOfferCoins;
                // Consuming right after crediting lets the pack be bought again; a pack left
                // unconsumed is consumed by the next inventory query without being credited a
                // second time.
                OpenIAB.consumeProduct(purchase);
                break;
            case SKU_50000_COINS:
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 5000);
                stats.cash += (long)InAppPurchasesUI.secondOfferCoins;
                OpenIAB.consumeProduct(purchase);
                break;
            case SKU_100000_COINS:
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 15000);
                stats.cash += (long)InAppPurchasesUI.thirdOfferCoins;
                OpenIAB.consumeProduct(purchase);
                break;
            case SKU_1000000_COINS:
                stats.cash += (long)InAppPurchasesUI.fourthOfferCoins;
                OpenIAB.consumeProduct(purchase);
                break;
            case SKU_2000000_COINS:
                stats.cash += (long)InAppPurchasesUI.fifthOfferCoins;
                OpenIAB.consumeProduct(purchase);
                break;
            // The premium pack only sets the ALL key here; its ad removal is applied by
            // queryInventorySucceededEvent when the inventory is next queried.
            case SKU_PREMIUM_PACK: PlayerPrefs.SetInt("ALL", 1);
                PlayerPrefs.Save();
                break;
            // Profile and Upgrades were loaded above, so existing progress is kept while
            // everything is unlocked and ads are turned off.
            case SKU_BUY_PRO:
                PlayerPrefs.SetInt("RemoveAds", 1);
                stats.allUnlocked = true;
                PlayerPrefs.Save();
                stats.SaveData();
                for (int i = 0; i < upgrades.carLocked.Length; i++)
                {
                    upgrades.carLocked[i] = false;
                }
                upgrades.SaveData();
                GoogleMobileAdsDemoScript.adMob.HideAdmobBanner();
                CrossPromotion.cp.HideBanner();
                break;

            default:
                Debug.LogWarning(string.Format("Unknown SKU: {0}", purchase.Sku));
                break;
        }
        stats.SaveData();
    }

    /// <summary>
    /// The error code is not examined; a failed purchase changes no saved data.
    /// </summary>
    private void purchaseFailedEvent(int errorCode, string errorMessage)
    {
        Debug.Log("purchaseFailedEvent: " + errorMessage);
        _label = "Purchase Failed: " + errorMessage;
    }

    private void consumePurchaseSucceededEvent(Purchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);
        _label = "CONSUMED: " + purchase.ToString();
    }

    /// <summary>
    /// A failed consume leaves the pack owned, so the next inventory query tries to consume it
    /// again.
    /// </summary>
    private void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);
        _label = "Consume Failed: " + error;
    }
    #endregion
}
