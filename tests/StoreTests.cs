using System;
using System.Collections.Generic;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

// The store (IAPManager) on the billing stand-in, on the platform each test sets: it sets up on the world map,
// every purchase answers unpaid, and only the test's own call makes one paid, which credits its reward.
public class StoreTests : ShopTest
{
	const string SmallPack = UI + "Buy YRD/Button - Small Pack";

	public StoreTests()
	{
		// A fresh billing service, as in a new process: nothing bound to its answers yet.
		AndroidInAppPurchaseManager.ActionProductPurchased = null;
		AndroidInAppPurchaseManager.ActionProductConsumed = null;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished = null;
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished = null;
	}

	static void OnPlatform(string platform)
	{
		Host.SetPlatform((RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform));
	}

	// The store's walk, on the given phone instead of the Android one it names.
	ScenePlayer StoreWalk(string platform)
	{
		string input = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Scenes", "game", "input-store.txt"));
		Boot().RunLines(new StringReader(input.Replace("SetPlatform Android", "SetPlatform " + platform)));
		return Scene;
	}

	static void PayForTest(string platform, string productId)
	{
		Host.Call(() =>
		{
			if (platform == "Android")
				AndroidInAppPurchaseManager.SimulatePaidPurchaseForTest(productId);
			else
				IOSInAppPurchaseManager.SimulatePaidPurchaseForTest(productId);
		});
	}

	[Theory]
	[InlineData("Android", "[IAPManager] - Product Purchase Failed")]
	[InlineData("IPhonePlayer", "[IAPManager] Transaction failed with error, description: Product not available: yrc_pack_small")]
	public void PackBoughtOnAPhoneAnswersUnpaidAndNothingIsCredited(string platform, string failure)
	{
		OnPlatform(platform);

		StoreWalk(platform).Run("frames 30");

		Assert.Contains("[IAPManager] INIT STORE: starting...", Log.ToString());
		Assert.Contains("UILabel.text = common_popup_offline_title", Log.ToString());
		Assert.Contains(failure, Log.ToString());
		Assert.Equal("Buy YRD", Top());
		Assert.True(Obj(SmallPack + "/Active").activeSelf);
		Assert.False(Obj(UI + "Loading Icon").activeSelf);
		Assert.Equal(500, Profile().GetYRCash());
		Assert.Equal(new List<string> { "1 500 init" }, SavedTransactions());
	}

	[Theory]
	[InlineData("Android", "googlePlayStore")]
	[InlineData("IPhonePlayer", "appStore")]
	public void PaidPackIsCreditedShownAndReportedToTheUnreachableBank(string platform, string bank)
	{
		OnPlatform(platform);
		Walk();

		PayForTest(platform, "yrc_pack_medium");
		Run("frames 2");

		Assert.Equal(1700, Profile().GetYRCash());
		Assert.Equal(25, Profile().GetNbLives());
		Assert.Equal("1 1200 yrc_pack_medium", SavedTransactions()[1]);
		Assert.Equal("popup_getmoreyrc_confirmation_title", PopupTitle());
		Assert.Contains("[ISCOMMUNITY] Bank Validation: Query sent to http://bank.payments.example/bank/" + bank, Log.ToString());
		Assert.Contains("[ISCOMMUNITY] Bank Validation: ERROR: Server return is null", Log.ToString());
		Assert.Contains("---- ANALYTICS ---- SENDING IAP EVENT for product: yrc_pack_medium", Log.ToString());
	}

	// The store consumes every owned purchase as it walks the inventory; each is consumed after the call, as on
	// the device, so the walk goes through them all.
	[Fact]
	public void PurchasesPaidBeforeTheStoreStartsAreAllCreditedWhenItSetsUp()
	{
		OnPlatform("Android");
		Boot();
		PayForTest("Android", "yrc_pack_small");
		PayForTest("Android", "yrc_pack_medium");

		Run("frames 5", "click \"" + UI + "Login Screen/Button - Offline\"", "frames 30");

		Assert.Equal(2200, Profile().GetYRCash());
		Assert.Equal("Popup", Top());
		Assert.DoesNotContain("[Exception]", Log.ToString());
	}

	[Fact]
	public void OnTheDesktopTheStoreDoesNotStartAndAPackClickBuysNothing()
	{
		Walk();
		Assert.Contains("[IAPManager] INIT STORE: failed: not Android or iOS!", Log.ToString());

		Host.Call(() => UIController.Instance.ShowBuyYRD());
		Run("frames 30");
		Click(SmallPack);

		Assert.True(Obj(SmallPack + "/Selected").activeSelf);
		Assert.True(Obj(UI + "Loading Icon").activeSelf);
		Assert.Equal(500, Profile().GetYRCash());
	}
}
