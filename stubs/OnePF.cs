// Stand-in for the OpenIAB billing plug-in. It answers as a store where nothing is bought: init
// reports billing supported, the inventory holds no purchase, and purchaseProduct fails (unpaid).
// Only a test's own call (ApproveNextPurchaseForTest, AddToInventoryForTest) makes a purchase
// succeed or puts one in the inventory. Consuming always succeeds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace OnePF
{
    public enum OptionsVerifyMode { VERIFY_EVERYTHING }
    public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

    public class Options
    {
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public string[] prefferedStoreNames = new string[0];
        public string[] availableStoreNames = new string[0];
        public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
        public SearchStrategy storeSearchStrategy;
    }

    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }

    public class Purchase
    {
        public Purchase(string sku) { Sku = sku; }
        public string Sku { get; }
        public override string ToString() { return "Purchase(" + Sku + ")"; }
    }

    public class Inventory
    {
        readonly Dictionary<string, Purchase> purchases;
        internal Inventory(IEnumerable<Purchase> owned) { purchases = owned.ToDictionary(p => p.Sku); }
        public Purchase GetPurchase(string sku) { return purchases.TryGetValue(sku, out Purchase p) ? p : null; }
        public override string ToString() { return "Inventory{" + string.Join(",", purchases.Keys) + "}"; }
    }

    public static class OpenIABEventManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<Inventory> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<Purchase> purchaseSucceededEvent;
        public static event Action<int, string> purchaseFailedEvent;
        public static event Action<Purchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
        internal static void InventoryFound(Inventory i) { queryInventorySucceededEvent?.Invoke(i); }
        internal static void Purchased(Purchase p) { purchaseSucceededEvent?.Invoke(p); }
        internal static void PurchaseFailed(int code, string message) { purchaseFailedEvent?.Invoke(code, message); }
        internal static void Consumed(Purchase p) { consumePurchaseSucceededEvent?.Invoke(p); }

        internal static void Reset()
        {
            billingSupportedEvent = null; billingNotSupportedEvent = null; queryInventorySucceededEvent = null;
            queryInventoryFailedEvent = null; purchaseSucceededEvent = null; purchaseFailedEvent = null;
            consumePurchaseSucceededEvent = null; consumePurchaseFailedEvent = null;
        }
    }

    public static class OpenIAB
    {
        static readonly Dictionary<string, string> skus = new Dictionary<string, string>();
        static readonly List<Purchase> owned = new List<Purchase>();
        static bool approveNext;

        /// <summary>
        /// One store SKU is kept per SKU and storeName is ignored, so mapping a second store
        /// replaces the first.
        /// </summary>
        public static void mapSku(string sku, string storeName, string storeSku) { skus[sku] = storeSku; }
        /// <summary>
        /// Ignores the options and reports billing supported at once, with no store connection.
        /// </summary>
        public static void init(Options options) { OpenIABEventManager.BillingSupported(); }

        /// <summary>
        /// Ignores the SKU list and reports every owned purchase.
        /// </summary>
        public static void queryInventory(string[] inAppSkus) { OpenIABEventManager.InventoryFound(new Inventory(owned)); }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            // Fails with code 6 unless a test approved it and the SKU was mapped. The plug-in
            // would open the store's purchase flow instead.
            if (!approveNext || !skus.ContainsKey(sku))
            {
                OpenIABEventManager.PurchaseFailed(6, "Payment declined: unpaid");
                return;
            }
            approveNext = false;
            var purchase = new Purchase(sku);
            owned.Add(purchase);
            OpenIABEventManager.Purchased(purchase);
        }

        public static void consumeProduct(Purchase purchase)
        {
            // Always succeeds, removing every owned purchase with that SKU.
            owned.RemoveAll(p => p.Sku == purchase.Sku);
            OpenIABEventManager.Consumed(purchase);
        }

        /// <summary>Test only: the next purchase of a mapped SKU is paid.</summary>
        public static void ApproveNextPurchaseForTest() { approveNext = true; }

        /// <summary>Test only: the store holds this purchase from an earlier install.</summary>
        public static void AddToInventoryForTest(string sku) { owned.Add(new Purchase(sku)); }

        internal static void Reset() { skus.Clear(); owned.Clear(); approveNext = false; OpenIABEventManager.Reset(); }
    }
}
