/*
 * Checks the calls the game makes to the Android activity, which are recorded as text in the
 * shared list AndroidJavaObject.s_Calls. Each test sets the platform, brings the game to a state,
 * sends a focus change through Host and then filters the recorded calls. The last argument of a
 * scheduled notice is its delay in milliseconds, as the test button's 5000 for five seconds shows.
 */
using System;
using System.Collections.Generic;
using Player;
using UnityEngine;
using Xunit;

// Local notifications from the scene folder tests/Scenes/game, on the device stand-in: scheduled through the
// Android activity when the game loses focus, cleared when it comes back.
public class NotificationTests : SocialTest
{
	const string Activity = "com.unity3d.player.UnityPlayer.currentActivity.";

	public NotificationTests()
	{
		// The list of calls is static and outlives each test instance, so every test starts from
		// an empty one.
		AndroidJavaObject.s_Calls.Clear();
	}

	static List<string> Scheduled(string message)
	{
		// Matches by prefix, so a caller can pin the delay by writing it into the message, as ",
		// 300000" below.
		return AndroidJavaObject.s_Calls.FindAll(c => c.StartsWith(Activity + "lateNotification(The Journey, " + message));
	}

	[Fact]
	public void LivesToComeAreNotifiedWhenTheGameLosesFocusAndClearedWhenItComesBack()
	{
		Host.SetPlatform(RuntimePlatform.Android);
		WalkToWorldMap();
		Host.Call(() => Profile().RemoveLives(3));
		// Cleared so that only the calls made on the focus loss are counted.
		AndroidJavaObject.s_Calls.Clear();

		Host.Call(() => Host.SendApplicationFocus(false));
		Assert.Single(Scheduled("push_notification_lives_txt_alllives, 300000"));

		Host.Call(() => Host.SendApplicationFocus(true));
		Assert.Equal(Activity + "clearLocalNotifications()", AndroidJavaObject.s_Calls[AndroidJavaObject.s_Calls.Count - 1]);
	}

	[Fact]
	public void EachBotWaveToComeIsNotifiedAtItsTime()
	{
		Host.SetPlatform(RuntimePlatform.Android);
		WalkToWorldMap();
		Host.Call(() => Profile().CurrentCompetition = YRCompetitionUtils.CreateFullCompetition(2, 1, 10000f, 3600, 1000f, 2000f));

		Host.Call(() => Host.SendApplicationFocus(false));

		// The waves fall 3600000 ms apart: the first at 3600000, the ninth at 9 × 3600000 =
		// 32400000, and the end of the waves one interval later at 36000000.
		List<string> waves = Scheduled("push_notification_boss_wave_played");
		Assert.Equal(9, waves.Count);
		Assert.EndsWith(", 3600000)", waves[0]);
		Assert.EndsWith(", 32400000)", waves[8]);
		Assert.Single(Scheduled("push_notification_boss_waves_done, 36000000)"));
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, 1)]
	[InlineData(RuntimePlatform.IPhonePlayer, 0)]
	[InlineData(RuntimePlatform.LinuxPlayer, 0)]
	public void TestButtonNotifiesInFiveSecondsOnAndroidOnly(RuntimePlatform platform, int scheduled)
	{
		Host.SetPlatform(platform);
		ScenePlayer player = Player();
		player.Run("add \"Test Notification\" TESTLocalNotification");

		player.Run("click \"Test Notification\"");

		Assert.Equal(scheduled, Scheduled("HELLO WORLD, 5000)").Count);
	}
}
