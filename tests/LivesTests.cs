/*
 * Each test sets up the returning player's profile through Profile(change) before the walk, then
 * reads the lives widget, the screens on the stack and the profile. Lives and cash are checked
 * after a pack is bought or refused, and after the lives earned while away or during the
 * countdown. LifeManager's interval and maximum are statics; the test that changes them sets them
 * back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Lives on the world map: LifeManager's interval and maximum, the lives earned while away and the countdown,
// the lives widget, and the screens that sell lives packs for YR cash.
public class LivesTests : MapScreenTest
{
	const string Widget = WMI + "TOP LEFT/Lives Widget/";

	// The seconds the widget's timer shows, "m:ss".
	static int Timer()
	{
		// "m:ss" to seconds: "0:58" gives 58, "1:40" gives 100.
		string[] parts = Text(Widget + "Label - Lives Timer").Split(':');
		return int.Parse(parts[0]) * 60 + int.Parse(parts[1]);
	}

	void OpenBuyLives()
	{
		Click(Widget + "Image Button - Plus");
		Assert.Equal("No More Lives", Top());
		Ok("TOP LEFT");
		Click(UI + "No More Lives/Button - Buy Lives");
	}

	[Fact]
	public void PackBoughtFromTheLivesWidgetAddsItsLivesForItsPrice()
	{
		Walk();
		// A beginner starts at 20 lives, the maximum, so the timer shows the max text instead of a
		// time.
		Assert.Equal("20", Text(Widget + "Label - Lives Count"));
		Assert.Equal("worldmap_lives_txt_max", Text(Widget + "Label - Lives Timer"));

		OpenBuyLives();
		Assert.Equal("Buy Lives", Top());
		Click(UI + "Buy Lives/Button - Small Pack");

		Assert.Equal("popup_buylives_confirmation_title", PopupTitle());
		Click(UI + "Popup/Buttons/Button - 2");
		Assert.Equal("Buy Lives", Top());
		// The small pack takes lives from 20 to 25 and cash from 500 to 450.
		Assert.Equal(25, Profile().GetNbLives());
		Assert.Equal(450, Profile().GetYRCash());
		Assert.True(Obj(UI + "Buy Lives/Button - Small Pack/Active").activeSelf);
	}

	[Fact]
	public void PackThatCostsMoreThanTheCashAsksToBuyYRCashInstead()
	{
		// Cash left is 40, below the pack's 50.
		Profile(user => user.RemoveYRCash(460));
		Walk();
		OpenBuyLives();

		Click(UI + "Buy Lives/Button - Small Pack");
		Assert.Equal("popup_buylives_needcash_title", PopupTitle());
		Click(UI + "Popup/Buttons/Button - 3");

		Assert.Equal(new[] { "Buy YRD", "World Map Interface" }, Screens());
		Assert.Equal(20, Profile().GetNbLives());
		// Leaving for the YR cash screen changes neither lives nor cash.
		Assert.Equal(40, Profile().GetYRCash());
		Assert.True(Obj(UI + "Buy Lives/Button - Small Pack/Active").activeSelf);
	}

	// Away for 140 s at 100 s a life: one life earned, the next in 60 s.
	[Fact]
	public void LivesEarnedWhileAwayAreGivenThenTheCountdownGivesTheNextUpToTheMaximum()
	{
		Profile(user =>
		{
			// From 20 lives to 18. The 140 s away at 100 s a life give one life, 19, and leave 60
			// s to the next.
			user.RemoveLives(2);
			user.SetTimeSinceLastLifeManually(DateTime.Now.AddSeconds(-140));
		});
		Walk();
		Assert.Equal("19", Text(Widget + "Label - Lives Count"));
		int timer = Timer();
		// The range leaves room for the seconds that pass before the read.
		Assert.InRange(timer, 57, 60);

		Run("frames 60");
		Assert.Equal(timer - 1, Timer());
		// timer * 60 frames is the countdown's seconds at 60 frames a second, after which the
		// count is back at the maximum of 20.
		Run("frames " + timer * 60);
		Assert.Equal("20", Text(Widget + "Label - Lives Count"));
		Assert.Equal("worldmap_lives_txt_max", Text(Widget + "Label - Lives Timer"));
	}

	[Fact]
	public void SwrveResourceSetsTheIntervalAndTheMaximum()
	{
		try
		{
			Walk(atStart: () => SwrveComponent.Instance.SDK.ResourceManager.AddResourceForTest("life_manager",
				new Dictionary<string, string> { { "TIME_BETWEEN_LIVES", "30" }, { "MAX_LIVES", "25" } }));
			// With a 30 s interval the first timer reads at most 30.
			Assert.InRange(Timer(), 28, 30);

			// 1900 frames is about 31.7 s, one interval: 20 lives become 21, now below the new
			// maximum of 25.
			Run("frames 1900");
			Assert.Equal("21", Text(Widget + "Label - Lives Count"));
		}
		finally
		{
			// The statics outlive the test, so the defaults of 100 s and 20 lives are set back
			// even when an assertion fails.
			LifeManager.LifeEveryXSeconds = 100;
			LifeManager.MaximumNumberOfLives = 20;
		}
	}

	[Fact]
	public void SpotWithNoLifeLeftOpensTheNoMoreLivesScreen()
	{
		// Zero lives: choosing spot 1 of region 1 opens No More Lives instead of the spot.
		Profile(user => user.RemoveLives(20));
		Walk();
		Click(R01 + "Region Pin/Unlocked/Image Button");
		Run("frames 60");
		Ok();

		Click(R01 + "Panel/Spot 1/Unlocked/Image Button");

		Assert.Equal("No More Lives", Top());
		Assert.Equal("0", Text(Widget + "Label - Lives Count"));
	}
}
