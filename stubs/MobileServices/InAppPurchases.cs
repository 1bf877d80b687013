// Stand-in for the iOS and Android in-app purchase services: a billing service that is not
// rebuilt. Every purchase answers unpaid; only a test's own call to FinishTransaction or
// FinishPurchase answers otherwise.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum InAppPurchaseState { Purchased, Restored, Deferred, Failed }

public class ISN_Error { public int code; public string description; }

public class ISN_Result
{
	public bool IsSucceeded;
	public ISN_Error error = new ISN_Error();
}

public class IOSStoreKitResponse
{
	public string productIdentifier;
	public InAppPurchaseState state;
}

public class IOSInAppPurchaseManager : SA_Singleton<IOSInAppPurchaseManager>
{
	public event Action<ISN_Result> OnStoreKitInitComplete = delegate { };
	public event Action<IOSStoreKitResponse> OnTransactionComplete = delegate { };
	public bool IsStoreLoaded;
	public List<string> products = new List<string>();

	public void loadStore() { Debug.Log("iOS store: loaded"); IsStoreLoaded = true; OnStoreKitInitComplete(new ISN_Result { IsSucceeded = true }); }
	public void restorePurchases() { Debug.Log("iOS store: restore asked, nothing was paid"); }

	public void buyProduct(string productId)
	{
		Debug.Log("iOS store: buy " + productId + ", unpaid");
		// The failed answer is raised at once, before buyProduct returns, so OnTransactionComplete
		// handlers run inside the caller's call; the real StoreKit answer comes back later from
		// the device.
		FinishTransaction(new IOSStoreKitResponse { productIdentifier = productId, state = InAppPurchaseState.Failed });
	}

	public void FinishTransaction(IOSStoreKitResponse response) { OnTransactionComplete(response); }
}

public class GooglePurchaseTemplate { public string SKU; }

public class BillingResult
{
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;
	public bool isSuccess { get { return response == 0; } }
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	public static event Action<BillingResult> ActionProductPurchased = delegate { };
	public void addProduct(string sku) { Debug.Log("Android store: product " + sku); }
	public void loadStore() { Debug.Log("Android store: loaded"); }

	public void purchase(string sku)
	{
		Debug.Log("Android store: purchase " + sku + ", unpaid");
		FinishPurchase(new BillingResult { response = 1, message = "unpaid", purchase = new GooglePurchaseTemplate { SKU = sku } });
	}

	public static void FinishPurchase(BillingResult result) { ActionProductPurchased(result); }
}
