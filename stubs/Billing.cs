// Stand-in for the Google Play billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo) and the iOS store (StoreKitBinding): not rebuilt, prints each call and answers
// unpaid. Like the phone's billing service it answers on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	// Products a test's own call has marked bought; nothing else ever fills this.
	static readonly HashSet<string> boughtForTests = new HashSet<string>();

	public static void init(string publicKey)
	{
		Console.WriteLine("Billing: init");
		GoogleIABManager.answer(GoogleIABManager.billingSupported);
	}

	public static void purchaseProduct(string sku)
	{
		Console.WriteLine("Billing: purchaseProduct \"" + sku + "\"");
		if (boughtForTests.Contains(sku))
			GoogleIABManager.answer(() => GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = sku }));
		else
			GoogleIABManager.answer(() => GoogleIABManager.purchaseFailed("Purchase of " + sku + " was not paid (billing stand-in: nothing is bought)"));
	}

	public static void queryInventory(string[] skus)
	{
		Console.WriteLine("Billing: queryInventory [" + string.Join(", ", skus) + "]");
		var purchases = new List<GooglePurchase>();
		var skuInfos = new List<GoogleSkuInfo>();
		foreach (string sku in skus) {
			skuInfos.Add(new GoogleSkuInfo { productId = sku });
			if (boughtForTests.Contains(sku))
				purchases.Add(new GooglePurchase { productId = sku });
		}
		GoogleIABManager.answer(() => GoogleIABManager.queryInventorySucceeded(purchases, skuInfos));
	}

	// Test hook: marks a product bought, so its purchase succeeds and the inventory lists it.
	public static void markBoughtForTests(string sku) { boughtForTests.Add(sku); }

	// Test hook: forgets every product marked bought.
	public static void resetForTests() { boughtForTests.Clear(); }
}

public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	// The service's answer reaches the game on the next frame.
	internal static void answer(Action raise)
	{
		new GameObject("GoogleIABManager").AddComponent<GoogleIABManager>().StartCoroutine(later(raise));
	}

	static IEnumerator later(Action raise)
	{
		yield return null;
		raise();
	}

	internal static void billingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void purchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
	internal static void purchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }

	internal static void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
	}
}

public class GooglePurchase
{
	public string productId;
	public override string ToString() { return "<GooglePurchase> productId: " + productId; }
}

public class GoogleSkuInfo
{
	public string productId;
}

public static class StoreKitBinding
{
	public static void restoreCompletedTransactions()
	{
		Console.WriteLine("StoreKit: restoreCompletedTransactions (iOS store; nothing to restore here)");
	}
}
