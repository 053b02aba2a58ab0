/*
 * Each test registers Facebook friends and saves their server records through SaveUser before
 * logging in with Facebook, so the records exist when the world map loads. Ninety frames then pass
 * before the test reads the world map's friend miniatures, the rows of a spot's leaderboard, or
 * the score lines in the log. SpotPath and Miniature turn spot ids and region paths into the
 * object paths those reads need.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Parse;
using UnityEngine;
using Xunit;

// Friends from the scene folder tests/Scenes/game: their progress read from Parse, their markers on the world
// map's regions and spots, and the leaderboard of a spot.
public class FriendsTests : SocialTest
{
	/// <summary>
	/// Prefix for the leaderboard's buttons, labels and row grid, appended to their names below.
	/// </summary>
	const string Leaderboard = UI + "Leaderboard/Leaderboard/MOVING PARTS/";

	// A friend's user on the server: their user id, the last region and spot unlocked, and their progression
	// (the regions unlocked and a result per spot: score and stars). No progression when results is null.
	static void SaveUser(string facebookId, int lastRegion, int lastSpot, params int[][] results)
	{
		ParseObject user = new ParseObject("User");
		user["facebookId"] = facebookId;
		// The same "u" + facebookId id is written on each SpotResult below; the score lines in the
		// log show it, e.g. "User u300" for facebookId "300".
		user["UserID"] = "u" + facebookId;
		user["LastUnlockedRegionID"] = lastRegion;
		user["LastUnlockedSpotID"] = lastSpot;
		// A bare null argument fills the params array itself with null, as for Bob's call with
		// null: the user is saved with no Progression at all.
		if (results != null)
		{
			Dictionary<string, object> spotResults = new Dictionary<string, object>();
			// Each r is read as { spot id, score, stars }, e.g. { 101, 3000, 2 }.
			foreach (int[] r in results)
			{
				ParseObject result = new ParseObject("SpotResult");
				result["SpotID"] = r[0];
				result["Score"] = r[1];
				result["Stars"] = r[2];
				result["UserID"] = "u" + facebookId;
				for (int i = 0; i < 5; i++)
					result["Challenge" + i] = false;
				// Each result is saved before it goes into the dictionary, so the Progression
				// refers to results already stored.
				result.SaveAsync().Wait();
				// Keyed by the spot id as text, e.g. "101".
				spotResults[r[0].ToString()] = result;
			}
			ParseObject progression = new ParseObject("Progression");
			// Every friend gets the same two regions whatever lastRegion is; only
			// LastUnlockedRegionID changes with it.
			progression["Regions"] = new List<object> { "r01_usa_eastcoast", "r02_caribbean" };
			progression["LastUnlockedRegionID"] = lastRegion;
			progression["SpotResults"] = spotResults;
			progression.SaveAsync().Wait();
			user["Progression"] = progression;
		}
		user.SaveAsync().Wait();
	}

	static FriendRegionMiniature Miniature(string path, int n)
	{
		return Get<FriendRegionMiniature>(path + "Friend Miniatures/Friend Miniature " + n);
	}

	/// <summary>
	/// Builds the spot's path from the scene root by walking up its parents, e.g. "World
	/// Map/r02_caribbean/Panel/Spot 1/", and ends it with a slash so Miniature can append to it.
	/// </summary>
	static string SpotPath(int spotId)
	{
		Transform t = WorldMap.Instance.GetSpotFromID(spotId).transform;
		string path = t.name;
		for (t = t.parent; t != null; t = t.parent)
			path = t.name + "/" + path;
		return path + "/";
	}

	[Fact]
	public void FriendsMarkersShowOnTheirLastRegionAndSpotWithTheirPicture()
	{
		string picture = Path.Combine(DataPath, "200.png");
		// An empty file is enough here: the test checks only that the texture's name is the file
		// name, "200.png".
		File.WriteAllBytes(picture, new byte[0]);
		FB.AddFriendForTest("200", "Alice", "file://" + picture);
		SaveUser("200", 2, 101, new[] { 101, 3000, 2 });

		WalkToWorldMap("Facebook");
		// Ninety frames, a second and a half at the 60 frames a second that Click's default
		// assumes, for the friends to load.
		Run("frames 90");

		// Alice's last region is 2, so her marker is the first miniature on the r02 pin and the
		// second stays unset.
		Assert.True(Miniature(R02 + "Region Pin/", 1).IsSet);
		Assert.False(Miniature(R02 + "Region Pin/", 2).IsSet);
		Assert.True(Miniature(SpotPath(101), 1).IsSet);
		Assert.Equal("200.png", Get<UITexture>(R02 + "Region Pin/Friend Miniatures/Friend Miniature 1/Texture - Picture").mainTexture.name);
		Assert.True(Obj(R02 + "Region Pin/Friend Miniatures/Friend Miniature 1/Sprite - Cadre").activeSelf);
		Assert.False(Obj(UI + "Loading Icon").activeSelf);
	}

	[Fact]
	public void FriendWithNoProgressionOrNoUserDoesNotHoldTheOthersBack()
	{
		FB.AddFriendForTest("200", "Alice");
		FB.AddFriendForTest("300", "Bob");
		FB.AddFriendForTest("400", "Carl");
		// Bob has a user but no progression, and Carl has no user at all; Alice's marker must
		// still show.
		SaveUser("200", 2, 101, new[] { 101, 3000, 2 });
		SaveUser("300", 1, 3, null);

		WalkToWorldMap("Facebook");
		Run("frames 90");

		Assert.True(FriendManager.Ready);
		Assert.True(Miniature(R02 + "Region Pin/", 1).IsSet);
		// Bob's marker sits on region 1, his LastUnlockedRegionID.
		Assert.True(Miniature(R01 + "Region Pin/", 1).IsSet);
		Assert.False(Miniature(R01 + "Region Pin/", 2).IsSet);
		Assert.False(Obj(UI + "Loading Icon").activeSelf);
	}

	[Fact]
	public void LeaderboardRanksTheFriendsWithStarsOnTheSpot()
	{
		FB.AddFriendForTest("200", "Alice");
		FB.AddFriendForTest("300", "Bob");
		FB.AddFriendForTest("400", "Carl");
		FB.AddFriendForTest("500", "Dana");
		SaveUser("200", 2, 101, new[] { 101, 5000, 2 });
		SaveUser("300", 2, 101, new[] { 101, 9000, 3 });
		SaveUser("400", 2, 101, new[] { 101, 1000, 1 });
		// Dana's only result is on spot 100, so she has nothing on spot 101.
		SaveUser("500", 2, 100, new[] { 100, 9000, 3 });
		// The local player's stored result on 101 is 0 score and 0 stars; the profile change below
		// gives the 7000 that the row shows.
		SaveUser(LocalUser, 2, 101, new[] { 101, 0, 0 });
		WalkToWorldMap("Facebook");
		Run("frames 90");
		Host.Call(() =>
		{
			SpotResult mine = new SpotResult(101);
			mine.Score = 7000;
			mine.Stars = 2;
			Profile().SetSpotResult(Enumerations.RegionID.r02_caribbean, 101, mine);
			Get<UIScreenLeaderboard>(UI + "Leaderboard").ShowLeaderBoardAt(Obj(UI + "Location Challenge/LEADERBOARD X MARKER").transform, WorldMap.Instance.GetSpotFromID(101));
		});

		Click(Leaderboard + "Image Button - Display Leaderboard");

		List<string> rows = new List<string>();
		foreach (Transform row in Obj(Leaderboard + "Scroll View/Items Grid").transform)
			rows.Add(row.Find("Label - Position").GetComponent<UILabel>().text + " " + row.Find("Label - Name").GetComponent<UILabel>().text
				+ " " + row.Find("Label - Score").GetComponent<UILabel>().text + (row.Find("Sprite - Selector").gameObject.activeSelf ? " *" : ""));
		// Sorting by text makes the check independent of the grid's child order; the position
		// leads each row, so for one-digit ranks the text order is the rank order.
		rows.Sort();
		// The local player's row is the one with its selector active, marked " *"; Carl and Dana
		// have no row.
		Assert.Equal(new[] { "1 Bob 9000", "2 Player 7000 *", "3 Alice 5000" }, rows);
		Assert.Equal("challenge_ranking_btn_hide", Get<UILocalize>(Leaderboard + "Image Button - Display Leaderboard/Label").key);
	}

	[Fact]
	public void LeaderboardOfAnOfflinePlayerShowsTheOfflineWarning()
	{
		WalkToWorldMap();
		Host.Call(() => Get<UIScreenLeaderboard>(UI + "Leaderboard").ShowLeaderBoardAt(Obj(UI + "Location Challenge/LEADERBOARD X MARKER").transform, WorldMap.Instance.GetSpotFromID(101)));

		Run("click \"" + Leaderboard + "Image Button - Display Leaderboard\"");

		Assert.True(Obj(Leaderboard + "Label - Offline Warning").activeSelf);
		// An offline login has no friends and no rows, only the warning.
		Assert.Equal(0, Obj(Leaderboard + "Scroll View/Items Grid").transform.childCount);
	}

	[Fact]
	public void FriendsScoresOfASpotAreReadBestFirst()
	{
		FB.AddFriendForTest("200", "Alice");
		FB.AddFriendForTest("300", "Bob");
		SaveUser("200", 2, 101, new[] { 101, 5000, 2 }, new[] { 102, 8000, 3 });
		SaveUser("300", 2, 101, new[] { 101, 9000, 3 });
		// User 400 is saved but was never added as a Facebook friend, so only two score lines are
		// expected.
		SaveUser("400", 2, 101, new[] { 101, 9500, 3 });
		WalkToWorldMap("Facebook");

		Host.Call(() => Singleton<LeaderboardGetter>.Instance.GetAllFriendScoresForSpot(101));

		// The log lines of this call, one per friend's result on spot 101, read best score first:
		// 9000, then 5000.
		string[] scores = Array.FindAll(Log.ToString().Split('\n'), l => l.Contains("made the score"));
		Assert.Equal(2, scores.Length);
		Assert.Contains("User u300 made the score : 9000 with stars : 3 in spot : 101", scores[0]);
		Assert.Contains("User u200 made the score : 5000 with stars : 2 in spot : 101", scores[1]);
	}
}
