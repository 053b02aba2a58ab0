// Stand-in for Stan's Assets iOS Native's IOSProductTemplate (one App Store product): plain data, the prices as
// the store's text.
public class IOSProductTemplate
{
	public string id;
	public string price;
	public string localizedPrice;
	public string currencyCode;
}
