/*
 * Runs Android store purchases through OpenIAB as consumables. Start maps each SKU to the Google
 * store and initializes billing. PurchaseItem remembers the SKU and the caller, the
 * purchase-success event queries inventory for that SKU, and the inventory-success event consumes
 * the purchase and notifies the caller. The SKU, callback and inventory are static, so only one
 * purchase is tracked at a time, and a second PurchaseItem before the first finishes replaces it.
 */
using UnityEngine;
using OnePF;
using System.Collections.Generic;

namespace TorlaRa
{
public class AndroidInAppPurchases : MonoBehaviour {

	public string[]  SKUs;
	public string googlePublicKey;
	/// <summary>
	/// Set by PurchaseItem and read by the success handlers, which ignore the Purchase they receive
	/// and use this SKU instead.
	/// </summary>
	private static string mCurrentPurchasedItem;
	/// <summary>
	/// Replaced by each non-null context and becomes null if that context does not implement
	/// IinAppPurchaseEvents; a null context leaves the previous callback in place.
	/// </summary>
	private static IinAppPurchaseEvents callbackObj;


	/// <summary>
	/// Removing each handler before adding it keeps it from being attached twice, which would run
	/// the purchase chain twice for each event.
	/// </summary>
	void OnEnable()
	{

        Debug.Log("InAppPurchases::Removing Events..");
        OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;

		OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

        Debug.Log("InAppPurchases::Adding Events..");
	}
	
	void OnDisable()
	{
		OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;

        Debug.Log("InAppPurchases::Removing Events..");
	}

	// Use this for initialization
	void Start () {
		for(int x=0;x<SKUs.Length;x++)
		{
			// Uses the same string as both the app SKU and the Google SKU, so callers pass store
			// SKUs unchanged.
			OpenIAB.mapSku(SKUs[x], OpenIAB_Android.STORE_GOOGLE, SKUs[x]);
		}

        Options opts = new Options();
		// Inventory checks wait up to 20 seconds and store discovery up to 10 seconds.
		opts.checkInventoryTimeoutMs = 20000;
		opts.discoveryTimeoutMs = 10000;
		// No inventory is loaded at startup; _inventory is filled only by the query that follows a
		// successful purchase.
		opts.checkInventory = false;
		// Signatures are checked against googlePublicKey, which is registered below for the Google
		// store.
		opts.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
		opts.storeKeys = new Dictionary<string, string> {
			{OpenIAB_Android.STORE_GOOGLE, googlePublicKey}};
		opts.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
		OpenIAB.init(opts);
    }

	private static OnePF.Inventory _inventory = null;

	/// <summary>
	/// Queries the inventory for the given SKU String
	/// </summary>
	/// <param name="sku">Sku.</param>
	static void QueryInventory(string sku)
	{
		Debug.Log("InAppPurchases::QueryInventory");
		OpenIAB.queryInventory(new string[] { sku });
	}

	/// <summary>
	/// Purchases the selected item
	/// </summary>
	/// <param name="sku">Sku.</param>
	public static void PurchaseItem(string sku, MonoBehaviour context)
	{
		Debug.Log("InAppPurchases::PurchaseItem");
		if(context != null)
		{
			callbackObj = context as IinAppPurchaseEvents ;
		}
		mCurrentPurchasedItem = sku;
		OpenIAB.purchaseProduct(sku);
	}

	/// <summary>
	/// Consumes the product.
	/// </summary>
	/// <param name="sku">Sku.</param>
	static void mConsumeProduct(string sku)
	{
		// Does nothing when no inventory has arrived or when the inventory holds no purchase for
		// this SKU, so the caller is not notified.
		if(_inventory!=null && _inventory.HasPurchase(sku))
		{
			OpenIAB.consumeProduct(_inventory.GetPurchase(sku));
			Debug.Log("InAppPurchases::consumeProduct");

            // The caller is told of success as soon as consumption is requested, before the
            // consume result event arrives.
            if (callbackObj != null)
            {
                callbackObj.PurchaseSuccessful(sku);
                Debug.Log("InAppPurchases::callbackObj.PurchaseSuccessful");
            }
		}
	}

	//EventHandlers--------------------------

	//When the billing system successfully initializes
	void billingSupportedEvent()
	{
	}
	
	//When the billing fails to get initialized
	void billingNotSupportedEvent(string error)
	{
		Debug.Log("Billing not Supported. With Error::"+error);
	}
	
	//When the query method succeeds with listing all the available items for purchase
	static void queryInventorySucceededEvent(Inventory inventory)
	{
		if(inventory!=null)
		{
			_inventory = inventory;

			mConsumeProduct(mCurrentPurchasedItem);
		}
	}

	//When the query method fails with a specific error
	void queryInventoryFailedEvent(string error)
	{
		Debug.Log("queryInventoryFailedEvent Failed. With Error::"+error);
	}

	//When the purchase succeeded in the system call the QueryInventory
	static void purchaseSucceededEvent(Purchase purchase)
	{
		// Second step of the chain: the queried inventory reaches queryInventorySucceededEvent,
		// which then consumes the purchase.
		QueryInventory(mCurrentPurchasedItem);
	}
	
	//When the purchase fails it recives the error string for that
	void purchaseFailedEvent(int errorCode, string errorMessage)
	{
		Debug.Log("purchaseFailedEvent Failed. With Error::"+errorMessage);
	}

	//When the consumption gets succeeded
	void consumePurchaseSucceededEvent(Purchase purchase)
	{
	}

	//When the consumption fails it recives the error string for that
	void consumePurchaseFailedEvent(string error)
	{
		Debug.Log("consumePurchaseFailedEvent Failed. With Error::"+error);
	}
}}
