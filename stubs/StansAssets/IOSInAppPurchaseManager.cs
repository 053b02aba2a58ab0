// Stand-in for Stan's Assets iOS Native's IOSInAppPurchaseManager (App Store StoreKit billing): a plain service
// that is never paid. The store loads with no product; buyProduct answers a failed transaction on the next
// frame, as the store's answer comes back from the device after the call. Only a test's own
// SimulatePaidPurchaseForTest call makes a purchased one. Other answers come at once.
using System;
using System.Collections;
using System.Collections.Generic;

public class IOSInAppPurchaseManager : SA_Singleton<IOSInAppPurchaseManager>
{
	public Action<ISN_Result> OnStoreKitInitComplete;
	public Action<IOSStoreKitResponse> OnTransactionComplete;

	public List<IOSProductTemplate> products = new List<IOSProductTemplate>();

	public void loadStore()
	{
		Action<ISN_Result> done = OnStoreKitInitComplete;
		if (done != null)
			done(new ISN_Result(true));
	}

	public void buyProduct(string productId)
	{
		IOSStoreKitResponse response = new IOSStoreKitResponse();
		response.productIdentifier = productId;
		response.state = InAppPurchaseState.Failed;
		response.error = new ISN_Error((int)IOSTransactionErrorCode.SKErrorStoreProductNotAvailable, "Product not available: " + productId);
		StartCoroutine(AnswerPurchase(response));
	}

	IEnumerator AnswerPurchase(IOSStoreKitResponse response)
	{
		yield return null;
		Complete(response);
	}

	// The product, or null when the store doesn't sell it.
	public IOSProductTemplate GetProductById(string id)
	{
		return products.Find(p => p.id == id);
	}

	// Test-only (not the plugin's API): the one way to a purchased transaction.
	internal static void SimulatePaidPurchaseForTest(string productId)
	{
		IOSStoreKitResponse response = new IOSStoreKitResponse();
		response.productIdentifier = productId;
		response.state = InAppPurchaseState.Purchased;
		response.receipt = "test-receipt-" + productId;
		instance.Complete(response);
	}

	void Complete(IOSStoreKitResponse response)
	{
		Action<IOSStoreKitResponse> done = OnTransactionComplete;
		if (done != null)
			done(response);
	}
}
