// Stand-in for Stan's Assets Android Native's AndroidInventory (what Google Play billing reports as owned and
// on sale): the purchases owned; the stand-in store sells no product.
using System.Collections.Generic;

public class AndroidInventory
{
	public List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();

	// The product's details: none, as the store sells nothing.
	public GoogleProductTemplate GetProductDetails(string SKU)
	{
		return null;
	}
}
