// Stand-in for Stan's Assets iOS Native's IOSStoreKitResponse (one StoreKit transaction's outcome): plain data.
public class IOSStoreKitResponse
{
	public string productIdentifier;
	public InAppPurchaseState state;
	public ISN_Error error;
	public string receipt;
}
