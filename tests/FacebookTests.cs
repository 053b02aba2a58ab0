/*
 * Each test walks from boot to the world map, either through the Facebook button or offline,
 * against FB. FB's test methods queue friends, app requests, API failures and login cancellations
 * beforehand. What the game sent is read back from FB's SentAppRequests and SentFeeds. App-request
 * tests click the world map's request badge, then check the profile, the popup and whether the
 * handled request was deleted from /me/apprequests.
 */
using System.Collections.Generic;
using Parse;
using UnityEngine;
using Xunit;

// Facebook from the scene folder tests/Scenes/game: the login through the Facebook button, and the app requests
// (invites, shares, lives and bot-wave skips asked, given and received).
public class FacebookTests : SocialTest
{
	/// <summary>
	/// This id is used both for the added friend and for the sender of queued requests, and sent
	/// requests must be addressed to it.
	/// </summary>
	const string Friend = "200";

	// ---- login ----

	[Fact]
	public void FacebookButtonLogsInFetchesTheProfileAndTheWorldMapComesIn()
	{
		FB.AddFriendForTest(Friend, "Alice");

		WalkToWorldMap("Facebook");

		Assert.Equal("Bodyboard_WorldMap", Application.loadedLevelName);
		Assert.Equal("World Map Interface", Top());
		Assert.Equal((int)Enumerations.ProfileType.Facebook, GameManager.Instance.ConnectedProfileType);
		Assert.Equal("Player", FacebookConnexionManager.profile["first_name"]);
		Assert.Equal("Alice", ((Dictionary<string, object>)FacebookConnexionManager.friends[0])["first_name"]);
		// The login asks for the friends permission but not for publish_actions.
		Assert.True(Singleton<FacebookConnexionManager>.Instance.HasPermission("user_friends"));
		Assert.False(Singleton<FacebookConnexionManager>.Instance.HasPermission("publish_actions"));
	}

	[Fact]
	public void CancelledLoginShowsThePopupAndUnlocksTheButtons()
	{
		FB.CancelNextLoginForTest();

		WalkToWorldMap("Facebook");

		// A cancelled login stays on the splash level, shows the error popup over the login screen
		// and puts the Facebook label back to white.
		Assert.Equal("mainScene_SplashLoading", Application.loadedLevelName);
		Assert.Equal("login_popup_error_title", PopupTitle());
		Assert.Equal(Color.white, Get<UILabel>(UI + "Login Screen/Button - Facebook/Label").color);
		Assert.Equal(new[] { "Popup", "Login Screen" }, Screens());
	}

	[Theory]
	[InlineData(9, "Bodyboard_WorldMap")]
	[InlineData(10, "mainScene_SplashLoading")]
	public void ProfileFetchIsTriedTenTimes(int failures, string level)
	{
		// Nine failed profile fetches still reach the world map, but ten do not, so the fetch is
		// tried ten times. After the tenth failure, the queued failures are used up, so closing
		// the popup and clicking the button again must succeed.
		FB.FailNextApiCallsForTest(failures);

		WalkToWorldMap("Facebook");

		Assert.Equal(level, Application.loadedLevelName);
		if (level == "mainScene_SplashLoading")
		{
			Assert.Equal("login_popup_error_title", PopupTitle());
			Run("click \"" + UI + "Popup/Buttons/Button - 2\"");
			Click(UI + "Login Screen/Button - Facebook");
			Assert.Equal("Bodyboard_WorldMap", Application.loadedLevelName);
			Assert.NotNull(FacebookConnexionManager.profile);
		}
	}

	[Fact]
	public void GoingBackToTheSplashAfterAFacebookLoginShowsTheLogin()
	{
		WalkToWorldMap("Facebook");
		Run("frames 90");

		Host.Call(() => GameManager.Instance.ReturnToSplashscreen());
		Run("frames 5");

		Assert.Equal("mainScene_SplashLoading", Application.loadedLevelName);
		Assert.Equal("Login Screen", Top());
	}

	[Fact]
	public void LeaderboardsLoginForTheFriendsPermissionOnlyRefreshesTheFriends()
	{
		// A Facebook session opened without the friends permission.
		Host.Call(() => FB.Login("public_profile", null));
		WalkToWorldMap("Facebook");
		Run("frames 90");
		User user = Profile();
		// The friend is added after the walk, so it can only appear through the refresh that the
		// leaderboard call triggers.
		FB.AddFriendForTest(Friend, "Alice");

		Host.Call(() => Singleton<LeaderboardGetter>.Instance.GetAllFriendScoresForSpot(1));
		Run("frames 5");

		Assert.Equal("Alice", ((Dictionary<string, object>)FacebookConnexionManager.friends[0])["first_name"]);
		// The same profile object afterwards shows that the login for the permission did not
		// replace the profile. The loading icon must be hidden again.
		Assert.Same(user, Profile());
		Assert.False(Obj(UI + "Loading Icon").activeSelf);
	}

	// ---- app requests ----

	const string Badge = WMI + "TOP RIGHT/Social Requests";

	/// <summary>
	/// The request list is queried through the callback and the count is returned at once. count
	/// stays -1 if the callback did not run, which fails any count assertion.
	/// </summary>
	static int PendingRequests()
	{
		int count = -1;
		FB.API("/me/apprequests", Facebook.HttpMethod.GET, r => count = JSONObject.Create(r.Text).GetField("data").list.Count);
		return count;
	}

	[Fact]
	public void ReceivedLifeIsAddedAndSavedAndItsRequestDeleted()
	{
		WalkToWorldMap("Facebook");
		FB.AddAppRequestForTest(Friend, "Alice", "SEND_LIFE");
		Run("frames 200");
		Assert.Equal("1", Text(Badge + "/Label - Request Count"));

		Run("click \"" + Badge + "\"");

		// One received life on top of the starting lives gives 21, read through the profile
		// attribute.
		Assert.Equal(21, int.Parse(ProfileAttribute("nb_lives")));
		Assert.Equal("social_popup_life_won_title", PopupTitle());
		Assert.Equal(0, PendingRequests());
		Run("frames 200");
		// Once the request is deleted and 200 more frames pass, the count label is hidden rather
		// than showing 0.
		Assert.False(Obj(Badge + "/Label - Request Count").activeSelf);
	}

	[Fact]
	public void RequestBadgeShowsNinePlusPastNine()
	{
		WalkToWorldMap("Facebook");
		for (int i = 0; i < 10; i++)
			FB.AddAppRequestForTest(Friend, "Alice", "SEND_LIFE");

		Run("frames 200");

		// Ten requests show as 9+, so the badge caps its number at nine.
		Assert.Equal("9+", Text(Badge + "/Label - Request Count"));
	}

	[Theory]
	[InlineData("ASK_FOR_LIFE", "social_popup_life_title", "SEND_LIFE", "YOUR_OG_LIFE_OBJECT_ID")]
	[InlineData("ASK_SKIP_BOT_WAVE", "social_popup_botwave_title", "SEND_SKIP_BOT_WAVE", "YOUR_OG_SKIP_BOT_WAVE_OBJECT_ID")]
	public void FriendsAskIsAnsweredWithAGiftToThem(string asked, string title, string given, string objectId)
	{
		WalkToWorldMap("Facebook");
		FB.AddAppRequestForTest(Friend, "Alice", asked);

		Run("click \"" + Badge + "\"");
		// The ask appears as a popup, and its request is deleted as soon as the badge is clicked,
		// before the player answers.
		Assert.Equal(title, PopupTitle());
		Assert.Equal(0, PendingRequests());
		// Popup button 3 sends the gift back to the asking friend. The request carries action Send
		// and the object id that matches the gift.
		Run("click \"" + UI + "Popup/Buttons/Button - 3\"");

		Dictionary<string, object> sent = FB.SentAppRequests[FB.SentAppRequests.Count - 1];
		Assert.Equal(new[] { Friend }, sent["to"]);
		Assert.Equal(given, sent["data"]);
		Assert.Equal("Send", sent["action_type"]);
		Assert.Equal(objectId, sent["object_id"]);
	}

	[Fact]
	public void ReceivedSkipCountsInTheCurrentCompetitionOnly()
	{
		WalkToWorldMap("Facebook");
		FB.AddAppRequestForTest(Friend, "Alice", "SEND_SKIP_BOT_WAVE");
		Run("click \"" + Badge + "\"");
		// With no competition running, the skip request is still deleted, but no popup appears and
		// the world map stays on top.
		Assert.Equal(0, PendingRequests());
		Assert.Equal("World Map Interface", Top());

		// With a competition set, a received skip adds exactly one to the bot waves counted since
		// time 10 and shows the won popup.
		Host.Call(() => Profile().CurrentCompetition = YRCompetitionUtils.CreateFullCompetition(2, 1, 10000f, 3600, 1000f, 2000f));
		int played = GameManager.Instance.CurrentCompetition.GetBotPlayedWavesSinceStartTime(10);
		FB.AddAppRequestForTest(Friend, "Alice", "SEND_SKIP_BOT_WAVE");
		Run("click \"" + Badge + "\"");

		Assert.Equal(played + 1, GameManager.Instance.CurrentCompetition.GetBotPlayedWavesSinceStartTime(10));
		Assert.Equal("social_popup_botwave_won_title", PopupTitle());
	}

	[Theory]
	[InlineData("No More Lives", "ASK_FOR_LIFE", "YOUR_OG_LIFE_OBJECT_ID")]
	[InlineData("Skip Bot Wave", "ASK_SKIP_BOT_WAVE", "YOUR_OG_SKIP_BOT_WAVE_OBJECT_ID")]
	public void AskButtonsAskEveryFriend(string screen, string data, string objectId)
	{
		FB.AddFriendForTest(Friend, "Alice");
		WalkToWorldMap("Facebook");
		// The screen is pushed directly. Its Ask Friends button asks every friend, here the single
		// one added, using AskFor and the object id for what is asked.
		Host.Call(() => Get<UIScreen>(UI + screen).PushScreen());

		Run("click \"" + UI + screen + "/Button - Ask Friends\"");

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
		WalkToWorldMap("Facebook");
		// The login's events are cleared, so only the invite and the share remain, checked in that
		// order.
		lock (ParseAnalytics.TrackedEvents)
			ParseAnalytics.TrackedEvents.Clear();

		Run("click \"" + WMI + "TOP RIGHT/Button - Invite Friends\"");
		Host.Call(() =>
		{
			// The share button sits on the success result, so a spot, a result with a score and
			// the challenge screen are set up first.
			GameManager.Instance.CurrentSpot = WorldMap.Instance.GetSpotFromID(1);
			SpotResult result = new SpotResult(1);
			result.Score = 1234;
			GameManager.Instance.SetLastSpotResult(result);
			Get<UIScreen>(UI + "Location Challenge").PushScreen();
		});
		Run("click \"" + UI + "Location Challenge/RESULT/SUCCESS/Button - Share\"");

		Assert.Equal(new[] { Friend }, FB.SentAppRequests[0]["to"]);
		Assert.Equal("social_facebook_invite_title", FB.SentAppRequests[0]["title"]);
		Assert.Equal("http://apps.facebook.com/0/?challenge_brag=" + FB.UserId, FB.SentFeeds[0]["link"]);
		Assert.Equal(new[] { "facebook_invite_sent", "facebook_share_score" },
			ParseAnalytics.TrackedEvents.FindAll(e => e.Key.StartsWith("facebook")).ConvertAll(e => e.Key));
	}

	[Fact]
	public void OfflinePlayerHasNoFacebookFeatures()
	{
		WalkToWorldMap();
		// As an offline player, the test clicks Ask Friends and Invite Friends. No request must be
		// sent, the ask button is greyed out, and a connection-required popup appears.
		Host.Call(() => Get<UIScreen>(UI + "No More Lives").PushScreen());
		Run("frames 30");

		Run("click \"" + UI + "No More Lives/Button - Ask Friends\"");
		Host.Call(() => Get<UIScreen>(UI + "No More Lives").PopScreen());
		Run("frames 30", "click \"" + WMI + "TOP RIGHT/Button - Invite Friends\"");
		Host.Call(() => Get<UIScreen>(UI + "Location Challenge").PushScreen());

		Assert.Empty(FB.SentAppRequests);
		Assert.Equal(Color.grey, Get<UISprite>(UI + "No More Lives/Button - Ask Friends/Background").color);
		Assert.Equal("Connexion Required", PopupTitle());
		// The request badge doesn't exist at all, and the share button on the result is hidden.
		Assert.Null(GameObject.Find(Badge));
		Assert.False(Obj(UI + "Location Challenge/RESULT/SUCCESS/Button - Share").activeSelf);
	}
}
