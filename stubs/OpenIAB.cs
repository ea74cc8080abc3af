// Stand-in for the OpenIAB in-app billing plug-in (namespace OnePF, plus its global OpenIABEventManager): the store answers UNPAID (purchaseFailedEvent) unless a test replaces OpenIAB.StoreAnswersPaid; paid purchases are kept in the store's inventory until consumed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
    public enum OptionsVerifyMode { VERIFY_EVERYTHING }

    public enum SearchStrategy { INSTALLER, BEST_FIT, INSTALLER_THEN_BEST_FIT }

    public class Options
    {
        public int discoveryTimeoutMs;
        public bool checkInventory;
        public int checkInventoryTimeoutMs;
        public OptionsVerifyMode verifyMode;
        public SearchStrategy storeSearchStrategy;
        public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
    }

    public class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }

    public class Purchase
    {
        public string Sku { get; private set; }
        public string AppstoreName { get; private set; }

        internal Purchase(string sku, string appstoreName)
        {
            Sku = sku;
            AppstoreName = appstoreName;
        }
    }

    public class Inventory
    {
        private readonly Dictionary<string, Purchase> purchases = new Dictionary<string, Purchase>();

        internal Inventory(IEnumerable<Purchase> owned)
        {
            foreach (Purchase p in owned)
                purchases[p.Sku] = p;
        }

        public bool HasPurchase(string sku) { return sku != null && purchases.ContainsKey(sku); }

        public Purchase GetPurchase(string sku)
        {
            Purchase p;
            return sku != null && purchases.TryGetValue(sku, out p) ? p : null;
        }
    }

    /// <summary>
    /// The billing calls. The store answers unpaid unless a test replaces StoreAnswersPaid; only
    /// test code may do so. Every answer is raised at once, through OpenIABEventManager's events.
    /// </summary>
    public class OpenIAB
    {
        /// <summary>Unpaid unless a test replaces this: asked with the store SKU of each purchase.</summary>
        public static Func<string, bool> StoreAnswersPaid = sku => false;

        /// <summary>Every SKU passed to purchaseProduct, in order (for tests to read).</summary>
        public static readonly List<string> PurchaseRequests = new List<string>();

        private static readonly List<Purchase> owned = new List<Purchase>();
        private static readonly Dictionary<string, string> skuToStoreSku = new Dictionary<string, string>();

        /// <summary>Forgets owned purchases, SKU mappings and requests, and makes the store answer unpaid again.</summary>
        public static void Reset()
        {
            owned.Clear();
            skuToStoreSku.Clear();
            PurchaseRequests.Clear();
            StoreAnswersPaid = sku => false;
        }

        public static void mapSku(string sku, string storeName, string storeSku)
        {
            if (sku != null)
                skuToStoreSku[sku] = storeSku ?? sku;
        }

        public static void init(Options options)
        {
            OpenIABEventManager.RaiseBillingSupported();
        }

        public static void purchaseProduct(string sku)
        {
            PurchaseRequests.Add(sku);
            string storeSku = sku != null && skuToStoreSku.ContainsKey(sku) ? skuToStoreSku[sku] : sku;
            Func<string, bool> paid = StoreAnswersPaid;
            if (sku == null || paid == null || !paid(storeSku))
            {
                OpenIABEventManager.RaisePurchaseFailed(6, "Purchase failed: the store answered unpaid");
                return;
            }
            Purchase purchase = new Purchase(sku, OpenIAB_Android.STORE_GOOGLE);
            owned.RemoveAll(p => p.Sku == sku);
            owned.Add(purchase);
            OpenIABEventManager.RaisePurchaseSucceeded(purchase);
        }

        public static void queryInventory(string[] skus)
        {
            OpenIABEventManager.RaiseQueryInventorySucceeded(new Inventory(owned));
        }

        public static void consumeProduct(Purchase purchase)
        {
            if (purchase == null || owned.RemoveAll(p => p.Sku == purchase.Sku) == 0)
            {
                OpenIABEventManager.RaiseConsumePurchaseFailed("Consume failed: the item is not owned");
                return;
            }
            OpenIABEventManager.RaiseConsumePurchaseSucceeded(purchase);
        }
    }
}

/// <summary>The plug-in's event hub; the stand-in's OpenIAB raises these events directly.</summary>
public class OpenIABEventManager : MonoBehaviour
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<OnePF.Inventory> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<OnePF.Purchase> purchaseSucceededEvent;
    public static event Action<int, string> purchaseFailedEvent;
    public static event Action<OnePF.Purchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    internal static void RaiseBillingSupported() { billingSupportedEvent?.Invoke(); }
    internal static void RaiseQueryInventorySucceeded(OnePF.Inventory inventory) { queryInventorySucceededEvent?.Invoke(inventory); }
    internal static void RaisePurchaseSucceeded(OnePF.Purchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
    internal static void RaisePurchaseFailed(int code, string message) { purchaseFailedEvent?.Invoke(code, message); }
    internal static void RaiseConsumePurchaseSucceeded(OnePF.Purchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
    internal static void RaiseConsumePurchaseFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
}
