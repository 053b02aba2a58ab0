/*
 * Each test builds a profile, then either walks to the first spot's challenge screen or goes
 * straight into a gameplay level. It then checks the booster UI, the cash and the rider. OpenSpot
 * and BalanceAfter hold the shared setup. BalanceAfter resets the host on every call, so runs with
 * and without a booster can be compared in one test.
 */
using UnityEngine;
using Xunit;

// Boosters: the catalogue of Resources/Default_Boosters, their selection on a spot's challenge screen, the
// purchase when play starts, and what they change in the run.
public class BoosterTests : GameplayTest
{
	const string Boosters = UI + "Location Challenge/BOOSTERS/";

	// The first spot's challenge screen, for a profile that opened spot 104 (the tube boosters) and has the cash.
	void OpenSpot(int cash = 500)
	{
		Profile(user =>
		{
			user.UnlockSpot(1);
			user.UnlockSpot(2);
			user.UnlockSpot(104);
			// Cash is lowered by 500 minus the wanted amount, which relies on the profile starting
			// with 500. The default removes nothing, and OpenSpot(40) removes 460. The 450 left
			// after a 50 purchase below confirms the 500 start.
			user.RemoveYRCash(500 - cash);
		});
		Walk();
		Click(R01 + "Region Pin/Unlocked/Image Button");
		Run("frames 60");
		Click(R01 + "Panel/Spot 1/Unlocked/Image Button");
		Assert.Equal("Location Challenge", Top());
	}

	[Fact]
	public void SelectedBoostersArePaidWhenPlayStartsAndHelpTheRider()
	{
		OpenSpot();
		// Two clicks on the tube group select its max level, priced 50; one click gives the 30
		// level checked in the next test.
		Click(Boosters + "Tube");
		Click(Boosters + "Tube");
		Assert.Equal("50", Text(Boosters + "Tube Detail/Price/Label - Booster Price"));
		Assert.Equal("booster_tube_max", Get<UISprite>(Boosters + "Tube/Sprite - Booster").spriteName);
		Assert.Equal("-50", Text(Boosters + "Cost/Label - Total"));
		Click(Boosters + "Trick");
		// The trick booster is unavailable on this spot, so its detail shows UNAVAILABLE and hides
		// the price.
		Assert.True(Obj(Boosters + "Trick Detail/UNAVAILABLE").activeSelf);
		Assert.False(Obj(Boosters + "Trick Detail/Price").activeSelf);

		Click(UI + "Location Challenge/PRESENTATION/Button - Play");
		Run("frames 60");

		Assert.Equal(SceneNames.Gameplay, Application.loadedLevelName);
		// The 50 is taken only once play starts, leaving 500 minus 50, which is 450.
		Assert.Equal(450, Profile().GetYRCash());
		Assert.Equal(50f, GameplayManager.Instance.gameplayBoosters.BOOST_TUBE);
		Assert.True(Obj("GameplayManager/HUD/Boosters/Tube/Max").activeInHierarchy);
		Assert.False(Obj("GameplayManager/HUD/Boosters/Trick").activeSelf);
		Run("key RightArrow", "frames 70");
		// Holding S drives the rider into the tube area. One more S press there must set the tube
		// icon's scale tween running.
		RunUntil(() => Rider.currentArea == YRWaveArea.TUBE_AREA, 300, "S");
		Run("key S");
		Assert.True(Get<TweenScale>("GameplayManager/HUD/Boosters/Tube").enabled);
	}

	[Fact]
	public void GroupCyclesFromNoneToEachLevelAndBackAndTheCostFollows()
	{
		OpenSpot();
		Assert.False(Obj(Boosters + "Cost").activeSelf);

		Click(Boosters + "Tube");
		Assert.Equal("-30", Text(Boosters + "Cost/Label - Total"));
		Assert.False(Obj(Boosters + "Tube/Label - ++").activeSelf);
		Click(Boosters + "Tube");
		Assert.True(Obj(Boosters + "Tube/Label - ++").activeSelf);
		// A third click wraps from the max level back to none. That empties the selection, hides
		// the cost and resets the sprite.
		Click(Boosters + "Tube");

		Assert.Empty(BoosterManager.CurrentlySelectedBoosters);
		Assert.False(Obj(Boosters + "Cost").activeSelf);
		Assert.False(Obj(Boosters + "Tube Detail/Price").activeSelf);
		Assert.Equal("booster_none", Get<UISprite>(Boosters + "Tube/Sprite - Booster").spriteName);
	}

	[Fact]
	public void BoostersThatCostMoreThanTheCashAskToBuyYRCashAndPlayWaits()
	{
		OpenSpot(40);
		Click(Boosters + "Tube");
		Click(Boosters + "Tube");

		Click(UI + "Location Challenge/PRESENTATION/Button - Play");

		// With 40 cash against a 50 cost, Play stops at the need-cash popup. No cash is taken and
		// the world map stays loaded. The popup's third button opens the cash shop.
		Assert.Equal("popup_buylives_needcash_title", PopupTitle());
		Assert.Equal(40, Profile().GetYRCash());
		Assert.Equal(SceneNames.WorldMap, Application.loadedLevelName);
		Click(UI + "Popup/Buttons/Button - 3");
		Assert.Equal("Buy YRD", Top());
	}

	// The rider's balance on the gameplay level of a spot, with the booster bought or not, after a ride into the
	// tube or after a trick.
	float BalanceAfter(bool tube, string boosterId)
	{
		// Reset comes first so that each call starts from a fresh host and the two balances in one
		// test share no state.
		Host.Reset();
		StartLevel(m =>
		{
			Add<SwrveComponent>("GameManager");
			// A null id runs without a booster and gives the baseline balance.
			if (boosterId != null) GameManager.Instance.ActiveBoosters.Add(BoosterManager.GetBoosterFromId(boosterId));
		});
		Run("set AppParams AppParams ignoreLockedTricks true", "frames 30", "key RightArrow", "frames 70");
		if (tube)
		{
			RunUntil(() => Rider.currentArea == YRWaveArea.TUBE_AREA, 300, "S");
			Run("key S 90");
		}
		else
			Run("key E", "frames 1", "key R", "frames 1");
		return Rider.__balance;
	}

	[Theory]
	[InlineData(true, "boost_tube_max")]
	[InlineData(false, "boost_trick_max")]
	public void BoosterCutsTheBalanceLostInTheTubeOrOnATrick(bool tube, string boosterId)
	{
		float without = BalanceAfter(tube, null);
		float with = BalanceAfter(tube, boosterId);

		// The booster must keep more than 10 extra balance; on failure the message prints both
		// values.
		Assert.True(with > without + 10f, with + " against " + without);
	}
}
