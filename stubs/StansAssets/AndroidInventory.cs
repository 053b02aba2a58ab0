// Stand-in for Stan's Assets Android Native's AndroidInventory (what Google Play billing reports as owned and
// on sale): the purchases owned (read-only); the stand-in store sells no product.
using System.Collections.Generic;

public class AndroidInventory
{
	readonly List<GooglePurchaseTemplate> m_Purchases = new List<GooglePurchaseTemplate>();
	public List<GooglePurchaseTemplate> purchases { get { return m_Purchases; } }

	// The product's details: none, as the store sells nothing.
	public GoogleProductTemplate GetProductDetails(string SKU)
	{
		return null;
	}
}
