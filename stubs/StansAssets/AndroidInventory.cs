// Stand-in for Stan's Assets Android Native's AndroidInventory (what Google Play billing reports as owned and
// on sale): the stand-in store fills neither list.
using System.Collections.Generic;

public class AndroidInventory
{
	public List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();
	public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();

	// The product's details, or null when the store doesn't sell it.
	public GoogleProductTemplate GetProductDetails(string SKU)
	{
		return products.Find(p => p.SKU == SKU);
	}
}
