/*
 * Each test except the last walks to the world map with 500 cash and one saved transaction, "1 500
 * init". It buys through Buy on the host thread, then checks the answers, cash, lives, saved
 * transactions and analytics log. A transaction line reads type, amount, then product id.
 */
using System;
using System.Collections.Generic;
using Player;
using UnityEngine;
using Xunit;

// Spending the profile's YR cash through GameManager: quiver items, lives packs, boosters and the skip of a bot
// wave; the price check, the transaction, the analytics event, the callbacks and the money widgets.
public class YRCashTests : ShopTest
{
	// A purchase of 50 YR cash of the given kind, answering "ok", "failure" or "not enough" in answers.
	static void Buy(string kind, List<string> answers, bool withNotEnough = true)
	{
		Action ok = () => answers.Add("ok");
		Action failure = () => answers.Add("failure");
		// Without a not-enough callback, a buy that lacks cash answers "failure" instead, as the
		// second buy in the not-enough test shows.
		Action notEnough = withNotEnough ? () => answers.Add("not enough") : (Action)null;
		Host.Call(() =>
		{
			switch (kind)
			{
				// The quiver, booster and skip prices are passed in here; the lives price comes
				// from the pack id and also turns out to be 50 (500 becomes 450).
				case "quiver": GameManager.Instance.BuyQuiverItem("bodyboard_zalnonor_yr_bodyboard_bat_tail", 50, ok, failure, notEnough); break;
				case "lives": GameManager.Instance.BuyLives("lives_pack_small", ok, failure, notEnough); break;
				case "boosters": GameManager.Instance.BuyBoosters(50, ok, failure, notEnough); break;
				case "skip": GameManager.Instance.BuySkipBossRun(50, ok, failure, notEnough); break;
			}
		});
	}

	[Fact]
	public void LivesPackBoughtOnTheWorldMapIsPaidRecordedAndShownByTheMoneyWidget()
	{
		Walk();
		const string Money = WMI + "TOP LEFT/Money Widget/Label - Money Counter";
		Assert.Equal("500", Text(Money));
		List<string> answers = new List<string>();

		Buy("lives", answers);

		Assert.Equal(new List<string> { "ok" }, answers);
		Assert.Equal("450", Text(Money));
		// Lives go from 20, the value the not-enough test keeps, to 25.
		Assert.Equal(25, Profile().GetNbLives());
		// Index 1 because index 0 is the init transaction.
		Assert.Equal("3 -50 lives_pack_small", SavedTransactions()[1]);
		Assert.Contains("SendEvent: yrc_purchase_success (product_id=lives_pack_small, price_yrc=50)", Log.ToString());
	}

	[Theory]
	[InlineData("boosters", "4 -50 ", false)]
	[InlineData("skip", "5 -50 boss_skip_wave", true)]
	public void EachSpendingIsRecordedWithItsTransactionType(string kind, string transaction, bool analytics)
	{
		Walk();
		List<string> answers = new List<string>();

		Buy(kind, answers);

		Assert.Equal(new List<string> { "ok" }, answers);
		Assert.Equal(450, Profile().GetYRCash());
		Assert.Equal(new List<string> { "1 500 init", transaction }, SavedTransactions());
		Assert.Equal(analytics, Log.ToString().Contains("SendEvent: yrc_purchase_success"));
	}

	[Theory]
	[InlineData("quiver", true)]
	[InlineData("lives", true)]
	[InlineData("boosters", false)]
	[InlineData("skip", true)]
	public void NotEnoughCashChangesNothingAndAnswersNotEnough(string kind, bool analytics)
	{
		Walk();
		// Spending 451 leaves 49, one short of the 50 price, and adds a second transaction.
		Host.Call(() => GameManager.Instance.BuyBoosters(451, () => { }, () => { }));
		List<string> answers = new List<string>();

		Buy(kind, answers);
		Buy(kind, answers, false);

		Assert.Equal(new List<string> { "not enough", "failure" }, answers);
		Assert.Equal(49, Profile().GetYRCash());
		Assert.Equal(20, Profile().GetNbLives());
		Assert.Equal(2, SavedTransactions().Count);
		// Boosters log no failure event; the other kinds do.
		Assert.Equal(analytics, Log.ToString().Contains("SendEvent: yrc_purchase_failure (product_id="));
	}

	[Fact]
	public void PurchasesFailWithNoProfileOrAnUnknownPack()
	{
		List<string> answers = new List<string>();
		Player();
		// The splash scene holds only a GameManager and no profile, so the quiver purchase fails.
		Host.StartScene("mainScene_SplashLoading", () => Add<GameManager>("GameManager"));
		Buy("quiver", answers);
		Host.Reset();

		Walk();
		// An unknown pack fails and leaves the cash at 500 with only the init transaction saved.
		Host.Call(() => GameManager.Instance.BuyLives("lives_pack_huge", () => answers.Add("ok"), () => answers.Add("failure")));

		Assert.Equal(new List<string> { "failure", "failure" }, answers);
		Assert.Equal(500, Profile().GetYRCash());
		Assert.Single(SavedTransactions());
	}
}
