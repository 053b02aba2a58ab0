/*
 * Plays tricks in the run and surf scenes through key pairs and checks the score manager, the HUD
 * alerts and the run log; the last test builds trick scores directly from a config and two
 * calibrations. The helpers below read the live engine and launcher on each call, so they only
 * work after StartScene.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TrickTests : GameplayTest
{
	private static YRScoreManager Scores { get { return Engine.getScoreManager(); } }
	private static YRTrick Trick(YRTrickName name) { return Controller.launcher.tricks[name]; }
	/// <summary>
	/// Reads the text of one label under the HUD's bottom alert, for example the Title of the
	/// Action Alert or of the Score Alert.
	/// </summary>
	private static string Alert(string alert, string label)
	{
		return GameObject.Find("GameplayManager/HUD/BOTTOM/" + alert + "/Labels/Label - " + label).GetComponent<UILabel>().text;
	}

	/// <summary>
	/// Presses the first key, lets one frame pass, then presses the second, and waits up to 150 for
	/// the number of tricks done to reach done. Because done is a running total, a second Launch
	/// passes 2.
	/// </summary>
	private void Launch(string first, string second, int done)
	{
		Run("key " + first, "frames 1", "key " + second);
		Assert.True(RunUntil(() => Scores.getTricksDone().Count == done, 150));
	}

	[Fact]
	public void KeyPairLaunchesItsTrickWhichScoresByItsClassification()
	{
		StartScene("run");
		TakeOff();
		Launch("E", "R", 1);
		YRTrick spin = Trick(YRTrickName.FORWARD_SPIN_BODYBOARD);
		Assert.Equal(YRTrickName.FORWARD_SPIN_BODYBOARD, Scores.getTrickDone(0).idTrick);
		Assert.True(spin.GetFinalScore() > 0f);
		Assert.Equal("Forward Spin " + spin.GetFinalClassificationName(), Alert("Action Alert", "Title"));
		// The score alert shows the final score cut down to an int with a plus sign, so a score of
		// 37.8 reads +37.
		Assert.Equal("+" + (int)spin.GetFinalScore(), Alert("Score Alert", "Title"));
		Assert.Contains(spin.ToString(), Controller.runLog.log);
	}

	[Fact]
	public void SurfTricksScoreThroughTheirConfigs()
	{
		StartScene("surf");
		TakeOff("LeftShift+RightArrow");
		Launch("E", "R", 1);
		Assert.Equal(YRTrickName.SNAP_SURF, Scores.getTrickDone(0).idTrick);
		Assert.True(Trick(YRTrickName.SNAP_SURF).GetFinalScore() > 0f);
	}

	[Fact]
	public void TricksAreRefusedWhenLockedOrOutOfPlace()
	{
		StartScene("run");
		// Before TakeOff the rider is still paddling, so the pair is refused and nothing is
		// scored.
		Run("key E", "frames 1", "key R");
		Assert.Contains("NOPE PADDLING !", Log.ToString());
		TakeOff();
		// A second pair while the first trick runs is not taken.
		Run("key E", "frames 1", "key R", "frames 2", "key E", "frames 1", "key F", "frames 150");
		// Only the first of the two pairs was counted, because the second came while the first
		// trick was still running.
		Assert.Single(Scores.getTricksDone());
		Run("key D+E", "key D", "key D+R");
		Assert.Contains("NOPE TUBE !", Log.ToString());
		Host.Call(() =>
		{
			// A beginner's profile with locked tricks no longer ignored makes the spin locked, so
			// the count stays at one.
			Singleton<GameManager>.Instance.SetUserProfile(Beginner());
			AppParams.Instance.ignoreLockedTricks = false;
		});
		Run("key E", "frames 1", "key R");
		Assert.Contains("NOPE FORWARD_SPIN_BODYBOARD Trick Locked", Log.ToString());
		Assert.Single(Scores.getTricksDone());
	}

	[Fact]
	public void RepeatedTrickScoresHalfAndATrickSoonAfterAnotherMakesACombo()
	{
		StartScene("run");
		TakeOff();
		Run("frames 30");
		Launch("E", "R", 1);
		// The first spin has no repeat malus and the second has 1, which the subtitle reports as a
		// repeated trick.
		Assert.Equal(0, Trick(YRTrickName.FORWARD_SPIN_BODYBOARD).__score.repeatMalus);
		Launch("E", "R", 2);
		Assert.Equal(1, Trick(YRTrickName.FORWARD_SPIN_BODYBOARD).__score.repeatMalus);
		Assert.Contains("-Repeated Trick", Alert("Action Alert", "Subtitle"));
		// The 70 frames let the combo close. Its bonus is the sum of the two tricks' scores.
		Run("frames 70");
		YRCombo combo = Scores.getComboDone(0);
		Assert.Equal(2, combo.getNbTricks());
		Assert.Equal(Scores.getTrickDone(0).score + Scores.getTrickDone(1).score, combo.getBonus());
	}

	[Fact]
	public void CutbackGoesThroughItsPhasesAndScoresTheStepItReached()
	{
		StartScene("run");
		TakeOff();
		Run("frames 20");
		string[] names = { "Start", "Top", "Vertical", "Back", "ShortRelease", "ReleaseFull", "ReleaseReverse", "Exit" };
		List<string> phases = new List<string>();
		// This makes 121 steps: the left arrow is held for the first 60, then one frame passes per
		// step. A phase is recorded only when it changes, so the list keeps the order of phases,
		// and a state missing from names shows up as null.
		for (int i = 0; i <= 120; i++)
		{
			AnimatorStateInfo state = YRRiderFSMStates.Instance.cutbackFSM.GetCurrentAnimatorStateInfo(0);
			string name = System.Array.Find(names, state.IsName);
			if (phases.Count == 0 || phases[phases.Count - 1] != name) phases.Add(name);
			Run(i < 60 ? "key LeftArrow" : "frames 1");
		}
		// ShortRelease and ReleaseReverse are never reached on this path, and the machine goes
		// back to Start after Exit.
		Assert.Equal(new[] { "Start", "Top", "Vertical", "Back", "ReleaseFull", "Exit", "Start" }, phases);
		Assert.Contains("a full cutback", Alert("Action Alert", "Title"));
		Assert.Contains("Cutback - ", Controller.runLog.log);
		GameObject gauge = Obj("GameplayManager/HUD/CutbackInfo/Gauge");
		Assert.True(RunUntil(() => !gauge.activeSelf, 60));

		// A second cutback to the same step is a repeat.
		Run("key UpArrow 60", "key LeftArrow 60");
		// Splitting on the marker gives three pieces once the log holds two cutback entries.
		Assert.True(RunUntil(() => Controller.runLog.log.Split("Cutback - ").Length == 3, 60));
		Assert.Contains("-Repeated Trick", Alert("Action Alert", "Subtitle"));
	}

	// Each rating weighs 0 (bad), 1 (good) or 2 (amazing) against the trick's best class; the sum is classified.
	[Fact]
	public void TrickIsRatedByTheSumOfItsFiveRatingsAndARepeatHalvesItsPoints()
	{
		YRTrickScoreConfig config = new YRTrickScoreConfig(YRTrickName.FORWARD_SPIN_BODYBOARD, TrickPointClassification.LOW,
			TrickRecoveryClassification.NORMAL, TrickSpeedAndBalanceLossClassification.BAD, TrickRiderAngleClassification.HORIZONTAL,
			TrickRiderSpeedClassification.FAST, TrickRiderHeightClassification.MIDDLE, TrickWaveBreakingClassification.CURL,
			TrickWaveHollowClassification.MEDIUM);
		// Riding score configs are attached to GlobalConfigs before either score is built.
		Host.Call(() => GlobalConfigs.Instance.ridingScoreConfigs = Add<RidingScoreGlobalConfigs>("GlobalConfigs/RidingScore"));
		YRTrickCalibration trickCalibration = new YRTrickCalibration();
		YRScoreCalibration scoreCalibration = new YRScoreCalibration();
		// Angle amazing, speed good, height bad, breaking good, hollow amazing: 6, good.
		YRTrickScore first = new YRTrickScore(trickCalibration, scoreCalibration, config, 0, 0f, 0.7f, 0.9f, 2.5f, 4f);
		YRTrickScore repeat = new YRTrickScore(trickCalibration, scoreCalibration, config, 1, 0f, 0.7f, 0.9f, 2.5f, 4f);
		Assert.Equal(6, first.scoreSum);
		Assert.Equal(YRTimingClassification.GOOD, first.finalClassification);
		Assert.True(first.finalScore > 0f);
		// The repeat argument of 1 is the only difference between the two, and it halves the final
		// score.
		Assert.Equal(first.finalScore / 2f, repeat.finalScore);
	}
}
