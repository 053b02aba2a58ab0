/*
 * Plays the spot's mission from the world map through the run to the game over, then feeds
 * YRMission directly with barrels and tricks, as the score manager would. It reads each
 * challenge's state and the label and icon of its HUD widget. PlayMission swaps the level's
 * challenges, so engineMission holds them in the order given, keyed 0 upward in challengeIds. The
 * last test checks the static text and icon of each challenge type for the map screens.
 */
using System;
using UnityEngine;
using Xunit;

// The spot's mission: its challenges built from the spot's Mission, fed by the score manager's calls, shown in
// the run by UIChallengesDisplayGameplay and before and after it by UIChallengeDisplayer.
public class SpotMissionTests : GameplayTest
{
	const string Challenge = UI + "Location Challenge/";
	const string Hud = "GameplayManager/HUD/Challenges/";

	// The gameplay level on a spot whose mission holds these challenges: the run's mission, which the tests feed
	// as the score manager does.
	YRMission PlayMission(params Challenge[] challenges)
	{
		StartLevel(m =>
		{
			m.m_Challenges.Clear();
			m.m_Challenges.AddRange(challenges);
		});
		return GameplayManager.Instance.engineMission;
	}

	static Challenge Goal(YRChallengeType type, float threshold, YRTrickName trick = YRTrickName.NONE, string step = "")
	{
		return new Challenge { challengeType = type, thresholdValue = threshold, trickName = trick, exitStepName = step };
	}

	// The HUD widget that shows the challenge.
	static UIChallengeWidget Widget(YRChallenge challenge)
	{
		UIChallengesDisplayGameplay display = GameplayManager.Instance.m_challengeDisplay;
		// challengeWidgetMatcher maps a challenge's id to its index in challengeWidgetList.
		return display.challengeWidgetList[display.challengeWidgetMatcher[challenge.idChallenge]];
	}

	[Fact]
	public void SpotsMissionIsShownBeforeDuringAndAfterTheRun()
	{
		WalkToWorldMap();
		// The first run's tutorials read, so that they don't stop the run.
		Host.Call(() =>
		{
			Profile().FinishTutorial("wave_welcome");
			Profile().FinishTutorial("ingame_intro");
		});
		Click(R01 + "Region Pin/Unlocked/Image Button", 80);
		Click(R01 + "Panel/Spot 1/Unlocked/Image Button", 80);
		const string Row = Challenge + "CHALLENGES/Challenge Displayer/Challenge(Clone)/";
		Assert.Equal("Ride the wave for 10s", Text(Row + "Label - Challenge"));
		Assert.Equal("wave-length", Get<UISprite>(Row + "Sprite - Icon").spriteName);
		Assert.False(Obj(Row + "Sprite - Success").activeSelf);

		Click(Challenge + "PRESENTATION/Button - Play", 90);
		Assert.Equal("Ride the wave for 10s", Text(Hud + "WAVE_LENGTH/Label"));
		Assert.Equal("wave-length", Get<UISprite>(Hud + "WAVE_LENGTH/Icon").spriteName);
		// After the first seconds of riding the label counts down the time left; further riding
		// brings it to the done text.
		Run("key RightArrow", "frames 160");
		Assert.Matches(@"^[0-9.]+s left to ride$", Text(Hud + "WAVE_LENGTH/Label"));
		Run("key UpArrow 20", "key DownArrow 40", "frames 600");
		Assert.Equal("Wave ridden for 10s", Text(Hud + "WAVE_LENGTH/Label"));

		// Quitting shows the game over, whose displayer marks the met challenge with success.
		Click("GameplayManager/HUD/TOP/Button - Quit", 2);
		const string Over = "GameplayManager/GameOver/Challenge Displayer/Challenge(Clone)/";
		Assert.True(Obj(Over + "Sprite - Success").activeSelf);
		Assert.False(Obj(Over + "Sprite - Failure").activeSelf);
		Assert.Equal("Ride the wave for 10s", Text(Over + "Label - Challenge"));
	}

	[Fact]
	public void BarrelsCountTowardTheChallengesWhoseGoalsTheyReach()
	{
		// Goals: two barrels, barrels of 1 s and of 3 s, 300 points in one barrel, and a depth of
		// 2, the super deep one.
		YRMission mission = PlayMission(Goal(YRChallengeType.BARREL_NUMBER, 2), Goal(YRChallengeType.BARREL_LENGTH, 1),
			Goal(YRChallengeType.BARREL_LENGTH, 3), Goal(YRChallengeType.BARREL_SCORE, 300), Goal(YRChallengeType.BARREL_DEPTH, 2));
		YRChallenge number = mission.challengeIds[0], shortOne = mission.challengeIds[1], longOne = mission.challengeIds[2];
		YRChallenge score = mission.challengeIds[3], depth = mission.challengeIds[4];
		Assert.Equal("Ride a super deep barrel", Widget(depth).label.text);
		Assert.Equal("barrel-number-2", Widget(number).sprite.spriteName);

		// A 2 s barrel, scoring 200, deep: the 3 s goal misses and hands its 2 s to the 1 s one.
		Host.Call(() =>
		{
			mission.UpdateBarrelLength(2f);
			mission.SetBarrelScore(200f);
			mission.UpdateBarrelDepth(1);
			mission.EndBarrel();
		});
		Assert.Equal(YRChallengeState.SUCCESS, shortOne.challengeState);
		Assert.Equal(YRChallengeState.TEMPFAILED, longOne.challengeState);
		Assert.Equal("1s short of 3s in the barrel", Widget(longOne).label.text);
		Assert.Equal(0f, longOne.value);
		// A score of 200 falls short of 300 and a depth of 1 short of 2, so both goals stay
		// INACTIVE.
		Assert.Equal(YRChallengeState.INACTIVE, score.challengeState);
		Assert.Equal(YRChallengeState.INACTIVE, depth.challengeState);
		Assert.Equal("Barrels: 1/2", Widget(number).label.text);
		// A TEMPFAILED goal returns to INACTIVE by itself, here within 130 frames.
		Run("frames 130");
		Assert.Equal(YRChallengeState.INACTIVE, longOne.challengeState);

		// A 4 s barrel, scoring 350, super deep: every goal is reached.
		Host.Call(() =>
		{
			// The second barrel meets every goal: 4 s passes 3 s, 350 passes 300, depth 2 reaches
			// super deep, and the count reaches 2.
			mission.UpdateBarrelLength(4f);
			mission.SetBarrelScore(350f);
			mission.UpdateBarrelDepth(2);
			mission.EndBarrel();
		});
		foreach (YRChallenge challenge in mission.challengeIds.Values)
			Assert.Equal(YRChallengeState.SUCCESS, challenge.challengeState);
		Assert.Equal("3s in a barrel", Widget(longOne).label.text);
		Assert.Equal("2 barrels ridden", Widget(number).label.text);
		Assert.True(GameplayManager.Instance.GetResultFromGameplay().AllChallengesDone());
	}

	[Fact]
	public void TricksCountByNameTimingBarrelAndExitStep()
	{
		// Goals: two forward spins, a reverse spin of GOOD timing, one forward spin out of a
		// barrel, a cutback whose exit step is cutback_full, and one barrel claim.
		YRMission mission = PlayMission(Goal(YRChallengeType.TRICK_NUMBER, 2, YRTrickName.FORWARD_SPIN_BODYBOARD),
			Goal(YRChallengeType.TRICK_TIMING, (int)YRTimingClassification.GOOD, YRTrickName.REVERSE_SPIN_BODYBOARD),
			Goal(YRChallengeType.TRICK_BONUS_BARREL, 1, YRTrickName.FORWARD_SPIN_BODYBOARD),
			Goal(YRChallengeType.STEP_TRICK_NUMBER, 1, YRTrickName.CUTBACK_BODYBOARD, "cutback_full"),
			Goal(YRChallengeType.BARREL_CLAIM, 1));
		YRChallenge number = mission.challengeIds[0], timing = mission.challengeIds[1], bonus = mission.challengeIds[2];
		YRChallenge step = mission.challengeIds[3], claim = mission.challengeIds[4];
		Assert.Equal("Reverse spin  with a good timing", Widget(timing).label.text);
		Assert.Equal("trick-timing", Widget(timing).sprite.spriteName);

		Host.Call(() =>
		{
			// The last argument marks a trick done out of a barrel: the bonus goal stays INACTIVE
			// on the reverse spin with true and is met later by the forward spin with true.
			mission.AddCompleteTrick(YRTrickName.FORWARD_SPIN_BODYBOARD, (int)YRTimingClassification.BAD, false);
			// A BAD reverse spin falls short of the GOOD timing goal.
			mission.AddCompleteTrick(YRTrickName.REVERSE_SPIN_BODYBOARD, (int)YRTimingClassification.BAD, true);
			// An exit step of speed_check doesn't match cutback_full, so the step goal stays
			// INACTIVE.
			mission.AddStepTrick(YRTrickName.CUTBACK_BODYBOARD, "speed_check");
		});
		Assert.Equal("Forward spin : 1/2", Widget(number).label.text);
		Assert.Equal(YRChallengeState.INACTIVE, timing.challengeState);
		Assert.Equal(YRChallengeState.INACTIVE, bonus.challengeState);
		Assert.Equal(YRChallengeState.INACTIVE, step.challengeState);

		Host.Call(() =>
		{
			mission.AddCompleteTrick(YRTrickName.REVERSE_SPIN_BODYBOARD, (int)YRTimingClassification.GOOD, false);
			// The AMAZING forward spin out of a barrel brings the count to 2 and meets the barrel
			// bonus at once.
			mission.AddCompleteTrick(YRTrickName.FORWARD_SPIN_BODYBOARD, (int)YRTimingClassification.AMAZING, true);
			mission.AddStepTrick(YRTrickName.CUTBACK_BODYBOARD, "cutback_full");
			mission.AddBarrelClaim();
		});
		foreach (YRChallenge challenge in mission.challengeIds.Values)
			Assert.Equal(YRChallengeState.SUCCESS, challenge.challengeState);
		Assert.Equal("Forward spin  out of a barrel: 1 done", Widget(bonus).label.text);
		Assert.Equal("Cutback to a full cutback: 1 done", Widget(step).label.text);
		Assert.Equal("1 barrels claimed", Widget(claim).label.text);
	}

	[Fact]
	public void ChallengesAreDescribedAndIconedForTheMapScreens()
	{
		Player();
		// Builds each challenge with cutback_full as its exit step and joins the interface text
		// and the icon name with " | ".
		Func<YRChallengeType, float, YRTrickName, string> describe = (type, goal, trick) =>
		{
			Challenge c = Goal(type, goal, trick, "cutback_full");
			return YRMission.GetChallengeValueForInterface(c) + " | " + YRMission.GetChallengeIconName(c);
		};

		// The number goals carry their threshold in the icon name, as barrel-number-3 and
		// trick-number-4, while barrel depth, score and claim share barrel-score.
		Assert.Equal("Ride 3 barrels | barrel-number-3", describe(YRChallengeType.BARREL_NUMBER, 3, YRTrickName.NONE));
		Assert.Equal("Ride a deep barrel | barrel-score", describe(YRChallengeType.BARREL_DEPTH, 1, YRTrickName.NONE));
		Assert.Equal("Score 500 in one barrel | barrel-score", describe(YRChallengeType.BARREL_SCORE, 500, YRTrickName.NONE));
		Assert.Equal("Claim 2 barrels | barrel-score", describe(YRChallengeType.BARREL_CLAIM, 2, YRTrickName.NONE));
		Assert.Equal("Do 4 forward spin | trick-number-4", describe(YRChallengeType.TRICK_NUMBER, 4, YRTrickName.FORWARD_SPIN_BODYBOARD));
		Assert.Equal("Do 2 forward spin out of a barrel | trick-number-2", describe(YRChallengeType.TRICK_BONUS_BARREL, 2, YRTrickName.FORWARD_SPIN_BODYBOARD));
		Assert.Equal("forward spin with a amazing timing | trick-timing", describe(YRChallengeType.TRICK_TIMING, 3, YRTrickName.FORWARD_SPIN_BODYBOARD));
		Assert.Equal("Do 1 Cutback to a full cutback | trick-number-1", describe(YRChallengeType.STEP_TRICK_NUMBER, 1, YRTrickName.CUTBACK_BODYBOARD));
		// HEAT_SESSION takes no threshold or trick and reads as the boss contest.
		Assert.Equal("Beat the boss | contest", describe(YRChallengeType.HEAT_SESSION, 0, YRTrickName.NONE));
		// None of the types tried falls to the unknown text in the log.
		Assert.DoesNotContain("Unknown Challenge", Log.ToString());
	}
}
