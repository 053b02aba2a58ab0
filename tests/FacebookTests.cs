using System;
using System.Collections.Generic;
using System.Reflection;
using Parse;
using Player;
using UnityEngine;
using Xunit;

// Facebook from the scene folder tests/Scenes/game: the login through the Facebook button, and the app requests
// (invites, shares, lives and bot-wave skips asked, given and received).
public class FacebookTests : GameTest, IDisposable
{
	const string UI = "UI Root/";
	const string Friend = "200";

	public FacebookTests()
	{
		Social.Reset();
	}

	// Logged out of Facebook again for the tests that follow.
	void IDisposable.Dispose()
	{
		Social.Reset();
		Dispose();
	}

	ScenePlayer Boot()
	{
		return Social.Boot(Player("game"));
	}

	ScenePlayer LogInWithFacebook()
	{
		return Social.LogInWithFacebook(Player("game"));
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

	[Fact]
	public void GoingBackToTheSplashAfterAFacebookLoginShowsTheLogin()
	{
		ScenePlayer player = LogInWithFacebook();
		player.Run("frames 90");

		Host.Call(() => GameManager.Instance.ReturnToSplashscreen());
		player.Run("frames 5");

		Assert.Equal("mainScene_SplashLoading", Application.loadedLevelName);
		Assert.Equal("Login Screen", Top());
	}

	// ---- app requests ----

	const string Badge = UI + "World Map Interface/TOP RIGHT/Social Requests";

	static int Lives()
	{
		System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
		xml.Load(GameConfig.GetUserXMLPath());
		return int.Parse(xml.DocumentElement.GetAttribute("nb_lives"));
	}

	static int PendingRequests()
	{
		int count = -1;
		FB.API("/me/apprequests", Facebook.HttpMethod.GET, r => count = JSONObject.Create(r.Text).GetField("data").list.Count);
		return count;
	}

	[Fact]
	public void ReceivedLifeIsAddedAndSavedAndItsRequestDeleted()
	{
		ScenePlayer player = LogInWithFacebook();
		FB.AddAppRequestForTest(Friend, "Alice", "SEND_LIFE");
		player.Run("frames 200");
		Assert.Equal("1", Obj(Badge + "/Label - Request Count").GetComponent<UILabel>().text);

		player.Run("click \"" + Badge + "\"");

		Assert.Equal(21, Lives());
		Assert.Equal("social_popup_life_won_title", PopupTitle());
		Assert.Equal(0, PendingRequests());
		player.Run("frames 200");
		Assert.False(Obj(Badge + "/Label - Request Count").activeSelf);
	}

	[Fact]
	public void RequestBadgeShowsNinePlusPastNine()
	{
		ScenePlayer player = LogInWithFacebook();
		for (int i = 0; i < 10; i++)
			FB.AddAppRequestForTest(Friend, "Alice", "SEND_LIFE");

		player.Run("frames 200");

		Assert.Equal("9+", Obj(Badge + "/Label - Request Count").GetComponent<UILabel>().text);
	}

	[Theory]
	[InlineData("ASK_FOR_LIFE", "social_popup_life_title", "SEND_LIFE", "YOUR_OG_LIFE_OBJECT_ID")]
	[InlineData("ASK_SKIP_BOT_WAVE", "social_popup_botwave_title", "SEND_SKIP_BOT_WAVE", "YOUR_OG_SKIP_BOT_WAVE_OBJECT_ID")]
	public void FriendsAskIsAnsweredWithAGiftToThem(string asked, string title, string given, string objectId)
	{
		ScenePlayer player = LogInWithFacebook();
		FB.AddAppRequestForTest(Friend, "Alice", asked);

		player.Run("click \"" + Badge + "\"");
		Assert.Equal(title, PopupTitle());
		Assert.Equal(0, PendingRequests());
		player.Run("click \"" + UI + "Popup/Buttons/Button - 3\"");

		Dictionary<string, object> sent = FB.SentAppRequests[FB.SentAppRequests.Count - 1];
		Assert.Equal(new[] { Friend }, sent["to"]);
		Assert.Equal(given, sent["data"]);
		Assert.Equal("Send", sent["action_type"]);
		Assert.Equal(objectId, sent["object_id"]);
	}

	[Fact]
	public void ReceivedSkipCountsInTheCurrentCompetitionOnly()
	{
		ScenePlayer player = LogInWithFacebook();
		FB.AddAppRequestForTest(Friend, "Alice", "SEND_SKIP_BOT_WAVE");
		player.Run("click \"" + Badge + "\"");
		Assert.Equal(0, PendingRequests());
		Assert.Equal("World Map Interface", Top());

		Host.Call(() => GameManager.Instance.UserProfile.CurrentCompetition = YRCompetitionUtils.CreateFullCompetition(2, 1, 10000f, 3600, 1000f, 2000f));
		int played = GameManager.Instance.CurrentCompetition.GetBotPlayedWavesSinceStartTime(10);
		FB.AddAppRequestForTest(Friend, "Alice", "SEND_SKIP_BOT_WAVE");
		player.Run("click \"" + Badge + "\"");

		Assert.Equal(played + 1, GameManager.Instance.CurrentCompetition.GetBotPlayedWavesSinceStartTime(10));
		Assert.Equal("social_popup_botwave_won_title", PopupTitle());
	}

	[Theory]
	[InlineData("No More Lives", "ASK_FOR_LIFE", "YOUR_OG_LIFE_OBJECT_ID")]
	[InlineData("Skip Bot Wave", "ASK_SKIP_BOT_WAVE", "YOUR_OG_SKIP_BOT_WAVE_OBJECT_ID")]
	public void AskButtonsAskEveryFriend(string screen, string data, string objectId)
	{
		FB.AddFriendForTest(Friend, "Alice");
		ScenePlayer player = LogInWithFacebook();
		Host.Call(() => Obj(UI + screen).GetComponent<UIScreen>().PushScreen());

		player.Run("click \"" + UI + screen + "/Button - Ask Friends\"");

		Dictionary<string, object> sent = FB.SentAppRequests[0];
		Assert.Equal(new[] { Friend }, sent["to"]);
		Assert.Equal(data, sent["data"]);
		Assert.Equal("AskFor", sent["action_type"]);
		Assert.Equal(objectId, sent["object_id"]);
	}

	[Fact]
	public void InviteAndShareGoToFacebookAndAnalytics()
	{
		FB.AddFriendForTest(Friend, "Alice");
		ScenePlayer player = LogInWithFacebook();
		lock (ParseAnalytics.TrackedEvents)
			ParseAnalytics.TrackedEvents.Clear();

		player.Run("click \"" + UI + "World Map Interface/TOP RIGHT/Button - Invite Friends\"");
		Host.Call(() =>
		{
			GameManager.Instance.CurrentSpot = WorldMap.Instance.GetSpotFromID(1);
			SpotResult result = new SpotResult(1);
			result.Score = 1234;
			GameManager.Instance.SetLastSpotResult(result);
			Obj(UI + "Location Challenge").GetComponent<UIScreen>().PushScreen();
		});
		player.Run("click \"" + UI + "Location Challenge/RESULT/SUCCESS/Button - Share\"");

		Assert.Equal(new[] { Friend }, FB.SentAppRequests[0]["to"]);
		Assert.Equal("social_facebook_invite_title", FB.SentAppRequests[0]["title"]);
		Assert.Equal("http://apps.facebook.com/0/?challenge_brag=" + FB.UserId, FB.SentFeeds[0]["link"]);
		Assert.Equal(new[] { "facebook_invite_sent", "facebook_share_score" },
			ParseAnalytics.TrackedEvents.FindAll(e => e.Key.StartsWith("facebook")).ConvertAll(e => e.Key));
	}

	[Fact]
	public void OfflinePlayerHasNoFacebookFeatures()
	{
		ScenePlayer player = Boot();
		player.Run("click \"" + UI + "Login Screen/Button - Offline\"");
		player.Run("frames 30");
		MapScreenTest.ReadTheTutorials();
		Host.Call(() => Obj(UI + "No More Lives").GetComponent<UIScreen>().PushScreen());
		player.Run("frames 30");

		player.Run("click \"" + UI + "No More Lives/Button - Ask Friends\"");
		Host.Call(() => Obj(UI + "No More Lives").GetComponent<UIScreen>().PopScreen());
		player.Run("frames 30");
		player.Run("click \"" + UI + "World Map Interface/TOP RIGHT/Button - Invite Friends\"");
		Host.Call(() => Obj(UI + "Location Challenge").GetComponent<UIScreen>().PushScreen());

		Assert.Empty(FB.SentAppRequests);
		Assert.Equal(Color.grey, Obj(UI + "No More Lives/Button - Ask Friends/Background").GetComponent<UISprite>().color);
		Assert.Equal("Connexion Required", PopupTitle());
		Assert.Null(GameObject.Find(Badge));
		Assert.False(Obj(UI + "Location Challenge/RESULT/SUCCESS/Button - Share").activeSelf);
	}
}

// The steps the Facebook, friends and analytics tests share.
static class Social
{
	public const string LocalUser = "100000000000001";

	// The services' memory and the game's friend caches, which last as long as the process.
	public static void Reset()
	{
		FB.ResetForTest();
		ParseObject.ResetStoreForTest();
		ParseConfig.SetServerValuesForTest(new Dictionary<string, object>());
		foreach (string name in new[] { "m_FacebookFriends", "m_FriendsInCache", "m_FriendsUsersInCache" })
		{
			FieldInfo f = typeof(FriendManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Static);
			f.SetValue(null, f.FieldType == typeof(bool) ? (object)false : new Dictionary<string, FacebookFriend>());
		}
		FriendManager.FriendProfilePictures.Clear();
		ParseQueries.CachedUsersPOFromParse.Clear();
	}

	// The splash level booted and showing the login screen.
	public static ScenePlayer Boot(ScenePlayer player)
	{
		player.Start();
		player.Run("frames 5");
		return player;
	}

	// Boot, then the Facebook button: the world map comes in once the login and the profile fetch succeed.
	public static ScenePlayer LogInWithFacebook(ScenePlayer player)
	{
		Boot(player);
		player.Run("click \"UI Root/Login Screen/Button - Facebook\"");
		player.Run("frames 30");
		MapScreenTest.ReadTheTutorials();
		return player;
	}

	// Boot, then the offline button.
	public static ScenePlayer PlayOffline(ScenePlayer player)
	{
		Boot(player);
		player.Run("click \"UI Root/Login Screen/Button - Offline\"");
		player.Run("frames 30");
		MapScreenTest.ReadTheTutorials();
		return player;
	}
}
