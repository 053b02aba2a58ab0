// Stand-in for Stan's Assets Android Native's GooglePurchaseTemplate (one Google Play purchase): plain data.
public class GooglePurchaseTemplate
{
	public string SKU;
	public string originalJson;
	public string signature;
	public string token;
}
