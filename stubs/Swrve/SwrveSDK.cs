// Stand-in for the Swrve Unity SDK's SwrveSDK (analytics and in-app messages): a plain service. Events, user
// updates and purchases are recorded in lists for tests to read; the listeners are kept; the resource manager
// has no resource until a test adds one. Nothing is sent anywhere and no message is ever shown.
using System.Collections.Generic;
using Swrve.Messaging;
using Swrve.ResourceManager;

public class SwrveSDK
{
	public ISwrveMessageListener GlobalMessageListener;
	public ISwrveCustomButtonListener GlobalCustomButtonListener;
	public SwrveResourceManager ResourceManager = new SwrveResourceManager();

	// Stand-in only: what the game sent, in order. NamedEvents holds each name with its payload; Purchases
	// holds the Purchase, Iap, IapGooglePlay and CurrencyGiven calls, each with its "type" and arguments.
	public readonly List<KeyValuePair<string, Dictionary<string, string>>> NamedEvents = new List<KeyValuePair<string, Dictionary<string, string>>>();
	public readonly List<Dictionary<string, string>> UserUpdates = new List<Dictionary<string, string>>();
	public readonly List<Dictionary<string, object>> Purchases = new List<Dictionary<string, object>>();

	public void NamedEvent(string name, Dictionary<string, string> payload)
	{
		NamedEvents.Add(new KeyValuePair<string, Dictionary<string, string>>(name, payload));
	}

	public void UserUpdate(Dictionary<string, string> attributes)
	{
		UserUpdates.Add(attributes);
	}

	public void Purchase(string item, string currency, int cost, int quantity)
	{
		Purchases.Add(new Dictionary<string, object> {
			{ "type", "purchase" }, { "item", item }, { "currency", currency }, { "cost", cost }, { "quantity", quantity },
		});
	}

	public void Iap(int quantity, string productId, double productPrice, string currency, IapRewards rewards)
	{
		Purchases.Add(new Dictionary<string, object> {
			{ "type", "iap" }, { "quantity", quantity }, { "product_id", productId }, { "cost", productPrice }, { "local_currency", currency }, { "rewards", rewards },
		});
	}

	public void IapGooglePlay(string productId, double productPrice, string currency, IapRewards rewards, string purchaseData, string dataSignature)
	{
		Purchases.Add(new Dictionary<string, object> {
			{ "type", "iap_google_play" }, { "product_id", productId }, { "cost", productPrice }, { "local_currency", currency }, { "rewards", rewards },
			{ "receipt", purchaseData }, { "receipt_signature", dataSignature },
		});
	}

	public void CurrencyGiven(string givenCurrency, double amount)
	{
		Purchases.Add(new Dictionary<string, object> {
			{ "type", "currency_given" }, { "given_currency", givenCurrency }, { "given_amount", amount },
		});
	}
}
