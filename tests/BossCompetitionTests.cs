/*
 * Drives YRFullCompetition directly through YRCompetitionUtils and YRCompetitionLoader, and drives
 * the boss heat through the booted game's screens with the GameTest helpers. Game calls go through
 * Host.Call so that task continuations finish before the asserts. Scores are checked in base ten:
 * a wave's points over the competition's score for ten, times ten, capped at ten. A heat's score
 * is the sum of its best two waves. Bot waves count up with the time since startingDate plus any
 * skipped waits, so tests move startingDate back instead of running frames.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The boss competition: the knockout against bots (YRFullCompetition), its saving, and the heat screen on the
// world map with the boss spot of the Caribbean (spot 115: ten points for 10000, the bot's waves 3000 to 6000,
// one an hour).
public class BossCompetitionTests : WorldMapTest
{
	const string Heat = UI + "Competition/";
	const string Boss = R02 + "Panel/Spot Competition/Unlocked/Image Button";

	/// <summary>
	/// Bots score between 0.3 and 0.6 of scoreFor10, which the tests see as base-ten waves from 3
	/// to 6; timeWaves is the seconds between bot waves, so Create(2, 1000f, 60) gives the bot one
	/// wave a minute.
	/// </summary>
	static YRFullCompetition Create(int players, float scoreFor10, int timeWaves)
	{
		YRFullCompetition competition = null;
		Host.Call(() => competition = YRCompetitionUtils.CreateFullCompetition(players, 1, scoreFor10, timeWaves, 0.3f * scoreFor10, 0.6f * scoreFor10));
		return competition;
	}

	/// <summary>
	/// The results are indexed by heat id: currentHeat is compared with currentHeats[i].id
	/// elsewhere in these tests.
	/// </summary>
	static YRHeatSessionResults Results(YRFullCompetition competition, int player)
	{
		return competition.players[player].results[competition.players[player].currentHeat];
	}

	// A returning player with the Caribbean open up to its boss, and a heat under way where the player has ridden
	// these waves.
	void BossOpen(params float[] waves)
	{
		Profile(user =>
		{
			user.UnlockRegion(Enumerations.RegionID.r02_caribbean);
			user.UnlockSpot(115);
			// With no waves the profile holds no competition, so clicking the boss spot starts a
			// new one.
			if (waves.Length == 0) return;
			// Two players, 10000 points for ten and a bot wave every 3600 s: a submitted 9000
			// counts as 9 and the bot's waves lie between 3 and 6.
			YRFullCompetition competition = YRCompetitionUtils.CreateFullCompetition(2, 1, 10000f, 3600, 3000f, 6000f);
			competition.SpotUniqueId = 115;
			foreach (float wave in waves)
				competition.SubmitScore(wave);
			user.CurrentCompetition = competition;
		});
		WalkToWorldMap();
	}

	// The bot's ten waves are in, as ten hours after the start.
	static void BotDone()
	{
		// Eleven hours at one wave an hour is past ten, and the bot's count stops at ten
		// (BotWavesComeWithTimeAndSkipsUpToTen), so every bot wave is in without running frames;
		// it needs a current competition.
		Singleton<GameManager>.Instance.CurrentCompetition.startingDate = DateTime.Now.AddHours(-11);
	}

	[Fact]
	public void BossHeatFromTheMapAgainstTheBotWaveByWave()
	{
		BossOpen();
		Click(R02 + "Region Pin/Unlocked/Image Button");
		Click(Boss);
		Assert.Equal("Competition", Top());
		Assert.Equal("0/10", Text(Heat + "RESULT/PLAYERS/PLAYER 2/Label - Wave Number"));
		Assert.Equal("--", Text(Heat + "RESULT/BEST 1/Label - Player 1"));
		// The bot's first wave waits a full hour, and a few seconds may pass between creation and
		// the read, hence 00:59:5x.
		Assert.Matches("^(01:00:00|00:59:5[0-9])$", Text(Heat + "RESULT/BUTTONS/Timer Button/Label - TIMER"));

		Click(Heat + "RESULT/BUTTONS/Timer Button");
		// Buying the skip brings the bot's next wave at once and is paid in YR cash, leaving 450.
		Click(UI + "Skip Bot Wave/Button - Buy");
		Assert.Equal("Competition", Top());
		Assert.Equal(450, Profile().GetYRCash());
		Assert.Equal("1/10", Text(Heat + "RESULT/PLAYERS/PLAYER 2/Label - Wave Number"));
		// The bot's score label is in base ten, so one bot wave reads between 3 and 6.
		float bot = float.Parse(Text(Heat + "RESULT/SCORE/Label - Player 2"));
		Assert.InRange(bot, 3f, 6f);

		Click(Heat + "RESULT/BUTTONS/Next Button");
		Assert.True(Obj(Heat + "PRESENTATION").activeSelf);
		// The presentation shows the bot's score, with two decimals, as the target.
		Assert.Equal(bot.ToString("0.00"), Text(Heat + "PRESENTATION/TARGET/SCORE NEEDED/Label - Score Target"));
		Click(Heat + "PRESENTATION/Button - Result");
		Assert.True(Obj(Heat + "RESULT").activeSelf);
		Click(Heat + "RESULT/BUTTONS/Next Button");
		// Ninety frames leave time for the gameplay level to load.
		Click(Heat + "PRESENTATION/Button - Start", 90);
		Assert.Equal(SceneNames.Gameplay, Application.loadedLevelName);
		Assert.False(Obj("GameplayManager/HUD/Challenges").activeSelf);
		Assert.Equal(2500, GameplayManager.Instance.ThresholdStar1);
		// A take-off to the right, a ride holding up then down, then 600 frames, ten seconds at
		// the half second per 30 frames that Click assumes.
		Run("key RightArrow", "frames 40", "key UpArrow 20", "key DownArrow 40", "frames 600");
		float score = GameplayManager.Instance.CurrentScore;
		Click("GameplayManager/HUD/TOP/Button - Quit", 400);

		Assert.Equal("Competition", Top());
		Assert.Equal("1/10", Text(Heat + "RESULT/PLAYERS/PLAYER 1/Label - Wave Number"));
		// The label is the ride's score over 10000, times ten: 4567.8 points is truncated to 4567,
		// divided by 1000 to 4.567 and shown as 4.57.
		Assert.Equal(Math.Round((int)score / 1000.0, 2).ToString("0.00"), Text(Heat + "RESULT/SCORE/Label - Player 1"));
		// The skip bought above is saved in the profile with the competition.
		Assert.Contains("<skippedWaves>1</skippedWaves>", SavedProfile());
	}

	[Fact]
	public void KnockoutOfEightRunsThreeRoundsToTheWinner()
	{
		// Eight players in pairs: four first heats, then two, then one, so three rounds.
		YRFullCompetition competition = Create(8, 1000f, 60);
		Assert.Equal(3, competition.nbRounds);
		Assert.Equal(4, competition.currentHeats.Count);

		for (int round = 1; round <= 3; round++)
		{
			Assert.Equal(round, competition.currentRound);
			for (int wave = 0; wave < 10; wave++)
				Host.Call(() => competition.SubmitScore(900f));
			Host.Call(() =>
			{
				competition.FinishCurrentRound();
				competition.CheckCompleted();
			});
			Assert.True(competition.completed);
			// The next round is set up only after rounds 1 and 2; after the third, finished must
			// hold.
			if (round < 3) Host.Call(() => competition.InitNextRound());
		}

		Assert.Single(competition.currentHeats);
		// The final has id 6 and is the seventh of 4 + 2 + 1 heats.
		Assert.Equal(6, competition.currentHeats[0].id);
		Assert.Equal(7, competition.heats.Count);
		Assert.True(competition.finished);
		Assert.Equal(competition.GetHumanPlayerId(), competition.GetWinner());
	}

	[Fact]
	public void HumanResultComesFromTheHumansOwnHeat()
	{
		YRFullCompetition competition;
		// Creation puts the human in varying heats; the loop retries until the human is not in the
		// first one, so a lookup of heat 0 cannot pass by chance.
		do competition = Create(4, 1000f, 60);
		while (competition.GetHumanPlayer().currentHeat == competition.currentHeats[0].id);
		Host.Call(() => competition.SubmitScore(700f));

		Assert.Same(Results(competition, competition.GetHumanPlayerId()), competition.GetHumanHeatSessionResult());
		// 700 of 1000 is 7 in base ten.
		Assert.Equal(new List<float> { 7f }, competition.GetHumanHeatSessionResult().base10scores);

		// After a save and load the human keeps the same heat, so the next wave joins that heat's
		// list.
		YRFullCompetition loaded = YRCompetitionLoader.LoadCompetitionFromString(YRCompetitionLoader.CompetitionToString(competition));
		Host.Call(() => loaded.SubmitScore(900f));
		Assert.Equal(new List<float> { 7f, 9f }, loaded.GetHumanHeatSessionResult().base10scores);
	}

	[Fact]
	public void WavesAreScaledToTenAndTheBestTwoMakeTheHeatScore()
	{
		YRFullCompetition competition = Create(2, 1000f, 60);

		Host.Call(() =>
		{
			// 300, 1500 and 700 of 1000 become 3, 10 (capped) and 7; the best two give 10 + 7 =
			// 17.
			competition.SubmitScore(300f);
			competition.SubmitScore(1500f);
			competition.SubmitScore(700f);
		});

		YRHeatSessionResults human = Results(competition, competition.GetHumanPlayerId());
		Assert.Equal(new List<float> { 3f, 10f, 7f }, human.base10scores);
		Assert.Equal(17f, human.heatScore);
		YRHeatSessionResults bot = Results(competition, competition.GetFirstBotId());
		// The bot's ten waves are already recorded, each between 3 and 6.
		Assert.Equal(10, bot.nextSession);
		Assert.All(bot.base10scores, s => Assert.InRange(s, 3f, 6f));
		// Three of the human's ten waves leave the competition not completed.
		Assert.False(competition.completed);
	}

	[Fact]
	public void RetriedWaveAboveTheBestTwoCountsInTheHeatScore()
	{
		YRFullCompetition competition = Create(2, 1000f, 60);
		Host.Call(() =>
		{
			for (int wave = 0; wave < 10; wave++)
				competition.SubmitScore(500f);
			// Ten waves of 5, then the lowest replaced by 9: the best two give 9 + 5 = 14,
			// compared to three decimals as floats.
			competition.OverwriteLowestScore(900f);
		});
		Assert.Equal(14f, Results(competition, competition.GetHumanPlayerId()).heatScore, 3);
	}

	[Fact]
	public void BotWavesComeWithTimeAndSkipsUpToTen()
	{
		YRFullCompetition competition = Create(2, 1000f, 60);
		// 150 s at 60 s a wave is two full waves; a skip adds one; an hour back would give 60,
		// held at ten.
		competition.startingDate = DateTime.Now.AddSeconds(-150);
		Assert.Equal(2, competition.GetBotPlayedWavesSinceStartTime());
		competition.SkipBotWaveTime();
		Assert.Equal(3, competition.GetBotPlayedWavesSinceStartTime());
		competition.startingDate = DateTime.Now.AddHours(-1);
		Assert.Equal(10, competition.GetBotPlayedWavesSinceStartTime());

		// With zero time between waves the competition uses 15 s, and a new one has no bot wave
		// yet.
		YRFullCompetition noPace = Create(2, 1000f, 0);
		Assert.Equal(15, noPace.timeBetweenWaves);
		Assert.Equal(0, noPace.GetBotPlayedWavesSinceStartTime());
	}

	[Fact]
	public void CompetitionIsSavedAndLoadedAloneAndInTheProfile()
	{
		YRFullCompetition competition = Create(2, 1000f, 60);
		competition.SpotUniqueId = 115;
		Host.Call(() =>
		{
			competition.SubmitScore(450f);
			competition.SubmitScore(820f);
			competition.SkipBotWaveTime();
		});
		string saved = YRCompetitionLoader.CompetitionToString(competition);
		// The instance's SaveCompetition returns the same string as the static
		// CompetitionToString.
		Assert.Equal(saved, YRCompetitionLoader.Instance.SaveCompetition(competition));

		YRFullCompetition loaded = YRCompetitionLoader.LoadCompetitionFromString(saved);
		// The profile is saved with the loaded competition and read back from XML, so the
		// competition also passes through the user's save.
		Profile(user => user.CurrentCompetition = loaded);
		Host.Call(() =>
		{
			loaded = User.CreateFromXML().CurrentCompetition;
			loaded.SubmitScore(1000f);
		});

		Assert.Equal(115, loaded.SpotUniqueId);
		// 4.5 and 8.2 from before the saves and 10 after: the best two give 18.2.
		Assert.Equal(new List<float> { 4.5f, 8.2f, 10f }, Results(loaded, loaded.GetHumanPlayerId()).base10scores);
		Assert.Equal(Results(competition, competition.GetFirstBotId()).base10scores, Results(loaded, loaded.GetFirstBotId()).base10scores);
		Assert.Equal(18.2f, Results(loaded, loaded.GetHumanPlayerId()).heatScore, 3);
		// With startingDate now no time has passed, so the one wave counted comes from the saved
		// skip.
		loaded.startingDate = DateTime.Now;
		Assert.Equal(1, loaded.GetBotPlayedWavesSinceStartTime());
	}

	[Fact]
	public void WonHeatWaitsForTheBotThenGivesTheStarsAndTheNextRegion()
	{
		// Ten waves of 9000 are 9 each, a heat score of 18 that a bot's best two, at most 12,
		// cannot reach.
		BossOpen(9000f, 9000f, 9000f, 9000f, 9000f, 9000f, 9000f, 9000f, 9000f, 9000f);
		// At one bot wave an hour the world map's timer shows about ten hours left.
		Assert.StartsWith("09:59:5", Text(WMI + "TOP LEFT/Competition Timer/Label - Timer"));
		Click(WMI + "TOP LEFT/Competition Timer");
		Assert.Equal("Competition", Top());
		Assert.Equal("10/10", Text(Heat + "RESULT/PLAYERS/PLAYER 1/Label - Wave Number"));
		// The human's waves are all in but the bot's are not, so the screen shows the wait text
		// instead of Next.
		Assert.True(Obj(Heat + "RESULT/BUTTONS/Wait Text").activeSelf);
		Assert.False(Obj(Heat + "RESULT/BUTTONS/Next Button").activeSelf);

		BotDone();
		// Forty frames let the screen show the bot's ten waves.
		Run("frames 40");
		Assert.Equal("10/10", Text(Heat + "RESULT/PLAYERS/PLAYER 2/Label - Wave Number"));
		Click(Heat + "RESULT/BUTTONS/Next Button");
		Assert.True(Obj(Heat + "FINAL/SUCCESS").activeSelf);
		Assert.Equal("18.00", Text(Heat + "FINAL/SCORE/Label - Player 1"));
		Click(Heat + "FINAL/Button - End");

		// A win clears the current competition, gives spot 115 three stars and opens the next
		// region; the log line shows the success popup is marked not to show again.
		Assert.Null(Singleton<GameManager>.Instance.CurrentCompetition);
		Assert.Equal(3, Profile().GetStarsInSpot(115));
		Assert.True(Profile().IsRegionUnlocked(Enumerations.RegionID.r03_usa_norcal));
		Assert.Contains("Won't show again : boss_success", Log.ToString());
		Assert.False(Obj(WMI + "TOP LEFT/Competition Timer").activeSelf);
		// After the popup's second button, the boss spot offers the replay popup instead of a new
		// heat.
		Click(UI + "Popup/Buttons/Button - 2");
		Click(Boss);
		Assert.Equal("boss_heat_popup_replay_title", PopupTitle());
	}

	[Fact]
	public void LostHeatCostsALifeAndEndsTheCompetition()
	{
		// Ten waves of 1000 are 1 each, a heat score of 2, below any bot's best two of at least 3
		// + 3.
		BossOpen(1000f, 1000f, 1000f, 1000f, 1000f, 1000f, 1000f, 1000f, 1000f, 1000f);
		Click(R02 + "Region Pin/Unlocked/Image Button");
		Click(Boss);
		BotDone();
		Run("frames 40");

		Click(Heat + "RESULT/BUTTONS/Next Button");
		Assert.True(Obj(Heat + "FINAL/FAILURE").activeSelf);
		Click(Heat + "FINAL/Button - End");

		// After the loss the profile has 19 lives and is saved without a Competition element.
		Assert.Equal(19, Profile().GetNbLives());
		Assert.Null(Singleton<GameManager>.Instance.CurrentCompetition);
		Assert.Equal(0, Profile().GetStarsInSpot(115));
		Assert.DoesNotContain("<Competition>", SavedProfile());
		Assert.Contains("Won't show again : boss_fail", Log.ToString());
	}

	[Fact]
	public void ResumingFromAnotherBossShowsTheHeatAtItsOwnSpot()
	{
		Profile(user =>
		{
			user.UnlockRegion(Enumerations.RegionID.r03_usa_norcal);
			user.UnlockSpot(215);
			// The competition belongs to spot 115, while the click goes to the boss spot of r03,
			// unlocked here as 215.
			user.CurrentCompetition = Create(2, 10000f, 3600);
			user.CurrentCompetition.SpotUniqueId = 115;
		});
		WalkToWorldMap();
		Click("World Map/r03_usa_norcal/Region Pin/Unlocked/Image Button");
		Click("World Map/r03_usa_norcal/Panel/Spot Competition/Unlocked/Image Button");
		Assert.Equal("boss_heat_popup_inprogress_title", PopupTitle());
		// Resuming sets the current spot to the competition's own 115, not the one clicked.
		Click(UI + "Popup/Buttons/Button - 3");
		Assert.Equal("Competition", Top());
		Assert.Equal(115, Singleton<GameManager>.Instance.CurrentSpot.SpotUniqueID);
	}

	[Fact]
	public void RetriedWaveReplacesTheLowestOfTheTen()
	{
		// One wave of 100, 0.1 in base ten, is the lowest of the ten.
		BossOpen(100f, 9000f, 9000f, 9000f, 9000f, 9000f, 9000f, 9000f, 9000f, 9000f);
		Click(R02 + "Region Pin/Unlocked/Image Button");
		Click(Boss);

		Click(Heat + "RESULT/BUTTONS/Retry Button");
		// The popup's third button confirms the retry, which puts the heat screen in retry mode.
		Click(UI + "Popup/Buttons/Button - 3");
		Assert.True(UIScreenCompetitionHeat.Instance.RetryMode);
		Click(Heat + "PRESENTATION/Button - Start", 90);
		Run("key RightArrow", "frames 40", "key Y", "frames 400");

		YRFullCompetition competition = Singleton<GameManager>.Instance.CurrentCompetition;
		YRHeatSessionResults human = Results(competition, competition.GetHumanPlayerId());
		// The retried ride replaces a wave instead of adding one: still ten recorded, and 0.1 is
		// gone.
		Assert.Equal(10, human.nextSession);
		Assert.DoesNotContain(0.1f, human.base10scores);
		Assert.Equal("10/10", Text(Heat + "RESULT/PLAYERS/PLAYER 1/Label - Wave Number"));
	}
}
