/*
 * The tests walk the game from boot to the world map or a gameplay screen, then inspect what the
 * analytics services recorded: Parse's tracked events, Swrve's named events, user updates and
 * resources, and Adjust's tracked tokens. xUnit builds a new instance for each test, so the
 * constructor empties the Parse and Adjust event lists before every test. Assertions therefore see
 * only the events of that test's own run.
 */
using System;
using System.Collections.Generic;
using Parse;
using UnityEngine;
using Xunit;

// Analytics and in-app messages from the scene folder tests/Scenes/game: events to Parse, Swrve and Adjust,
// Swrve's messages over the game and its resources overriding the game's values, and the crash reports of
// earlier runs sent to Parse.
public class AnalyticsTests : SocialTest
{
	public AnalyticsTests()
	{
		lock (ParseAnalytics.TrackedEvents)
			ParseAnalytics.TrackedEvents.Clear();
		Adjust.TrackedEvents.Clear();
	}

	/// <summary>
	/// The SDK is read through the component's Instance on every call, so a test gets the SDK of
	/// the current scene rather than one captured before a scene change.
	/// </summary>
	static SwrveSDK Swrve()
	{
		return SwrveComponent.Instance.SDK;
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, "ANDROID_TOKEN_NAV_WORLDMAP_SHOW")]
	[InlineData(RuntimePlatform.IPhonePlayer, "IOS_TOKEN_NAV_WORLDMAP_SHOW")]
	[InlineData(RuntimePlatform.LinuxPlayer, null)]
	public void WorldMapVisitAndTheUserAreReportedToParseSwrveAndAdjust(RuntimePlatform platform, string adjustToken)
	{
		Host.SetPlatform(platform);

		WalkToWorldMap();

		Assert.Contains(ParseAnalytics.TrackedEvents, e => e.Key == "nav_worldmap_show");
		Assert.Contains(Swrve().NamedEvents, e => e.Key == "nav_worldmap_show");
		// Find returns null when no token contains NAV_WORLDMAP, and ?. turns that into a null
		// token. The Linux case therefore passes only if nothing was sent to Adjust for the world
		// map.
		Assert.Equal(adjustToken, Adjust.TrackedEvents.Find(e => e.Token.Contains("NAV_WORLDMAP"))?.Token);
		// For the platform with no token, the Adjust error line must be logged; for iOS and
		// Android it must be absent.
		Assert.Equal(adjustToken == null, Log.ToString().Contains("[ADJUST-ERROR]: can't find token for nav_worldmap_show"));
		// The last user update sent to Swrve must report nb_sessions as 1.
		Assert.Equal("1", Swrve().UserUpdates[Swrve().UserUpdates.Count - 1]["nb_sessions"]);
	}

	[Fact]
	public void SwrveMessageLocksTheInputWhileItShows()
	{
		WalkToWorldMap();

		Run("call SwrveComponent ShowMessageForTest");
		Assert.Equal("Input Lock", Top());

		Run("call SwrveComponent DismissMessageForTest");
		Assert.Equal("World Map Interface", Top());
	}

	[Fact]
	public void SwrveResourcesOverrideSpotMissionsAndTheSkipPrice()
	{
		Boot().Run("frames 5");
		// Spot 101's mission gets ScoreForStar1 overridden to 4242. Spot 102 has no resource, so
		// it keeps its own 2400, as checked below.
		Swrve().ResourceManager.AddResourceForTest("r02_caribbean_101", new Dictionary<string, string> { { "ScoreForStar1", "4242" } });
		Swrve().ResourceManager.AddResourceForTest("competition_skip_bot_wave", new Dictionary<string, string> { { "defaultPrice", "70" } });

		Click(UI + "Login Screen/Button - Offline");
		Host.Call(() => UIController.Instance.ShowSkipBotWaveScreen());
		Run("frames 2");

		Assert.Equal(4242, WorldMap.Instance.GetSpotFromID(101).Mission.ScoreForStar1);
		Assert.Equal(2400, WorldMap.Instance.GetSpotFromID(102).Mission.ScoreForStar1);
		// The skip price of 70 from the resource is shown as a cost, with a minus sign.
		Assert.Equal("-70", Text(UI + "Skip Bot Wave/Button - Buy Skip/Price Tag/Label - Total"));
	}

	[Theory]
	[InlineData(RuntimePlatform.IPhonePlayer, 2)]
	[InlineData(RuntimePlatform.Android, 0)]
	public void CrashReportsOfEarlierRunsGoToParseOnIOS(RuntimePlatform platform, int sent)
	{
		Host.SetPlatform(platform);
		// The two reports are one day apart. On iOS both must arrive as crash events, in the order
		// they were added, with the time formatted by DateTime.ToString.
		DateTime time = new DateTime(2015, 6, 1, 12, 30, 0);
		Host.AddCrashReport(time, "NullReferenceException at YRGameEngine.Update");
		Host.AddCrashReport(time.AddDays(1), "Out of memory");

		WalkToWorldMap();

		List<KeyValuePair<string, IDictionary<string, string>>> crashes = ParseAnalytics.TrackedEvents.FindAll(e => e.Key == "crash");
		Assert.Equal(sent, crashes.Count);
		// The payload is checked only when events are expected, because the Android case has no
		// entries to index.
		if (sent > 0)
		{
			Assert.Equal(time.ToString(), crashes[0].Value["time"]);
			Assert.Equal("NullReferenceException at YRGameEngine.Update", crashes[0].Value["text"]);
			Assert.Equal("Out of memory", crashes[1].Value["text"]);
		}
	}
}
