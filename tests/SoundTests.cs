/*
 * Plays runs and direct sound calls, then reads the AudioSource emitters of YRSoundManager and the
 * Engine/VoiceOver source of the announcer: which clip is set, whether it plays, its volume, loop
 * and mute. Lines are sent through Host.Call, and the announcer's queue and limits are checked by
 * running frames between them.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class SoundTests : GameplayTest
{
	private static AudioSource Voice { get { return GameObject.Find("Engine/VoiceOver").GetComponent<AudioSource>(); } }

	private void Say(string line)
	{
		Host.Call(() => YRVoiceOverManager.PlayEvent(line));
	}

	[Fact]
	public void RideSoundsTheTrickTheAnnouncerAndTheRumbleOfTheFoam()
	{
		StartScene("run");
		TakeOff();
		Run("frames 30", "key E", "frames 1", "key R");
		Assert.Equal("rider_trick", YRSoundManager.GetEmitter("summer_rider").clip.name);
		Assert.True(RunUntil(() => Voice.clip != null && Voice.clip.name.StartsWith("maneuver_done_"), 120));

		AudioSource rumble = YRSoundManager.GetEmitter("summer_wave");
		Assert.True(RunUntil(() => rumble.isPlaying, 400, "DownArrow"));
		Assert.Equal("wave_rumble", rumble.clip.name);
		Assert.True(rumble.loop);
		float volume = rumble.volume;
		Run("key DownArrow 300");
		Assert.True(rumble.volume > volume);
	}

	// A line of higher priority cuts the one playing, one of lower priority waits for its end (a second at most).
	[Fact]
	public void AnnouncerCutsForAHigherLineAndQueuesALowerOne()
	{
		StartScene("run");
		// Fixed clip lengths of 0.5 s and 1.5 s make the timing below exact: the cutting
		// tube_out_ok ends between 20 and 40 frames, after which the queued wave_big plays.
		YRVoiceOverManager.GetInstance().voiceOverPackages[0].soundEvents.Find(e => e.key == "tube_out_ok").clips[0].audioClip.length = 0.5f;
		YRVoiceOverManager.GetInstance().voiceOverPackages[0].soundEvents.Find(e => e.key == "maneuver_done_ok").clips[0].audioClip.length = 1.5f;
		Say("maneuver_done_ok");
		Say("wave_big");
		Assert.Equal("maneuver_done_ok", Voice.clip.name);
		Say("tube_out_ok");
		Assert.Equal("tube_out_ok", Voice.clip.name);
		Run("frames 20");
		Assert.Equal("tube_out_ok", Voice.clip.name);
		Run("frames 20");
		Assert.Equal("wave_big", Voice.clip.name);

		// The 1.5 s line outlasts the wait of a second, so the queued wave_big is dropped and the
		// clip stays maneuver_done_ok.
		Say("maneuver_done_ok");
		Say("wave_big");
		Run("frames 100");
		Assert.Equal("maneuver_done_ok", Voice.clip.name);
	}

	// A line plays by its probability and at most its number of times a wave; with the sound effects off it is
	// counted but silent.
	[Fact]
	public void AnnouncerLinesKeepTheirChanceTheirCountAWaveAndTheSoundSetting()
	{
		StartScene("run");
		// Turns on the log of sounds, where the reason a line was not played is written.
		Host.Call(() => AppParams.Instance.logSounds = true);
		Say("wave_speed");
		Run("frames 1");
		// Asked again in the same wave, wave_speed is refused for its number of occurrences.
		Say("wave_speed");
		Assert.Contains(">>> EVENT NOT PLAYED : NB OCCURENCES", Log.ToString());
		for (int i = 0; i < 20; i++) Say("wave_spit");
		Assert.Contains(">>> EVENT NOT PLAYED : PROBABILITY", Log.ToString());

		Run("key F4", "frames 1");
		Say("tube_out_ok");
		Run("frames 1");
		PlayerPrefs.SetInt("SoundEffectsActivated", 0);
		Say("wave_speed");
		Assert.Equal("wave_speed", Voice.clip.name);
		Assert.False(Voice.isPlaying);
	}

	[Fact]
	public void SoundManagerPlaysAGroupsClipOnItsEmitterWithItsOptionsUnlessTheAudioIsOff()
	{
		StartScene("run");
		bool called = false;
		AudioSource source = null;
		// The options set the volume, the loop and a callback, which has been called by the next
		// frame.
		Host.Call(() => source = YRSoundManager.PlayEvent("Summer", "rider_land", "summer_rider",
			new Hashtable { { "volume", 0.5f }, { "loop", true }, { "callback", (System.Action)(() => called = true) } }));
		Assert.Same(YRSoundManager.GetEmitter("summer_rider"), source);
		Assert.Equal("rider_land", source.clip.name);
		Assert.Equal(0.5f, source.volume);
		Assert.True(source.isPlaying);
		Run("frames 1");
		Assert.True(called);

		Host.Call(() => YRSoundManager.DisableMainAudio());
		Assert.True(source.mute);
		Host.Call(() => YRSoundManager.EnableMainAudio());
		Assert.False(source.mute);
		// A clip name missing from the group returns no source.
		Assert.Null(YRSoundManager.PlayEvent("Summer", "rider_none", "summer_rider"));
		// With ambiance and music off, the clip is still set on the emitter but not played.
		PlayerPrefs.SetInt("AmbianceAndMusicActivated", 0);
		Host.Call(() => YRSoundManager.PlayEvent("Summer", "rider_trick", "summer_rider"));
		Assert.Equal("rider_trick", source.clip.name);
		Assert.False(source.isPlaying);
	}
}
