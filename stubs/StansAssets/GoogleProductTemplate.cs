// Stand-in for Stan's Assets Android Native's GoogleProductTemplate (one Google Play product's details): plain
// data, the prices as the store's text.
public class GoogleProductTemplate
{
	public string price;
	public string priceAmountMicros;
	public string priceCurrencyCode;
}
