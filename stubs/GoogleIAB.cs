// Plain stand-in for the Google Play billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo). There is no store here: a purchase fails unless the host (a test) has paid for it
// with GoogleIAB.markPaidForTest; no price, key or purchase is made up. Events are raised at once.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
}

public class GoogleSkuInfo
{
	public string productId;
	public string price = string.Empty; // unknown: no store answers here
}

public static class GoogleIAB
{
	static readonly List<string> paid = new List<string>();

	/// <summary>Host/test only: the player pays for the next purchase of this product.</summary>
	public static void markPaidForTest(string sku) { paid.Add(sku); }

	/// <summary>Host/test only: forgets payments and the event listeners.</summary>
	public static void resetForTest()
	{
		paid.Clear();
		GoogleIABManager.clear();
	}

	public static void init(string publicKey) { Debug.Log("GoogleIAB.init"); }

	/// <summary>Answers no purchases and the asked skus, price unknown.</summary>
	public static void queryInventory(string[] skus)
	{
		Debug.Log("GoogleIAB.queryInventory(" + string.Join(", ", skus) + ")");
		GoogleIABManager.queryInventorySucceeded(new List<GooglePurchase>(),
			new List<string>(skus).ConvertAll(s => new GoogleSkuInfo { productId = s }));
	}

	/// <summary>Succeeds only when a test has paid for it (the payment is used up), else fails.</summary>
	public static void purchaseProduct(string sku, string developerPayload = "")
	{
		Debug.Log("GoogleIAB.purchaseProduct(" + sku + ")");
		if (paid.Remove(sku))
			GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = sku });
		else
			GoogleIABManager.purchaseFailed("not paid: " + sku, 1);
	}

	public static void consumeProduct(string sku)
	{
		Debug.Log("GoogleIAB.consumeProduct(" + sku + ")");
		GoogleIABManager.consumePurchaseSucceeded(new GooglePurchase { productId = sku });
	}
}

public static class GoogleIABManager
{
	// Subscribed by InAppPurchaseManager. Never raised here: billingSupported/NotSupported (init answers
	// nothing), queryInventoryFailed (the inventory always answers) and consumePurchaseFailed.
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void purchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
	internal static void purchaseFailed(string error, int response) { if (purchaseFailedEvent != null) purchaseFailedEvent(error, response); }
	internal static void queryInventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
	internal static void consumePurchaseSucceeded(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }

	internal static void clear()
	{
		billingSupportedEvent = null;
		billingNotSupportedEvent = null;
		purchaseSucceededEvent = null;
		purchaseFailedEvent = null;
		queryInventorySucceededEvent = null;
		queryInventoryFailedEvent = null;
		consumePurchaseSucceededEvent = null;
		consumePurchaseFailedEvent = null;
	}
}
