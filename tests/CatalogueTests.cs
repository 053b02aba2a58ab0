/*
 * The tests walk to the world map and open its catalogue screens by clicking their buttons, then
 * read labels, sprites and active flags to check what each screen shows. Items gathers the trick
 * rows from the trick table, so a test can count them and read their selection and lock icons.
 * Profile changes are made before the walk, so the screens open with the unlocks already in place.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The catalogue screens of the world map: the tricks with their lock and region, the help pages, the keys and
// the rider tip of a spot's challenge.
public class CatalogueTests : MapScreenTest
{
	const string Tricks = UI + "Tricks/";
	const string Help = UI + "Help/";

	void OpenTricks()
	{
		Click(WMI + "BOTTOM LEFT/Button - Tricks");
		Ok("TOP LEFT");
	}

	static List<TrickItem> Items()
	{
		List<TrickItem> items = new List<TrickItem>();
		// Only children that carry a TrickItem are kept, so other objects under the table don't
		// count toward the eight tricks.
		foreach (Transform child in Obj(Tricks + "TRICK LIST GROUP/RIGHT SIDE/TRICK TAB/SUBPANEL/Table").transform)
			if (child.GetComponent<TrickItem>() != null) items.Add(child.GetComponent<TrickItem>());
		return items;
	}

	[Fact]
	public void TricksScreenListsTheTricksAndShowsTheSelectedOnesLockRegionAndSwipe()
	{
		Walk();
		OpenTricks();

		// There are eight rows. The first trick is selected, locked and shows its region's unlock
		// text, which appears here as raw localisation keys.
		Assert.Equal(8, Items().Count);
		Assert.Equal("Forward Spin", Text(Tricks + "Label - Trick Name"));
		Assert.True(Obj(Tricks + "BOTTOM LEFT/Offset/Locked").activeSelf);
		Assert.Equal("popup_tricks_main_txt_unlocked region_name_r03_usa_norcal", Text(Tricks + "BOTTOM LEFT/Offset/Locked/Label"));
		Assert.True(Obj(Tricks + "Trick Wheel/Active Zones/E").activeSelf);
		Assert.True(Items()[0].IsSelected);

		Click(Tricks + "Button - Next");
		Assert.Equal("El Rollo", Text(Tricks + "Label - Trick Name"));
		Click(Tricks + "Button - Previous");
		// From the first trick, Next then two Previous clicks wrap around to Backflip. Its SW
		// swipe zone replaces the first trick's E zone.
		Click(Tricks + "Button - Previous");
		Assert.Equal("Backflip", Text(Tricks + "Label - Trick Name"));
		Assert.True(Obj(Tricks + "Trick Wheel/Active Zones/SW").activeSelf);
		Assert.False(Obj(Tricks + "Trick Wheel/Active Zones/E").activeSelf);
		Click(Tricks + "Button - Video");
		Assert.Contains("Application.OpenURL: https://videos.example/channel/trick-tutorials", Log.ToString());
	}

	[Fact]
	public void TrickOfAnUnlockedRegionIsShownUnlocked()
	{
		// Unlocking the region before the walk shows the first trick unlocked, while the second
		// still shows the lock icon.
		Profile(user => user.UnlockRegion(Enumerations.RegionID.r03_usa_norcal));
		Walk();
		OpenTricks();

		Assert.True(Obj(Tricks + "BOTTOM LEFT/Offset/Unlocked").activeSelf);
		Assert.False(Obj(Tricks + "BOTTOM LEFT/Offset/Locked").activeSelf);
		Assert.True(Items()[0].transform.Find("Sprite - Unlocked Icon").gameObject.activeSelf);
		Assert.True(Items()[1].transform.Find("Sprite - Locked Icon").gameObject.activeSelf);
	}

	[Fact]
	public void HelpPagesFollowNextPreviousAndTheCursorsAndKeysOpenAndClose()
	{
		Walk();
		Click(WMI + "BOTTOM LEFT/Button - Help");
		Assert.Equal("help_title_1", Text(Help + "Label - Help Title"));
		// The left arrow is hidden on the first page and the right arrow on the third page. The
		// cursor jumps straight to the third page, and going left from it brings the right arrow
		// back.
		Assert.False(Obj(Help + "LEFT/Image Button").activeSelf);

		Click(Help + "RIGHT/Image Button");
		Assert.Equal("help_text_2", Text(Help + "Label - Help Text"));
		Click(Help + "CURSORS/Cursor 3");
		Assert.Equal("help_title_3", Text(Help + "Label - Help Title"));
		Assert.False(Obj(Help + "RIGHT/Image Button").activeSelf);
		Click(Help + "LEFT/Image Button");
		Assert.Equal("help_title_2", Text(Help + "Label - Help Title"));
		Assert.True(Obj(Help + "RIGHT/Image Button").activeSelf);
		// Escape and 30 frames close the help screen before the keys screen is opened from the
		// world map.
		Run("key Escape", "frames 30");

		Click(WMI + "BOTTOM LEFT/Button - Keys");
		Assert.Equal("Keys", Top());
		Click(UI + "Keys/Button - Close");
		Assert.Equal("World Map Interface", Top());
	}

	[Fact]
	public void SpotChallengeShowsItsRiderWhoseTipOpensOverIt()
	{
		Walk();
		Click(R01 + "Region Pin/Unlocked/Image Button");
		Run("frames 60");
		Ok();
		Click(R01 + "Panel/Spot 1/Unlocked/Image Button");
		Ok("TOP LEFT");
		Ok("TOP LEFT");
		// The rider name label carries a trailing space, and the tip title repeats the name with
		// that space after its prefix.
		Assert.Equal("Sam Lee Parker ", Text(UI + "Location Challenge/PRESENTATION/TIP/Label - Rider Name"));

		Click(UI + "Location Challenge/PRESENTATION/TIP/Button - Rider Tip");

		Assert.Equal("Rider Tip", Top());
		Assert.Equal("Tip from Sam Lee Parker ", Text(UI + "Rider Tip/Label - Tip Title"));
		Assert.Equal("challenge_tip_r01_01", Text(UI + "Rider Tip/Label - Tip Text"));
		// The tip screen must load a portrait texture. Closing it returns to the challenge screen
		// underneath.
		Assert.NotNull(Get<UITexture>(UI + "Rider Tip/Texture - Rider Texture").mainTexture);
		Click(UI + "Rider Tip/Button - Close");
		Assert.Equal("Location Challenge", Top());
	}
}
