using System;
using System.Collections.Generic;
using System.Reflection;
using Parse;
using Player;
using UnityEngine;
using Xunit;

// Facebook from the scene folder tests/Scenes/game: the login through the Facebook button, and the app requests
// (invites, shares, lives and bot-wave skips asked, given and received).
public class FacebookTests : GameTest
{
	const string UI = "UI Root/";
	const string Friend = "200";

	public FacebookTests()
	{
		FB.ResetForTest();
		ParseObject.ResetStoreForTest();
		ParseConfig.SetServerValuesForTest(new Dictionary<string, object>());
		ResetFriendCaches();
	}

	// FriendManager and ParseQueries keep the friends and their Parse users for the whole process.
	internal static void ResetFriendCaches()
	{
		foreach (string name in new[] { "m_FacebookFriends", "m_FriendsInCache", "m_FriendsUsersInCache" })
		{
			FieldInfo f = typeof(FriendManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Static);
			f.SetValue(null, f.FieldType == typeof(bool) ? (object)false : new Dictionary<string, FacebookFriend>());
		}
		FriendManager.FriendProfilePictures.Clear();
		ParseQueries.CachedUsersPOFromParse.Clear();
	}

	// The splash level booted and shown the login screen.
	internal ScenePlayer Boot()
	{
		ScenePlayer player = Player("game");
		player.Start();
		player.Run("frames 5");
		return player;
	}

	// Boot, then the Facebook button: the world map comes in when the login and the profile fetch succeed.
	internal ScenePlayer LogInWithFacebook()
	{
		ScenePlayer player = Boot();
		player.Run("click \"" + UI + "Login Screen/Button - Facebook\"");
		player.Run("frames 30");
		return player;
	}

	static GameObject Obj(string path)
	{
		return ScenePlayer.Find(path, false);
	}

	static string Top()
	{
		return Singleton<UIController>.Instance.GetCurrentScreen().name;
	}

	static string PopupTitle()
	{
		return Obj(UI + "Popup/Label - Pop Up Title").GetComponent<UILabel>().text;
	}

	// ---- login ----

	[Fact]
	public void FacebookButtonLogsInFetchesTheProfileAndTheWorldMapComesIn()
	{
		FB.AddFriendForTest(Friend, "Alice");

		LogInWithFacebook();

		Assert.Equal("Bodyboard_WorldMap", Application.loadedLevelName);
		Assert.Equal("World Map Interface", Top());
		Assert.Equal((int)Enumerations.ProfileType.Facebook, GameManager.Instance.ConnectedProfileType);
		Assert.Equal("Player", FacebookConnexionManager.profile["first_name"]);
		Assert.Equal("Alice", ((Dictionary<string, object>)FacebookConnexionManager.friends[0])["first_name"]);
		Assert.True(Singleton<FacebookConnexionManager>.Instance.HasPermission("user_friends"));
		Assert.False(Singleton<FacebookConnexionManager>.Instance.HasPermission("publish_actions"));
	}

	[Fact]
	public void CancelledLoginShowsThePopupAndUnlocksTheButtons()
	{
		FB.CancelNextLoginForTest();

		ScenePlayer player = LogInWithFacebook();

		Assert.Equal("mainScene_SplashLoading", Application.loadedLevelName);
		Assert.Equal("login_popup_error_title", PopupTitle());
		Assert.Equal(Color.white, Obj(UI + "Login Screen/Button - Facebook/Label").GetComponent<UILabel>().color);
		Assert.Equal(new[] { "Popup", "Login Screen" }, Array.ConvertAll(UIController.Instance.m_Screens.ToArray(), s => s.name));
	}

	[Theory]
	[InlineData(9, "Bodyboard_WorldMap")]
	[InlineData(10, "mainScene_SplashLoading")]
	public void ProfileFetchIsTriedTenTimes(int failures, string level)
	{
		FB.FailNextApiCallsForTest(failures);

		ScenePlayer player = LogInWithFacebook();

		Assert.Equal(level, Application.loadedLevelName);
		if (level == "mainScene_SplashLoading")
		{
			Assert.Equal("login_popup_error_title", PopupTitle());
			player.Run("click \"" + UI + "Popup/Buttons/Button - 2\"");
			player.Run("click \"" + UI + "Login Screen/Button - Facebook\"");
			player.Run("frames 30");
			Assert.Equal("Bodyboard_WorldMap", Application.loadedLevelName);
			Assert.NotNull(FacebookConnexionManager.profile);
		}
	}
}
