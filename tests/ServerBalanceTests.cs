/*
 * Each test starts with Walk and with the Facebook and Parse memory emptied by SocialTest, so the
 * store holds only what the test itself saves. Calls into the game go through Host.Call, and where
 * the game answers over frames, Run("frames n") comes before the asserts. Saved reads the store
 * directly, so each test can set what the game wrote on the server beside what it cached in
 * UserBalance or ShopOrderManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Parse;
using UnityEngine;
using Xunit;

// The YR cash balance on the server (UserBalance, through the Parse stand-in) and in its offline XML file
// (UserBalanceOffline), and the shop orders kept on the server (ShopOrder, ShopOrderHistory, ShopOrderManager).
public class ServerBalanceTests : SocialTest
{
	/// <summary>
	/// Gives the first object of the class whose key holds the value, waiting inside Host.Call on
	/// FirstAsync's Result.
	/// </summary>
	static ParseObject Saved(string className, string key, object value)
	{
		ParseObject found = null;
		Host.Call(() => found = ParseObject.GetQuery(className).WhereEqualTo(key, value).FirstAsync().Result);
		return found;
	}

	[Fact]
	public void DeviceBalanceIsMadeOnTheServerAndReadBack()
	{
		Walk();

		// Starts the device balance lookup; the 30 frames after it let its answers arrive before
		// the store is read.
		Host.Call(() => UserBalance.GetUserBalanceObjectId());
		Run("frames 30");

		ParseObject saved = Saved("UserBalance", "DeviceID", UserBalance.DeviceUniqueId);
		Assert.Equal(saved.ObjectId, UserBalance.ObjectId);
		// The version saved with the balance, 108, is the same number that ends the offline file's
		// name, userBalanceOffline108.xml.
		Assert.Equal("108", saved.Get<string>("version"));
		// A balance made for a new device starts at 500.
		Assert.Equal(500, UserBalance.CachedUserBalance.CurrentBalance);
		Assert.Equal(UserBalanceManager.s_DefaultPurchases, UserBalance.CachedUserBalance.Purchases);
		Assert.Contains("[AdManager] InitAdvertisers for user '" + saved.ObjectId + "'", Log.ToString());
	}

	[Fact]
	public void ReturningDeviceBalanceIsReadAtTheGamesStart()
	{
		Walk();
		Host.Call(() => UserBalance.GetUserBalanceObjectId());
		Run("frames 30");
		ParseObject saved = Saved("UserBalance", "DeviceID", UserBalance.DeviceUniqueId);
		// Only the server's copy is set to 800, so reading 800 from the cache later proves that
		// the balance was fetched again and not kept.
		saved["CurrentBalance"] = 800;
		Host.Call(() => saved.SaveAsync());

		// The game starts again: QuerySecondTry is true, as at its start.
		typeof(UserBalance).GetField("QuerySecondTry", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		Host.Call(() => UserBalance.GetUserBalanceObjectId());
		Run("frames 30");

		Assert.Equal(800, UserBalance.CachedUserBalance.CurrentBalance);
	}

	[Fact]
	public void FailedRefreshKeepsTheCachedBalance()
	{
		Walk();
		Host.Call(() => UserBalance.GetUserBalanceObjectId());
		Run("frames 30");

		// With the store emptied, the refresh finds nothing; the cached balance must still carry
		// the ObjectId it had before.
		ParseObject.ResetStoreForTest();
		Host.Call(() => UserBalance.UpdateUserBalanceFromParseWithoutLocking());
		Run("frames 5");

		Assert.Equal(UserBalance.ObjectId, UserBalance.CachedUserBalance.ParseObjectID);
	}

	[Fact]
	public void FacebookBalanceKeepsItsAmountWhenTheDeviceLinksToItAgain()
	{
		Walk();
		// Once logged in, the lookup makes a UniqueBalance keyed by FB.UserId instead of a device
		// balance.
		FB.Login("", null);
		Host.Call(() => UserBalance.GetUserBalanceObjectId());
		Run("frames 30");
		ParseObject unique = Saved("UniqueBalance", "FacebookID", FB.UserId);
		unique["CurrentBalance"] = 800;
		Host.Call(() => unique.SaveAsync());

		// Linking the same device again keeps the 800 and leaves LinkedDeviceIds with one entry,
		// the device's id, not a duplicate.
		Host.Call(() => UserBalance.GetUniqueBalanceObjectId());
		Run("frames 30");

		Assert.Equal(unique.ObjectId, UserBalance.ObjectId);
		Assert.Equal(800, UserBalance.CachedUserBalance.CurrentBalance);
		Assert.Equal(new List<object> { UserBalance.DeviceUniqueId }, Saved("UniqueBalance", "FacebookID", FB.UserId).Get<List<object>>("LinkedDeviceIds"));
	}

	[Fact]
	public void OfflineBalanceIsKeptInItsFileAndPaysForProductsAndLives()
	{
		Walk();
		List<string> answers = new List<string>();
		Host.Call(() =>
		{
			// The answers come in call order: the top at 200 and the lives pack are paid, then the
			// balance is spent, so the tshirt at a price of 1 is refused and the reloaded file
			// shows 0.
			UserBalanceOffline.LoadUserBalanceFromXML();
			UserBalanceOffline.TryBuyProduct("wetsuit_zalnonor_yr_top_top", 200, () => answers.Add("top"), () => answers.Add("no top"));
			UserBalanceOffline.TryBuyLives("lives_pack_small", 5, () => answers.Add("lives"), () => answers.Add("no lives"));
			UserBalanceOffline.TryBuyProduct("wetsuit_zalnonor_yr_tshirt_tshirt", 1, () => answers.Add("tshirt"), () => answers.Add("no tshirt"));
		});
		Run("frames 15");

		Assert.Equal(new List<string> { "top", "lives", "no tshirt" }, answers);
		Assert.Equal(25, Profile().GetNbLives());
		Assert.True(File.Exists(Path.Combine(DataPath, "userBalanceOffline108.xml")));
		Host.Call(() => UserBalanceOffline.LoadUserBalanceFromXML());
		Assert.Equal(0, UserBalanceOffline.OfflineUserBalance.CurrentBalance);
		Assert.True(UserBalanceOffline.IsProductPurchased("wetsuit_zalnonor_yr_top_top"));
		// The top is not a default purchase, so IsProductPurchased can only be true from the saved
		// buy.
		Assert.DoesNotContain("wetsuit_zalnonor_yr_top_top", UserBalanceManager.s_DefaultPurchases);
	}

	[Fact]
	public void OrdersSavedOnTheServerAreReadBackAsTheHistory()
	{
		Walk();
		FB.Login("", null);
		bool ready = false;

		Host.Call(() =>
		{
			ShopOrderManager.SaveShopOrderToParse(new ShopOrder(FB.UserId, "wetsuit_zalnonor_yr_top_top", "completed", DateTime.Now));
			ShopOrderManager.SaveShopOrderToParse(new ShopOrder(FB.UserId, "wetsuit_zalnonor_yr_fullsuit_fullsuit", "pending", DateTime.Now));
			// ready is checked just after Host.Call with no frames run, so the callback has to
			// come within that call.
			ShopOrderManager.GetAllPurchasesFromParse(() => ready = true);
		});

		Assert.True(ready);
		// Only the completed order counts: the pending fullsuit is saved but stays out of the
		// history.
		Assert.True(ShopOrderManager.IsProductPurchased("wetsuit_zalnonor_yr_top_top"));
		Assert.False(ShopOrderManager.IsProductPurchased("wetsuit_zalnonor_yr_fullsuit_fullsuit"));
		Assert.Equal(new List<string> { "wetsuit_zalnonor_yr_top_top" }, ShopOrderManager.CacheOrderHistory.GetPurchasedItemIds());
	}
}
