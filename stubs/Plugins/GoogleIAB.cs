// Stand-in for the Google Play in-app billing plugin (GoogleIAB, GoogleIABManager): a store that never takes money; it answers at once through the manager's events.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Billing calls. init reports billing as supported; queryInventory succeeds, listing only purchases
/// that are owned and not yet consumed (none, unless a test raised a purchase success) and no sku
/// details; purchaseProduct always fails as unpaid; consumeProduct succeeds only for an owned,
/// unconsumed purchase. Each answer is raised on GoogleIABManager's events before the call returns.
/// </summary>
public class GoogleIAB
{
	static bool logging;
	static bool initialised;
	// Purchases a success was raised for and that were not consumed yet, by product id.
	static readonly List<string> owned = new List<string>();

	internal static void ResetState()
	{
		logging = false;
		initialised = false;
		owned.Clear();
	}

	internal static void AddOwned(string productId)
	{
		owned.Add(productId);
	}

	public static void enableLogging(bool shouldEnable)
	{
		logging = shouldEnable;
	}

	public static void init(string publicKey)
	{
		initialised = true;
		Log("init: billing is supported");
		GoogleIABManager.RaiseBillingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		if (!initialised)
		{
			Log("queryInventory failed: billing is not initialised");
			GoogleIABManager.RaiseQueryInventoryFailed("Billing is not initialised; call init first.");
			return;
		}
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		foreach (string productId in owned)
		{
			if (skus == null || Array.IndexOf(skus, productId) >= 0)
			{
				GooglePurchase purchase = new GooglePurchase();
				purchase.productId = productId;
				purchases.Add(purchase);
			}
		}
		Log("queryInventory: " + purchases.Count + " owned");
		GoogleIABManager.RaiseQueryInventorySucceeded(purchases, new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string sku)
	{
		Log("purchaseProduct " + sku + ": not paid");
		GoogleIABManager.RaisePurchaseFailed("The purchase of " + sku + " was not completed: this store takes no payments.");
	}

	public static void consumeProduct(string sku)
	{
		if (owned.Remove(sku))
		{
			Log("consumeProduct " + sku + ": consumed");
			GooglePurchase purchase = new GooglePurchase();
			purchase.productId = sku;
			GoogleIABManager.RaiseConsumePurchaseSucceeded(purchase);
		}
		else
		{
			Log("consumeProduct " + sku + ": not owned");
			GoogleIABManager.RaiseConsumePurchaseFailed("Cannot consume " + sku + ": it is not owned.");
		}
	}

	static void Log(string message)
	{
		if (logging) Debug.Log("GoogleIAB: " + message);
	}
}

/// <summary>Holds the billing events the game listens to.</summary>
public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void ResetState()
	{
		billingSupportedEvent = null;
		billingNotSupportedEvent = null;
		queryInventorySucceededEvent = null;
		queryInventoryFailedEvent = null;
		purchaseSucceededEvent = null;
		purchaseFailedEvent = null;
		consumePurchaseSucceededEvent = null;
		consumePurchaseFailedEvent = null;
	}

	/// <summary>
	/// For tests only (the stand-in never calls it): a purchase of productId succeeded. It is recorded
	/// as owned and not consumed, then purchaseSucceededEvent is raised.
	/// </summary>
	public static void RaisePurchaseSucceeded(string productId)
	{
		GoogleIAB.AddOwned(productId);
		GooglePurchase purchase = new GooglePurchase();
		purchase.productId = productId;
		if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
	}

	internal static void RaiseBillingSupported()
	{
		if (billingSupportedEvent != null) billingSupportedEvent();
	}

	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
	}

	internal static void RaiseQueryInventoryFailed(string error)
	{
		if (queryInventoryFailedEvent != null) queryInventoryFailedEvent(error);
	}

	internal static void RaisePurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(error);
	}

	internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase)
	{
		if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase);
	}

	internal static void RaiseConsumePurchaseFailed(string error)
	{
		if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error);
	}
}

/// <summary>One purchase made in the store.</summary>
public class GooglePurchase
{
	public string productId { get; set; }
}

/// <summary>The store's details of one product; this store has none to give.</summary>
public class GoogleSkuInfo
{
}
