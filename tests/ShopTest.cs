using System.Collections.Generic;
using System.Xml;
using UnityEngine;

// The walks of the shop's jobs through the scene folder tests/Scenes/game, and what their tests read back.
public abstract class ShopTest : GameTest
{
	protected const string Quiver = UI + "Quiver/";
	protected const string Table = Quiver + "STORE TAB GROUP/RIGHT SIDE/STORE TAB/SUBPANEL/Table";

	protected void WalkToQuiver()
	{
		Walk();
		Click(WMI + "BOTTOM LEFT/Button - Quiver");
	}

	// The shop items listed, in their order.
	protected static List<ShopItem> Items()
	{
		List<ShopItem> items = new List<ShopItem>();
		foreach (Transform child in Obj(Table).transform)
			if (child.GetComponent<ShopItem>() != null) items.Add(child.GetComponent<ShopItem>());
		return items;
	}

	// The saved profile's transactions, each "type amount item".
	protected static List<string> SavedTransactions()
	{
		XmlDocument xml = new XmlDocument();
		xml.Load(GameConfig.GetUserXMLPath());
		List<string> found = new List<string>();
		foreach (XmlElement t in xml.GetElementsByTagName("UserTransaction"))
			found.Add(t.GetAttribute("type") + " " + t.GetAttribute("amount") + " " + t.GetAttribute("item"));
		return found;
	}
}
