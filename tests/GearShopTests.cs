/*
 * Each test reaches the quiver, then reads the shop through Listed, which turns each shown item
 * into "product id" plus a badge: the price text, or Free, Owned or Equipped. The tests compare
 * these listings with the product order and the server overrides, and check the rider's shown
 * parts, the profile's cash and items, the saved transactions and the log lines for the buy, wear
 * and failure paths.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The gear shop of the quiver level: products from Resources/Default_ProductsJSON and the server's overrides,
// the categories and their items, the preview on the rider, buying with YR cash, wearing and the way back.
public class GearShopTests : ShopTest
{
	/// <summary>
	/// A top bought in the walk test and listed first among the tops at 100.
	/// </summary>
	const string TopItem = "wetsuit_zalnonor_yr_top_top";

	/// <summary>
	/// The four badge children are tried in order and the first active one wins. The normal badge
	/// gives its price label, e.g. "300"; the others drop their 14-letter "Price Display " prefix,
	/// giving "Free", "Owned" or "Equipped". Null when none is active.
	/// </summary>
	static string Badge(ShopItem item)
	{
		foreach (string badge in new[] { "Price Display Normal", "Price Display Free", "Price Display Owned", "Price Display Equipped" })
			if (item.transform.Find(badge).gameObject.activeSelf)
				return badge == "Price Display Normal" ? item.transform.Find(badge + "/Label - Price").GetComponent<UILabel>().text : badge.Substring(14);
		return null;
	}

	static List<string> Listed()
	{
		return Items().ConvertAll(i => i.ShopProduct.Id + " " + Badge(i));
	}

	[Fact]
	public void ShopWalkReachesTheDeepLinkWelcomesOnceBuysWearsAndTakesOffATopThenOpensTheBuyScreenWhenCashIsShort()
	{
		Walk("input-quiver.txt");

		// The walk in input-quiver.txt ends back on the world map.
		Assert.Equal("Bodyboard_WorldMap", Application.loadedLevelName);
		Assert.Contains("Button - Quiver/Highlight GameObject.activeSelf = True", Log.ToString());
		Assert.False(Obj(WMI + "BOTTOM LEFT/Button - Quiver/Highlight").activeSelf);
		Assert.Contains("Label - Text UILabel.text = tutorial_shop_welcome_1", Log.ToString());
		Assert.Contains("Won't show again : shop_welcome", Log.ToString());
		Assert.Contains("SendEvent: nav_moreyrc_show", Log.ToString());
		// The cash starts at 500, as the failed-buy test shows; after the top at 100 it is 400 on
		// screen and in the saved profile.
		Assert.Equal("400", Text(WMI + "TOP LEFT/Money Widget/Label - Money Counter"));
		User saved = null;
		Host.Call(() => saved = User.CreateFromXML());
		Assert.Equal(400, saved.GetYRCash());
		Assert.True(saved.IsQuiverItemOwned(TopItem));
		Assert.False(saved.IsQuiverItemUsed(TopItem));
		Assert.False(saved.IsQuiverItemOwned("wetsuit_zalnonor_yr_fullsuit_fullsuit"));
		// The second saved transaction is the top's purchase: its entry holds the cash change,
		// -100, and the product id.
		Assert.Equal("2 -100 " + TopItem, SavedTransactions()[1]);
	}

	[Fact]
	public void CategoriesListTheirItemsByOrderWithPriceOwnedAndWornBadges()
	{
		WalkToQuiver();
		Run("frames 30");

		Assert.Equal("shop_category_bodyboard", Text(Quiver + "STORE TAB GROUP/TOP RIGHT/Label - Top Title"));
		// The bodyboard category opens first; its items come in product order, and the worn board
		// shows Equipped instead of a price.
		Assert.Equal(new List<string> { "bodyboard_zalnonor_yr_bodyboard_crescent_tail Equipped",
			"bodyboard_zalnonor_yr_bodyboard_bat_tail 300", "bodyboard_zalnonor_pro_bodyboard_bat_tail 900" }, Listed());

		Click(UI + "Part Selectors/Tops", 60);
		Assert.Equal("shop_category_tops", Text(Quiver + "STORE TAB GROUP/TOP RIGHT/Label - Top Title"));
		Assert.Equal("3", Text(Quiver + "STORE TAB GROUP/TOP RIGHT/Label - Item Count"));
		Assert.Equal(new List<string> { TopItem + " 100", "wetsuit_zalnonor_yr_top_top_longsleeve 120",
			"wetsuit_zalnonor_yr_tshirt_tshirt Owned" }, Listed());
	}

	[Fact]
	public void ServerPricesAndOrderOverrideTheFileAndOrderMinus99HidesAProduct()
	{
		Walk();
		Swrve.ResourceManager.SwrveResourceManager resources = SwrveComponent.Instance.SDK.ResourceManager;
		// These overrides are set after the walk but before the quiver opens. A price of 0 shows
		// the bat tail as Free, and a weight of 0 moves it above the crescent tail.
		resources.AddResourceForTest("bodyboard_zalnonor_yr_bodyboard_bat_tail", new Dictionary<string, string> { { "price", "0" }, { "weight", "0" } });
		// A weight of -99 takes the pro bat tail off the list.
		resources.AddResourceForTest("bodyboard_zalnonor_pro_bodyboard_bat_tail", new Dictionary<string, string> { { "weight", "-99" } });

		Click(WMI + "BOTTOM LEFT/Button - Quiver", 60);

		Assert.Equal(new List<string> { "bodyboard_zalnonor_yr_bodyboard_bat_tail Free",
			"bodyboard_zalnonor_yr_bodyboard_crescent_tail Equipped" }, Listed());
	}

	[Fact]
	public void SelectedItemIsShownOnTheRiderWithoutBeingWorn()
	{
		WalkToQuiver();
		Assert.True(Obj("Rider/Boardshort").activeSelf);
		Assert.False(Obj("Rider/Tshirt").activeSelf);

		Click(UI + "Part Selectors/Tops");
		// Index 2 among the tops is the tshirt and index 0 is the top, in the order the category
		// test lists them.
		Host.Call(() => Items()[2].OnClick());
		Assert.True(Obj("Rider/Tshirt").activeSelf);
		Host.Call(() => Items()[0].OnClick());
		Assert.False(Obj("Rider/Boardshort").activeSelf);

		Assert.False(Profile().IsQuiverItemUsed("wetsuit_zalnonor_yr_tshirt_tshirt"));
		// Previewing changes only the rider shown; the profile still wears the boardshort and not
		// the tshirt.
		Assert.True(Profile().IsQuiverItemUsed("wetsuit_zalnonor_yr_boardshort_boardshort"));
	}

	[Fact]
	public void BuyingAnItemAlreadyOwnedFailsWithItsPopupAndCostsNothing()
	{
		WalkToQuiver();
		// Nothing is selected yet, so the first buy only logs.
		Host.Call(() => QuiverManager.Instance.TryBuySelectedProduct());
		Assert.Contains("[QuiverManager] No selected product to buy", Log.ToString());

		Host.Call(() =>
		{
			// Item 0 of the default bodyboard category is the board already worn. Buying it raises
			// the error popup, leaves the cash at 500 and saves no new transaction.
			Items()[0].OnClick();
			QuiverManager.Instance.TryBuySelectedProduct();
		});

		Assert.Equal("shop_popup_error_title", PopupTitle());
		Assert.Equal(500, Profile().GetYRCash());
		Assert.Single(SavedTransactions());
		Assert.False(Obj(Quiver + "STORE TAB GROUP/TOP RIGHT/Loading Icon").activeSelf);
	}

	[Fact]
	public void PartSelectorsFollowTheRiderAndTheirDragTurnsIt()
	{
		WalkToQuiver();
		Transform board = Obj("Rider/Board").transform;
		Camera ui = Get<Camera>(UI + "Camera");
		// The board's world position goes to screen coordinates through the main camera, then back
		// into the UI camera's world, with z set to 0, where its selector must sit.
		Vector3 expected = ui.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(board.position));
		Assert.Equal(new Vector3(expected.x, expected.y, 0f), Obj(UI + "Part Selectors/Board").transform.position);

		Run("send \"" + UI + "Part Selectors/Board\" OnDrag 40,0");

		// After a 40-pixel horizontal drag, the rider's yaw reads 340 degrees, to 3 decimal
		// places.
		Assert.Equal(340f, Obj("Rider").transform.eulerAngles.y, 3);
	}

	[Fact]
	public void UnreadableProductsFileLeavesTheShopEmpty()
	{
		// An empty products file makes the JSON read fail. The shop then opens with no items and
		// stays the top screen.
		Host.RegisterAsset("Default_ProductsJSON", new TextAsset());

		WalkToQuiver();

		Assert.Contains("[ShopProduct] GetShopProductsFromJSON : The process failed", Log.ToString());
		Assert.Contains("[QuiverManager] No product in category : bodyboard", Log.ToString());
		Assert.Empty(Items());
		Assert.Equal("Quiver", Top());
	}
}
