/*
 * Drives gameplay runs and reads the score manager from Engine against what the HUD shows: riding
 * points, stars, the balance gauge, tube info, the restart alert and the total kept by the run.
 * Events drains the manager's event queue, so each call sees only the events raised since the last
 * one.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScoringTests : GameplayTest
{
	private static YRScoreManager Scores { get { return Engine.getScoreManager(); } }
	private static T Hud<T>(string path) where T : Component
	{
		return Get<T>("GameplayManager/HUD/" + path);
	}

	private static List<YRScoreEventType> Events()
	{
		List<YRScoreEventType> events = new List<YRScoreEventType>();
		// popEvent returns null once the queue is empty, which ends the loop.
		for (YRScoreEvent e = Scores.popEvent(); e != null; e = Scores.popEvent())
			events.Add(e.GetEventType());
		return events;
	}

	[Fact]
	public void RidingScoresEverySecondAndTheHudShowsTheScoreItsStarsAndTheBalance()
	{
		// Thresholds of 200 and 400 are low enough for the first star to light after 120 frames,
		// while 100000 keeps the third dark.
		Mission mission = StartLevel(m => { m.ScoreForStar1 = 200; m.ScoreForStar2 = 400; m.ScoreForStar3 = 100000; });
		TakeOff();
		Assert.Contains(YRScoreEventType.TAKE_OFF, Events());
		Run("frames 120");
		float score = GameplayManager.Instance.CurrentScore;
		// Riding scores 100 a second: with a wave time of 2.5 s the score is 250, checked to one
		// decimal.
		Assert.Equal(100f * Scores.getWaveTime(), score, 1);
		Assert.Equal(((int)score).ToString(), Hud<UILabel>("TOP/Score/Label - Score").text);
		Assert.True(Hud<UISprite>("TOP/Stars/Etoile 1/Sprite - Etoile 1").enabled);
		Assert.False(Hud<UISprite>("TOP/Stars/Etoile 3/Sprite - Etoile 3").enabled);
		float gauge = Hud<UISlider>("TOP/Gauge").sliderValue;
		Assert.True(gauge > 0.2f && gauge < 0.75f);
		float balance = Rider.getBalance();
		Assert.Equal(balance, Hud<UI_BalanceJauge>("LEFT/Balance").Balance);
		// The cursor runs from -100 at balance 0 to 100 at balance 1; a balance of 0.25 puts it at
		// -50.
		Assert.Equal(-100f + 200f * balance, Hud<Transform>("LEFT/Balance/Cursor").localPosition.y, 2);

		Run("key Y", "frames 1");
		// The stars stored for the spot are those the mission gives for the truncated score.
		Assert.Equal(mission.StarsEarned((int)score), Singleton<GameManager>.Instance.LastSpotResult.Stars);
	}

	[Fact]
	public void ClaimedTubeShowsItsTimeThenItsScoreWithTheClaimBonus()
	{
		StartScene("run");
		TakeOff();
		Run("frames 30");
		Assert.True(RunUntil(() => Rider.currentArea == YRWaveArea.TUBE_AREA, 200, "S"));
		Run("key S 20", "key D 30");
		Assert.True(Hud<UITubeInfo>("TubeInfo").tubeinfo.activeSelf);
		Assert.EndsWith(" sec", Hud<UILabel>("TubeInfo/Panel/TimeBonus").text);
		float before = 0f;
		// before keeps the score of the last frame in which no tube was done, so the jump to the
		// next frame holds the tube's score.
		Assert.True(RunUntil(() =>
		{
			if (Scores.getTubesDone().Count > 0) return true;
			before = Scores.getScore();
			return false;
		}, 200, "D"));
		YRTube tube = Scores.getTubeDone(0);
		Assert.True(tube.IsClaimValidated());
		// The tube's score, and a frame of riding
		Assert.InRange(Scores.getScore() - before - tube.getScore(), 0f, 2f);
		Run("frames 1");
		Assert.Equal(Mathf.FloorToInt(tube.getScore()).ToString(), Hud<UILabel>("TubeInfo/Panel/Score").text);
		Assert.Equal("1000", Hud<UILabel>("TubeInfo/Panel/ClaimBonus").text);
		List<YRScoreEventType> events = Events();
		Assert.True(events.IndexOf(YRScoreEventType.TUBE_IN) < events.IndexOf(YRScoreEventType.TUBE_SCORE));
		Assert.Equal(YRScoreEventType.TUBE_OUT, events[events.Count - 1]);
	}

	// Long and super long replace each other, deep and super deep each need their own time past their distance,
	// and the claim must be held without a break; the panel fills each bar against its own threshold.
	[Fact]
	public void TubeBonusesComeFromTheirOwnThresholdsAndThePanelFillsAgainstThem()
	{
		StartScene("run");
		RidingScoreGlobalConfigs configs = GlobalConfigs.Instance.ridingScoreConfigs;
		// Super deep needs 4 s here, so the SuperDeep bar below shows 2.5 of 4 = 0.625.
		configs.barrelSuperDeepMinLength = 4f;
		YRTubeScore tube = new YRTubeScore(configs);
		Host.Call(() =>
		{
			// Only the last three calls add riding time, 1 + 0.5 + 1 = 2.5 s, which the first
			// score below multiplies; the false in the third call breaks the claim.
			tube.UpdateTubeState(0f, false, 0.6f);
			tube.UpdateTubeState(3f, true, 1f);
			tube.UpdateTubeState(3f, false, 0.5f);
			tube.UpdateTubeState(3f, true, 1f);
		});
		Run("frames 1");
		Assert.Equal(1f, Hud<UISprite>("TubeInfo/Panel/Deep").fillAmount);
		Assert.Equal(0.625f, Hud<UISprite>("TubeInfo/Panel/SuperDeep").fillAmount);
		Assert.Equal(0.5f, Hud<UISprite>("TubeInfo/Panel/Claim").fillAmount);
		Assert.Equal(configs.barrelRidingPointPerSec * 2.5f + configs.bonusDeep, tube.GetFinalScore());
		// Nine more claimed seconds make 11.5: super long replaces long, super deep passes its 4
		// s, and the unbroken claim adds its bonus.
		Host.Call(() => tube.UpdateTubeState(3f, true, 9f));
		Assert.Equal(configs.barrelRidingPointPerSec * 11.5f + configs.bonusSuperLong + configs.bonusSuperDeep + configs.claimBonus, tube.GetFinalScore());
	}

	[Fact]
	public void StayingInFrontOfTheLipRaisesTheRestartAlert()
	{
		StartScene("run");
		TakeOff();
		HUDEventAlert restart = Hud<HUDEventAlert>("TOP/RestartAlert");
		Assert.True(RunUntil(() => Rider.IsInFrontOfTheLip(), 700, "DownArrow"));
		// Held 170 frames more the alert is still down; it must come within the next 30.
		Run("key DownArrow 170");
		Assert.False(restart.show);
		Assert.True(RunUntil(() => restart.show, 30, "DownArrow"));
	}

	// Riding points come each frame: after a trick and half a minute of riding the run's total is still there.
	[Fact]
	public void LongRideAfterATrickKeepsTheRunsTotalScore()
	{
		StartScene("run");
		TakeOff();
		Run("key E", "frames 1", "key R", "frames 2040", "key Y", "frames 1");
		Assert.True(Controller.run.totalScore > 4000f, "total " + Controller.run.totalScore);
	}
}
