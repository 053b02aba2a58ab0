// Stand-in for Stan's Assets Android Native's AndroidInAppPurchaseManager (Google Play billing): a plain
// service that is never paid. The store sets up, has no product and no purchase; purchase(sku) answers a failed
// result on the next frame, as the store's answer comes back from the device after the call. Only a test's own
// SimulatePaidPurchaseForTest call makes a successful purchase, owned until consume answers (on the next frame
// too). Other answers come at once.
using System;
using System.Collections;

// The paid purchase below is for the tests' own calls only: the Player's input can't reach it.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	// Google Play Billing's response codes used here.
	const int BILLING_RESPONSE_RESULT_OK = 0;
	const int BILLING_RESPONSE_RESULT_ITEM_UNAVAILABLE = 4;
	const int BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED = 8;

	public static Action<BillingResult> ActionProductPurchased;
	public static Action<BillingResult> ActionProductConsumed;
	public static Action<BillingResult> ActionBillingSetupFinished;
	public static Action<BillingResult> ActionRetrieveProducsFinished;

	// Read-only: what is owned comes from the store (here only from a test's own call), never from the scene.
	readonly AndroidInventory m_Inventory = new AndroidInventory();
	public AndroidInventory inventory { get { return m_Inventory; } }

	public bool IsInventoryLoaded { get; private set; }

	// The license key is ignored: setup always succeeds.
	public void loadStore(string base64EncodedPublicKey)
	{
		Call(ActionBillingSetupFinished, new BillingResult(BILLING_RESPONSE_RESULT_OK, "Setup successful."));
	}

	public void retrieveProducDetails()
	{
		IsInventoryLoaded = true;
		Call(ActionRetrieveProducsFinished, new BillingResult(BILLING_RESPONSE_RESULT_OK, "Inventory refresh done."));
	}

	public void purchase(string SKU)
	{
		StartCoroutine(AnswerPurchase(new BillingResult(BILLING_RESPONSE_RESULT_ITEM_UNAVAILABLE, "Item unavailable: " + SKU)));
	}

	IEnumerator AnswerPurchase(BillingResult result)
	{
		yield return null;
		Call(ActionProductPurchased, result);
	}

	public void consume(string SKU)
	{
		StartCoroutine(AnswerConsume(SKU));
	}

	IEnumerator AnswerConsume(string SKU)
	{
		yield return null;
		GooglePurchaseTemplate owned = inventory.purchases.Find(p => p.SKU == SKU);
		if (owned == null)
		{
			Call(ActionProductConsumed, new BillingResult(BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED, "Item not owned: " + SKU));
			yield break;
		}
		inventory.purchases.Remove(owned);
		Call(ActionProductConsumed, new BillingResult(BILLING_RESPONSE_RESULT_OK, "Consumed.", owned));
	}

	// Test-only (not the plugin's API): the one way to a paid purchase; it is owned until consumed.
	internal static void SimulatePaidPurchaseForTest(string SKU)
	{
		GooglePurchaseTemplate bought = new GooglePurchaseTemplate();
		bought.SKU = SKU;
		bought.token = "test-token-" + SKU;
		bought.originalJson = "{\"productId\":\"" + SKU + "\",\"purchaseToken\":\"" + bought.token + "\"}";
		bought.signature = "test-signature";
		instance.inventory.purchases.Add(bought);
		Call(ActionProductPurchased, new BillingResult(BILLING_RESPONSE_RESULT_OK, "Purchase successful.", bought));
	}

	static void Call(Action<BillingResult> action, BillingResult result)
	{
		if (action != null)
			action(result);
	}
}
