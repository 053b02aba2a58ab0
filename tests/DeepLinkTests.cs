using System;
using System.Collections.Generic;
using Player;
using UnityEngine;
using Xunit;

// Deep links from the scene folder tests/Scenes/game: a Swrve message's custom button names a level and an
// action; the level's deep link node shows the way there, then runs the action once the level is in.
public class DeepLinkTests : GameTest, IDisposable
{
	const string UI = "UI Root/";
	const string Buttons = UI + "World Map Interface/BOTTOM LEFT/";

	public DeepLinkTests()
	{
		Social.Reset();
		DeepLinkManager.SceneTarget = DLScene.DLSceneType.NOT_SET;
		DeepLinkManager.CurrentTarget = DeepLinkManager.DeepLinkTarget.NONE;
	}

	void IDisposable.Dispose()
	{
		Social.Reset();
		Dispose();
	}

	static bool Shown(string path)
	{
		return ScenePlayer.Find(path + "/Highlight", false).activeSelf;
	}

	[Fact]
	public void DeepLinkFromTheLoginShowsTheWayInThenItsActionOnTheWorldMapOnce()
	{
		ScenePlayer player = Social.Boot(Player("game"));

		player.Run("call SwrveComponent PressCustomButtonForTest WorldMap.show_Tricks");
		Assert.True(Shown(UI + "Login Screen/Button - Offline"));
		Assert.True(Shown(UI + "Login Screen/Button - Facebook"));

		player.Run("click \"" + UI + "Login Screen/Button - Offline\"");
		player.Run("frames 30");
		Assert.True(Shown(Buttons + "Button - Tricks"));
		Assert.False(Shown(Buttons + "Button - Quiver"));

		Host.Call(() => GameManager.Instance.ReturnToSplashscreen());
		player.Run("frames 5");
		player.Run("click \"" + UI + "Login Screen/Button - Offline\"");
		player.Run("frames 30");
		Assert.False(Shown(Buttons + "Button - Tricks"));
	}

	[Theory]
	[InlineData("Quiver.show_Product.wooden_bodyboard", Buttons + "Button - Quiver")]
	[InlineData("worldmap.show_tricks", Buttons + "Button - Tricks")]
	public void DeepLinkOnTheWorldMapHighlightsItsButton(string action, string highlighted)
	{
		ScenePlayer player = Social.PlayOffline(Player("game"));

		player.Run("call SwrveComponent PressCustomButtonForTest " + action);

		Assert.True(Shown(highlighted));
		Assert.Single(DeepLinkManager.Highlights.FindAll(h => h != null && h.gameObject.activeSelf));
	}

	[Fact]
	public void DeepLinkToAnotherRegionShowsTheWayOutOfTheRegionShown()
	{
		ScenePlayer player = Social.PlayOffline(Player("game"));
		Host.Call(() =>
		{
			UIController.Instance.ShowRegionBackButton();
			UICameraAnimator.Instance.InRegionMap = true;
		});

		player.Run("call SwrveComponent PressCustomButtonForTest WorldMap.regionmap.r02_caribbean");

		Assert.True(Shown(UI + "World Map Interface/BOTTOM RIGHT/Region Back Button"));
		Assert.False(ScenePlayer.Find("World Map/r02_caribbean/Region Pin/HIGHLIGHT", false).activeSelf);
	}

	[Fact]
	public void DeepLinkToARegionFromTheWorldViewHighlightsItsPin()
	{
		ScenePlayer player = Social.PlayOffline(Player("game"));
		Host.Call(() => UICameraAnimator.Instance.InRegionMap = false);

		player.Run("call DeepLinkManager TriggerCustomAction");

		Assert.True(ScenePlayer.Find("World Map/r01_usa_eastcoast/Region Pin/HIGHLIGHT", false).activeSelf);
	}

	[Theory]
	[InlineData(true, 1)]
	[InlineData(false, 0)]
	public void InviteButtonOfAMessageInvitesOnceLoggedInToFacebook(bool facebook, int invites)
	{
		FB.AddFriendForTest("200", "Alice");
		ScenePlayer player = facebook ? Social.LogInWithFacebook(Player("game")) : Social.PlayOffline(Player("game"));

		player.Run("call SwrveComponent PressCustomButtonForTest invite_friends");
		player.Run("frames 3");

		Assert.Equal(invites, FB.SentAppRequests.Count);
		Assert.Equal(facebook ? DeepLinkManager.DeepLinkTarget.NONE : DeepLinkManager.DeepLinkTarget.INVITE_FRIENDS, DeepLinkManager.CurrentTarget);
	}

	[Fact]
	public void DeepLinkFromTheQuiverShowsTheWayBackToTheWorldMap()
	{
		Player();
		Host.StartScene("Bodyboard_Quiver", () =>
		{
			Add<DLQuiver>("Deep Link Node");
			Add<DeepLinkHighlight>("Back/Highlight").ParentedElement = DeepLinkHighlight.Element.WorldMap_To_Quiver;
		});
		Host.RunFrames(1);

		Host.Call(() => DeepLinkManager.DeepLinkStart("WorldMap.show_tricks"));

		Assert.True(Shown("Back"));
		Assert.Equal(DLScene.DLSceneType.QUIVER, DeepLinkManager.Current);
	}
}
