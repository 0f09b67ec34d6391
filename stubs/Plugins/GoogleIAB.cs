// Stand-in for the Prime31 Google Play in-app billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo) and the iOS StoreKitTransaction type. It answers unpaid: billing is supported, the
// inventory is empty and no purchase or consumption ever succeeds by itself. The events are public static
// fields, so only a test's own call can raise a success, e.g.
// GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = "..." }).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB.init");
		if (GoogleIABManager.billingSupportedEvent != null)
			GoogleIABManager.billingSupportedEvent();
	}

	// Nothing is owned: the inventory comes back empty.
	public static void queryInventory(string[] skus)
	{
		Debug.Log("GoogleIAB.queryInventory: " + string.Join(", ", skus));
		if (GoogleIABManager.queryInventorySucceededEvent != null)
			GoogleIABManager.queryInventorySucceededEvent(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
	}

	// Unpaid: no purchase succeeds, so no event follows.
	public static void purchaseProduct(string sku)
	{
		Debug.Log("GoogleIAB.purchaseProduct: " + sku + " (not paid)");
	}

	public static void consumeProduct(string sku)
	{
		Debug.Log("GoogleIAB.consumeProduct: " + sku);
	}

	public static void consumeProducts(string[] skus)
	{
		Debug.Log("GoogleIAB.consumeProducts: " + string.Join(", ", skus));
	}
}

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
}

public class GooglePurchase
{
	public string productId { get; set; }
}

public class GoogleSkuInfo
{
}

public class StoreKitTransaction
{
}
