/*
 * Presses Swrve custom buttons, or starts links by hand, then checks which Highlight children are
 * active, on the booted game or on small levels laid out with Host.StartScene and Add. Tests check
 * both the way shown and that the action happens only once and only where it belongs.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Deep links from the scene folder tests/Scenes/game: a Swrve message's custom button names a level and an
// action; the level's deep link node shows the way there, then runs the action once the level is in.
public class DeepLinkTests : SocialTest
{
	const string Buttons = WMI + "BOTTOM LEFT/";

	/// <summary>
	/// These targets are static and Host.Reset leaves them as they are, so each test starts with no
	/// link.
	/// </summary>
	public DeepLinkTests()
	{
		DeepLinkManager.SceneTarget = DLScene.DLSceneType.NOT_SET;
		DeepLinkManager.CurrentTarget = DeepLinkManager.DeepLinkTarget.NONE;
	}

	/// <summary>
	/// A place is shown as the way when its Highlight child is active.
	/// </summary>
	static bool Shown(string path)
	{
		return Obj(path + "/Highlight").activeSelf;
	}

	[Fact]
	public void DeepLinkFromTheLoginShowsTheWayInThenItsActionOnTheWorldMapOnce()
	{
		Boot();
		// The link comes on the login screen, before the world map exists, so both login buttons
		// light up.
		Run("frames 5", "call SwrveComponent PressCustomButtonForTest WorldMap.show_Tricks");
		Assert.True(Shown(UI + "Login Screen/Button - Offline"));
		Assert.True(Shown(UI + "Login Screen/Button - Facebook"));

		Click(UI + "Login Screen/Button - Offline");
		Assert.True(Shown(Buttons + "Button - Tricks"));
		Assert.False(Shown(Buttons + "Button - Quiver"));

		// A second login after the splash screen shows no highlight: the action ran once.
		Host.Call(() => GameManager.Instance.ReturnToSplashscreen());
		Run("frames 5", "click \"" + UI + "Login Screen/Button - Offline\"", "frames 30");
		Assert.False(Shown(Buttons + "Button - Tricks"));
	}

	[Theory]
	[InlineData("Quiver.show_Product.wooden_bodyboard", Buttons + "Button - Quiver")]
	[InlineData("worldmap.show_tricks", Buttons + "Button - Tricks")]
	public void DeepLinkOnTheWorldMapHighlightsItsButton(string action, string highlighted)
	{
		WalkToWorldMap();

		// The action names match whatever their case, and a product after show_ still lights the
		// Quiver button.
		Run("call SwrveComponent PressCustomButtonForTest " + action);

		Assert.True(Shown(highlighted));
		// Only one of the highlights the manager keeps is active.
		Assert.Single(DeepLinkManager.Highlights.FindAll(h => h != null && h.gameObject.activeSelf));
	}

	[Fact]
	public void DeepLinkToAnotherRegionShowsTheWayOutOfTheRegionShown()
	{
		WalkToWorldMap();
		Host.Call(() =>
		{
			// The player is inside a region, so a link to another region first shows the back
			// button, not the target's pin.
			UIController.Instance.ShowRegionBackButton();
			UICameraAnimator.Instance.InRegionMap = true;
		});

		Run("call SwrveComponent PressCustomButtonForTest WorldMap.regionmap.r02_caribbean");

		Assert.True(Shown(WMI + "BOTTOM RIGHT/Region Back Button"));
		Assert.False(Obj(R02 + "Region Pin/HIGHLIGHT").activeSelf);
	}

	[Fact]
	public void DeepLinkToARegionFromTheWorldViewHighlightsItsPin()
	{
		WalkToWorldMap();
		Host.Call(() => UICameraAnimator.Instance.InRegionMap = false);

		// With the world view shown and no link pressed, the action lights the pin of
		// r01_usa_eastcoast.
		Run("call DeepLinkManager TriggerCustomAction");

		Assert.True(Obj(R01 + "Region Pin/HIGHLIGHT").activeSelf);
	}

	[Theory]
	[InlineData(true, 1)]
	[InlineData(false, 0)]
	public void InviteButtonOfAMessageInvitesOnceLoggedInToFacebook(bool facebook, int invites)
	{
		// Offline the invite waits: nothing is sent and the target stays INVITE_FRIENDS; on
		// Facebook one request goes out and the target is cleared.
		FB.AddFriendForTest("200", "Alice");
		WalkToWorldMap(facebook ? "Facebook" : "Offline");

		Run("call SwrveComponent PressCustomButtonForTest invite_friends", "frames 3");

		Assert.Equal(invites, FB.SentAppRequests.Count);
		Assert.Equal(facebook ? DeepLinkManager.DeepLinkTarget.NONE : DeepLinkManager.DeepLinkTarget.INVITE_FRIENDS, DeepLinkManager.CurrentTarget);
	}

	[Fact]
	public void DeepLinkFromTheQuiverShowsTheWayBackToTheWorldMap()
	{
		Player();
		Host.StartScene("Bodyboard_Quiver", () =>
		{
			// A bare quiver level: the node, and a back button whose highlight marks the way to
			// the world map.
			Add<DLQuiver>("Deep Link Node");
			Add<DeepLinkHighlight>("Back/Highlight").ParentedElement = DeepLinkHighlight.Element.WorldMap_To_Quiver;
		});
		// One frame runs Start before the link comes.
		Host.RunFrames(1);

		Host.Call(() => DeepLinkManager.DeepLinkStart("WorldMap.show_tricks"));

		Assert.True(Shown("Back"));
		Assert.Equal(DLScene.DLSceneType.QUIVER, DeepLinkManager.Current);
	}

	[Fact]
	public void DeepLinkInALevelWithNoNodeWaitsForTheNextLevel()
	{
		Player();
		// This gameplay level has no deep link node, so the link waits and is shown once the
		// quiver level is in.
		Host.StartScene(SceneNames.Gameplay, () => Add<Camera>("Camera"));
		Host.RunFrames(1);

		Host.Call(() => DeepLinkManager.DeepLinkStart("WorldMap.show_tricks"));
		Host.StartScene("Bodyboard_Quiver", () =>
		{
			Add<DLQuiver>("Deep Link Node");
			Add<DeepLinkHighlight>("Back/Highlight").ParentedElement = DeepLinkHighlight.Element.WorldMap_To_Quiver;
		});
		Host.RunFrames(1);

		Assert.True(Shown("Back"));
	}
}
