/*
 * Shows a head-to-head heat between the human player and a bot, using three panels (PRESENTATION,
 * RESULT, FINAL) under a shared header. Awake looks up every widget once by its hierarchy path.
 * OnEnable binds the game manager's current competition and its first heat, resets the cached
 * scores to -1 and starts a half-second poll that redraws whenever the bot's played-wave count
 * changes. FillResult computes each side's two best waves, last wave and total into public fields,
 * which FillHeader, FillFinal, ShowPresentationOrFinal and the loading screen then read.
 * ValidateEndCompetition settles the heat, records the win or the loss, saves and pops the screen.
 */
using System;
using UnityEngine;

public class UIScreenCompetitionHeat : UIScreen
{
	/// <summary>
	/// Shown in a label while its score field still holds the -1 "no value" sentinel.
	/// </summary>
	const string resultNA = "--";
	
	/// <summary>
	/// Set by the latest Awake; UIScreenCompetitionLoading reads the score fields through it.
	/// </summary>
	public static UIScreenCompetitionHeat Instance;

	/// <summary>
	/// Player1 is the human and Player2 is the bot. -1 means no value yet. FillResult writes these
	/// fields and other screens read them, so they are public.
	/// </summary>
	[HideInInspector]	public float	Player1_Best1 = -1f;
	[HideInInspector]	public float	Player1_Best2 = -1f;
	[HideInInspector]	public float	Player1_Last = -1f;
	[HideInInspector]	public float	Player1_Score = -1f;

	[HideInInspector]	public float	Player2_Best1 = -1f;
	[HideInInspector]	public float	Player2_Best2 = -1f;
	[HideInInspector]	public float	Player2_Last = -1f;
	[HideInInspector]	public float	Player2_Score = -1f;

	private GameObject			Presentation;

	private GameObject			Result;
	private GameObject			Final;
	private GameObject			Final_Success;
	private GameObject			Final_Failure;

	private UITexture			Player1_HeaderTexture;
	private UITexture			Player1_ResultTexture;
	private UITexture			Final_Player1_ResultTexture;
	private UITexture			Player2_HeaderTexture;
	private UITexture			Player2_ResultTexture;
	private UITexture			Final_Player2_ResultTexture;

	private UILabel				Label_Player1_Score;
	private UILabel				Label_Player1_Best1;
	private UILabel				Label_Player1_Best2;
	private UILabel				Label_Player1_Last;
	
	private UILabel				Label_Player2_Score;
	private UILabel				Label_Player2_Best1;
	private UILabel				Label_Player2_Best2;
	private UILabel				Label_Player2_Last;
	
	private UILabel				Final_Label_Player1_Score;
	private UILabel				Final_Label_Player2_Score;

	private UILabel				Player2_Timer;

	private UILabel				Player1_Name;
	private UILabel				Player2_Name;

	private UILabel				Final_Player1_Name;
	private UILabel				Final_Player2_Name;

	private UILabel				Player1_WaveCounter;
	private UILabel				Player2_WaveCounter;

	private UILabel				Final_Player1_WaveCounter;
	private UILabel				Final_Player2_WaveCounter;

	/// <summary>
	/// FillHeader shows Badge 1 on whoever leads and Badge 2 on the other side.
	/// </summary>
	private GameObject			Player1_Medal1;
	private GameObject			Player1_Medal2;
	private GameObject			Player2_Medal1;
	private GameObject			Player2_Medal2;

	private UILabel				Header_LevelName;
	private UILabel				Header_SessionNumber;

	// Heat 1 target
	private UILabel				Score_Target;
	private GameObject			ScoreToReach;
	private GameObject			LowScore;
	private GameObject			HighScore;

	// Result Wait Button
	private GameObject			SkipBotWaveButton;

	// Result button - NEXT or ...
	private GameObject			ResultNextButton;

	// Result button - Wait ...
	private GameObject			ResultWaitText;

	/// <summary>
	/// Both references are set only by SetCurrentCompetitionAndContestHeat.
	/// </summary>
	protected YRFullCompetition	m_DisplayedCompetition;

	protected YRContestHeat		m_DisplayedHeat;

	// ID of the player we are looking at.
	protected int				m_HeatPlayerId = -1;

	// ID of the bot who is in bot with the human player.
	protected int				m_HeatBotId = -1;

	// Last wave played by the bot. For Display purpose.
	protected int				cacheBotWavePlayedSinceCompetitionStart;

	// Last wave played for which we mocked the bot wave.
	private int					lastWaveplayed = -1;

	// Number of wave played by the YRC (Light) since the competition start.
	protected int				BotWavePlayedByYRC;

	// Timer.
	private int					m_TotalTimeToDisplay;

	// Text to show next to the TimerCout.
	private string				m_TimeToDisplay;

	// Flag to know if we are currently in Retry Mode.
	public bool RetryMode;


	/// <summary>
	/// Each path is resolved once. If a child is renamed in the hierarchy, Find returns null and
	/// the chained .gameObject or GetComponent throws.
	/// </summary>
	void Awake()
	{
		Instance = this;

		Presentation = transform.Find("PRESENTATION").gameObject;

		Result = transform.Find("RESULT").gameObject;
		Final = transform.Find("FINAL").gameObject;
		Final_Success = transform.Find("FINAL/SUCCESS").gameObject;
		Final_Failure = transform.Find("FINAL/FAILURE").gameObject;

		Final_Label_Player1_Score = transform.Find("FINAL/SCORE/Label - Player 1").GetComponent<UILabel>();
		Final_Label_Player2_Score = transform.Find("FINAL/SCORE/Label - Player 2").GetComponent<UILabel>();

		Final_Player1_Name = transform.Find("FINAL/PLAYERS/PLAYER 1/Label - Name").GetComponent<UILabel>();
		Final_Player2_Name = transform.Find("FINAL/PLAYERS/PLAYER 2/Label - Name").GetComponent<UILabel>();

		Final_Player1_WaveCounter = transform.Find("FINAL/PLAYERS/PLAYER 1/Label - Wave Number").GetComponent<UILabel>();
		Final_Player2_WaveCounter = transform.Find("FINAL/PLAYERS/PLAYER 2/Label - Wave Number").GetComponent<UILabel>();

		Player1_HeaderTexture = transform.Find("HEADER/Texture - Player 1").GetComponent<UITexture>();
		Player2_HeaderTexture = transform.Find("HEADER/Texture - Player 2").GetComponent<UITexture>();

		Player1_ResultTexture = transform.Find("RESULT/PLAYERS/PLAYER 1/Texture - Player 1").GetComponent<UITexture>();
		Player2_ResultTexture = transform.Find("RESULT/PLAYERS/PLAYER 2/Texture - Player 2").GetComponent<UITexture>();

		Final_Player1_ResultTexture = transform.Find("FINAL/PLAYERS/PLAYER 1/Texture - Player 1").GetComponent<UITexture>();
		Final_Player2_ResultTexture = transform.Find("FINAL/PLAYERS/PLAYER 2/Texture - Player 2").GetComponent<UITexture>();

		Label_Player1_Score = transform.Find("RESULT/SCORE/Label - Player 1").GetComponent<UILabel>();
		Label_Player1_Best1 = transform.Find("RESULT/BEST 1/Label - Player 1").GetComponent<UILabel>();
		Label_Player1_Best2 = transform.Find("RESULT/BEST 2/Label - Player 1").GetComponent<UILabel>();
		Label_Player1_Last = transform.Find("RESULT/LAST/Label - Player 1").GetComponent<UILabel>();

		Label_Player2_Score = transform.Find("RESULT/SCORE/Label - Player 2").GetComponent<UILabel>();
		Label_Player2_Best1 = transform.Find("RESULT/BEST 1/Label - Player 2").GetComponent<UILabel>();
		Label_Player2_Best2 = transform.Find("RESULT/BEST 2/Label - Player 2").GetComponent<UILabel>();
		Label_Player2_Last = transform.Find("RESULT/LAST/Label - Player 2").GetComponent<UILabel>();

		Player1_Name = transform.Find("RESULT/PLAYERS/PLAYER 1/Label - Name").GetComponent<UILabel>();
		Player2_Name = transform.Find("RESULT/PLAYERS/PLAYER 2/Label - Name").GetComponent<UILabel>();

		Player1_WaveCounter = transform.Find("RESULT/PLAYERS/PLAYER 1/Label - Wave Number").GetComponent<UILabel>();
		Player2_WaveCounter = transform.Find("RESULT/PLAYERS/PLAYER 2/Label - Wave Number").GetComponent<UILabel>();

		Player1_Medal1 = transform.Find("HEADER/Badges - Player 1/Sprite - Badge 1").gameObject;
		Player1_Medal2 = transform.Find("HEADER/Badges - Player 1/Sprite - Badge 2").gameObject;
		Player2_Medal1 = transform.Find("HEADER/Badges - Player 2/Sprite - Badge 1").gameObject;
		Player2_Medal2 = transform.Find("HEADER/Badges - Player 2/Sprite - Badge 2").gameObject;

		Player2_Timer = transform.Find("RESULT/BUTTONS/Timer Button/Label - TIMER").GetComponent<UILabel>();

		Score_Target = transform.Find("PRESENTATION/TARGET/SCORE NEEDED/Label - Score Target").GetComponent<UILabel>();
		ScoreToReach = transform.Find("PRESENTATION/TARGET/SCORE NEEDED").gameObject;
		LowScore = transform.Find("PRESENTATION/TARGET/LOW SCORE").gameObject;
		HighScore = transform.Find("PRESENTATION/TARGET/HIGH SCORE").gameObject;

		SkipBotWaveButton = transform.Find("RESULT/BUTTONS/Timer Button").gameObject;
		ResultNextButton = transform.Find("RESULT/BUTTONS/Next Button").gameObject;
		ResultWaitText = transform.Find("RESULT/BUTTONS/Wait Text").gameObject;

		Header_LevelName = transform.Find("HEADER/Label - Level Name").GetComponent<UILabel>();
		Header_SessionNumber = transform.Find("HEADER/Label - Session Number").GetComponent<UILabel>();
	}

	void OnEnable()
	{
		// Only the first heat of the current competition is ever shown on this screen.
		SetCurrentCompetitionAndContestHeat(Singleton<GameManager>.Instance.CurrentCompetition,
											Singleton<GameManager>.Instance.CurrentCompetition.currentHeats[0]);
		// FillResult overwrites Best1, Best2 and Last only once the matching waves exist, so
		// without this reset, values from an earlier competition would survive into the best-score
		// sorting.
		ClearDisplayedCompetition();
		// In retry mode the result panel is not re-shown here; ShowResult would also leave retry
		// mode and clear the booster selection.
		if (!RetryMode)
		{
			ShowResult();
		}
		FillHeader();
		// The first call runs at once, then every 0.5 s until OnDisable cancels it, so re-enabling
		// does not stack a second repeating call.
		InvokeRepeating("UpdateResultContent", 0, 0.5f);
	}

	void OnDisable()
	{
		CancelInvoke(nameof(UpdateResultContent));
	}

	/// <summary>
	/// Clears the retry flag and every selected booster, then pushes the emptied selection to the
	/// game manager.
	/// </summary>
	public void LeavePresentationRetryMode()
	{
		Instance.RetryMode = false;
		UIBoosterSelector.Instance.ClearAllSelectedBoosters();
		UIBoosterSelector.Instance.UpdateGameManagerSelectedBoosterList();
	}

	#region Update Display Methods

	/// <summary>
	/// Updates all the content: timers, score, wave number..
	/// </summary>
	public void UpdateResultContent()
	{
		UpdateTimer();

		// m_HeatBotId is only set by FillResult or FillFinal, so one of them must have run before
		// the first poll.
		YRHeatSessionResults botResults = m_DisplayedHeat.playerResults[m_HeatBotId];

		// The count is asked of the competition on every poll because it can grow with time alone,
		// with no user input.
		cacheBotWavePlayedSinceCompetitionStart = m_DisplayedCompetition.GetBotPlayedWavesSinceStartTime(botResults.nextSession);

		// lastWaveplayed starts at -1, so the first poll after the object is created always
		// redraws; later polls redraw only on a change.
		if (lastWaveplayed != cacheBotWavePlayedSinceCompetitionStart)
		{
			lastWaveplayed = cacheBotWavePlayedSinceCompetitionStart;
			FillResult();
			FillHeader();
		}

		// Choose the winner quickly, without waiting for the second inbetween-wave timer to make the bot wave.
		if (m_DisplayedCompetition.GetRemainingTimeForPlayerInSeconds() <= 0)
		{
			// This runs on every poll once the player's time is up, not just once.
			m_DisplayedCompetition.FillPlayerScoresWithZeros();
		}
	}

	/// <summary>
	/// Updates all the content: timers, score, wave number..
	/// </summary>
	public void ManuallyUpdateResultContent()
	{
		// Redraws without checking the wave count. lastWaveplayed is left untouched, so the next
		// poll may redraw again.
		UpdateTimer();
		// Fill Result Data
		FillResult();
		FillHeader();
	}


	/// <summary>
	/// Sets the current competition and contest heat.
	/// </summary>
	/// <param name="competition">Competition.</param>
	/// <param name="heat">Heat.</param>
	public void SetCurrentCompetitionAndContestHeat(YRFullCompetition competition, YRContestHeat heat)
	{
		// Only stores the references; nothing is redrawn until FillResult runs.
		m_DisplayedCompetition = competition;
		m_DisplayedHeat = heat;
	}
	#endregion

	/// <summary>
	/// Ends the current competition and checks if the human player has won.
	/// </summary>
	public void EndCompetition()
	{
		YRHeatSessionResults humanResults = m_DisplayedHeat.playerResults[m_HeatPlayerId];
		YRHeatSessionResults botResults = m_DisplayedHeat.playerResults[m_HeatBotId];

		// Fewer than 10 bot waves only logs an error; the end is still validated.
		int botPlayedWavesSinceLaunchTime = m_DisplayedCompetition.GetBotPlayedWavesSinceStartTime(botResults.nextSession);

		if (botPlayedWavesSinceLaunchTime < 10)
		{
			Debug.LogError("Bot hasn't finished playing yet.");
		}
		ValidateEndCompetition();
	}

	public void ValidateEndCompetition()
	{
		YRHeatSessionResults humanResults = m_DisplayedHeat.playerResults[m_HeatPlayerId];
		YRHeatSessionResults botResults = m_DisplayedHeat.playerResults[m_HeatBotId];

		// Force the completion of the competition
		m_DisplayedCompetition.FinishCurrentRound();
		// The round is closed before completion is checked. The winner is then decided from the
		// stored heatScore values, not from the displayed Player1_Score and Player2_Score.
		m_DisplayedCompetition.CheckCompleted();

		// Strictly greater: a tie counts as a loss.
		if (humanResults.heatScore > botResults.heatScore)
		{
			// The spot is looked up before the competition is cleared. It may be null, and that is
			// checked before unlocking.
			Spot spot = WorldMap.Instance.GetSpotFromID(Singleton<GameManager>.Instance.CurrentSpot.SpotUniqueID);

			// player wins
			SpotResult result = new SpotResult(Singleton<GameManager>.Instance.CurrentSpot.SpotUniqueID);
			// A win records three stars and marks every challenge of the spot as done.
			result.Stars = 3;
			for (int i = 0; i < result.Challenges.Length; ++i)
				result.Challenges[i] = true;

			Singleton<GameManager>.Instance.UserProfile.SetSpotResult(Singleton<GameManager>.Instance.CurrentSpot.RegionUniqueID,
																	Singleton<GameManager>.Instance.CurrentSpot.SpotUniqueID,
																	result);

			// The spot result is written first so that this Save stores it, and the display is
			// reset before the screen is popped.
			Singleton<GameManager>.Instance.ClearCurrentCompetition();
			Singleton<GameManager>.Instance.Save();
			ClearDisplayedCompetition();
			Instance.PopScreen();
			if (spot != null)
			{
				spot.UnlockNextSpot();
			}
			// The map only moves to the next spot when the camera is on the region map.
			if (UICameraAnimator.Instance.InRegionMap)
			{
				Singleton<GameManager>.Instance.ShowNextSpot();
			}

			TutorialManager.StartTutorialSequence("boss_success");
		}
		else
		{
			// player loses
			Singleton<GameManager>.Instance.DecreaseUserLives();
			// The loss path lowers the user's lives and then follows the same clear, save, reset
			// and pop sequence as a win, without writing a spot result.
			Singleton<GameManager>.Instance.ClearCurrentCompetition();
			Singleton<GameManager>.Instance.Save();
			ClearDisplayedCompetition();
			Instance.PopScreen();

			TutorialManager.StartTutorialSequence("boss_fail");
		}
	}

	//! Reset the one-shot variables to hide the displayed screen
	private void ClearDisplayedCompetition()
	{
		// -1 makes FillResult print "--". It also stays below any non-negative score in the
		// descending sort.
		Player1_Best1 = -1f;
		Player1_Best2 = -1f;
		Player1_Last = -1f;
		Player1_Score = -1f;
		
		Player2_Best1 = -1f;
		Player2_Best2 = -1f;
		Player2_Last = -1f;
		Player2_Score = -1f;
	}

	/// <summary>
	/// Fills the header with the user facebook image and level sessionName.
	/// </summary>
	private void FillHeader()
	{
		// The picture is applied whenever it exists, before the Facebook login check below.
		if (Singleton<GameManager>.Instance.ProfilePictureTexture != null)
		{
			// use the texture of the facebook profile
			Player1_HeaderTexture.mainTexture = Singleton<GameManager>.Instance.ProfilePictureTexture;
		}

		Header_LevelName.text = Singleton<GameManager>.Instance.CurrentSpot.m_SpotNameKey;
		Header_LevelName.MarkAsChanged();

		int humanPlayerHeatId = m_DisplayedCompetition.GetHumanPlayerId();
		YRHeatSessionResults humanResults = m_DisplayedHeat.playerResults[humanPlayerHeatId];

		// A tie gives player 1 the first badge. On the very first call both scores are still -1,
		// which also counts as a tie.
		if (Player1_Score >= Player2_Score)
		{
			Player1_Medal1.SetActive(true);
			Player2_Medal2.SetActive(true);
			Player1_Medal2.SetActive(false);
			Player2_Medal1.SetActive(false);
		}
		else
		{
			Player1_Medal1.SetActive(false);
			Player2_Medal2.SetActive(false);
			Player1_Medal2.SetActive(true);
			Player2_Medal1.SetActive(true);
		}

		// FB.IsLoggedIn is the Facebook SDK login state. When true, the profile picture goes to
		// all three player-1 textures.
		if (FB.IsLoggedIn)
		{
			// use the texture of the facebook profile
			Player1_HeaderTexture.mainTexture = Singleton<GameManager>.Instance.ProfilePictureTexture;
			Player1_ResultTexture.mainTexture = Singleton<GameManager>.Instance.ProfilePictureTexture;
			Final_Player1_ResultTexture.mainTexture = Singleton<GameManager>.Instance.ProfilePictureTexture;
		}

		// use the texture of the rider
		Texture2D rider_texture = UIRider.GetRiderTextureFromID(Singleton<GameManager>.Instance.CurrentSpot.Mission.TipRiderID);
		// An unknown rider ID is replaced by "sample_rider" and written back into the mission, so
		// the name lookups in FillResult and FillFinal use the same fallback rider.
		if (rider_texture == null)
		{
			Singleton<GameManager>.Instance.CurrentSpot.Mission.TipRiderID = "sample_rider";
			rider_texture = UIRider.GetRiderTextureFromID(Singleton<GameManager>.Instance.CurrentSpot.Mission.TipRiderID);
		}
		Player2_HeaderTexture.mainTexture = rider_texture;
		Player2_ResultTexture.mainTexture = rider_texture;
		Final_Player2_ResultTexture.mainTexture = rider_texture;
	}

	/// <summary>
	/// Fills the display elements with the current competition and contest heat
	/// </summary>
	private void FillResult()
	{
		// Each guard returns early and leaves every label as it was.
		if (m_DisplayedHeat == null)
		{
			Debug.LogError("[UIScreenCompetition] Trying to fill Result but there is no active contest heat");
			return;
		}

		// retrieve ID of the human player to look at the massive pile of information attached to him
		m_HeatPlayerId = m_DisplayedCompetition.GetHumanPlayerId();
		// -1 is the not-found value. The ids stored here are later used by UpdateResultContent,
		// EndCompetition and ShowPresentationOrFinal.
		if (m_HeatPlayerId == -1)
		{
			Debug.LogError("NO HUMAN PLAYER IN COMPETITION.");
			return;
		}

		// The first bot found is treated as the single opponent.
		m_HeatBotId = m_DisplayedCompetition.GetFirstBotId();
		if (m_HeatBotId == -1)
		{
			Debug.LogError("NO BOT IN COMPETITION.");
			return;
		}

		Player2_Name.text = UIRider.GetRiderNameByID(Singleton<GameManager>.Instance.CurrentSpot.Mission.TipRiderID);
		Player2_Name.MarkAsChanged();

		float newScore;
		int playedWaves;

		YRHeatSessionResults humanResults = m_DisplayedHeat.playerResults[m_HeatPlayerId];
		// ProcessScore runs before heatScore is read so that the total is current.
		humanResults.ProcessScore();

		Player1_Score = humanResults.heatScore;

		// nextSession counts the waves played, so base10scores[0 .. nextSession-1] are valid. The
		// first two waves seed the bests and the latest wave gives Last.
		if (humanResults.nextSession > 0)
		{
			Player1_Best1 = humanResults.base10scores[0];
			Player1_Last = humanResults.base10scores[humanResults.nextSession - 1];
		}
		if (humanResults.nextSession > 1)
		{
			Player1_Best2 = humanResults.base10scores[1];
		}

		// sort them descending
		if (Player1_Best1 < Player1_Best2)
		{
			// After this swap, Best1 >= Best2. With one wave played, Best2 stays -1.
			float temp = Player1_Best1;
			Player1_Best1 = Player1_Best2;
			Player1_Best2 = temp;
		}

		if (humanResults.nextSession > 2)
		{
			// Keeps the top two scores in one pass. Scores [4, 7, 5, 9] seed 4 and 7, which swap
			// to 7 and 4; wave 5 replaces Best2, giving 7 and 5; wave 9 beats both, giving 9 and
			// 7. Last is 9.
			for (int i = 2; i < humanResults.nextSession; ++i)
			{
				newScore = humanResults.base10scores[i];
				if (newScore > Player1_Best2)
				{
					if (newScore > Player1_Best1)
					{
						Player1_Best2 = Player1_Best1;
						Player1_Best1 = newScore;
					}
					else
					{
						Player1_Best2 = newScore;
					}
				}
			}
		}

		// This is an exact comparison against the sentinel; any other value is printed rounded to
		// two decimals.
		if (Player1_Best1 == -1f)
		{
			Label_Player1_Best1.text = resultNA;
		}
		else
		{
			Label_Player1_Best1.text = Math.Round(Player1_Best1, 2).ToString("0.00");
		}
		Label_Player1_Best1.MarkAsChanged();

		if (Player1_Best2 == -1f)
		{
			Label_Player1_Best2.text = resultNA;
		}
		else
		{
			Label_Player1_Best2.text = Math.Round(Player1_Best2, 2).ToString("0.00");
		}
		Label_Player1_Best2.MarkAsChanged();

		if (Player1_Score == -1f)
		{
			Label_Player1_Score.text = resultNA;
		}
		else
		{
			Label_Player1_Score.text = Math.Round(Player1_Score, 2).ToString("0.00");
		}
		Label_Player1_Score.MarkAsChanged();

		if (Player1_Last == -1f)
		{
			Label_Player1_Last.text = resultNA;
		}
		else
		{
			Label_Player1_Last.text = Math.Round(Player1_Last, 2).ToString("0.00");
		}
		Label_Player1_Last.MarkAsChanged();

		// The human counter is capped at 10 here.
		playedWaves = Mathf.Min(10, humanResults.nextSession);
		Player1_WaveCounter.text = playedWaves.ToString() + "/10";
		Player1_WaveCounter.MarkAsChanged();

		// Bot
		humanResults = m_DisplayedHeat.playerResults[m_HeatBotId];
		// From here on, humanResults holds the bot's results. The bot is scored only over the
		// waves counted so far, through ProcessScoreForXWaves, not over its whole nextSession.
		cacheBotWavePlayedSinceCompetitionStart = m_DisplayedCompetition.GetBotPlayedWavesSinceStartTime(humanResults.nextSession);
		// The skip button is hidden once the bot has played all 10 waves.
		if (cacheBotWavePlayedSinceCompetitionStart >= 10)
		{
			SkipBotWaveButton.SetActive(false);
		}
		else
		{
			SkipBotWaveButton.SetActive(true);
		}

		Player2_Score = humanResults.ProcessScoreForXWaves(cacheBotWavePlayedSinceCompetitionStart);
		if (cacheBotWavePlayedSinceCompetitionStart > 0)
		{
			Player2_Best1 = humanResults.base10scores[0];
			Player2_Last = humanResults.base10scores[cacheBotWavePlayedSinceCompetitionStart - 1];
		}
		if (cacheBotWavePlayedSinceCompetitionStart > 1)
		{
			Player2_Best2 = humanResults.base10scores[1];
		}

		// sort them descending
		if (Player2_Best1 < Player2_Best2)
		{
			float temp = Player2_Best1;
			Player2_Best1 = Player2_Best2;
			Player2_Best2 = temp;
		}

		if (cacheBotWavePlayedSinceCompetitionStart > 2)
		{
			for (int i = 2; i < cacheBotWavePlayedSinceCompetitionStart; ++i)
			{
				newScore = humanResults.base10scores[i];
				if (newScore > Player2_Best2)
				{
					if (newScore > Player2_Best1)
					{
						Player2_Best2 = Player2_Best1;
						Player2_Best1 = newScore;
					}
					else
					{
						Player2_Best2 = newScore;
					}
				}
			}
		}

		if (Player2_Best1 == -1f)
		{
			Label_Player2_Best1.text = resultNA;
		}
		else
		{
			Label_Player2_Best1.text = Math.Round(Player2_Best1, 2).ToString("0.00");
		}
		Label_Player2_Best1.MarkAsChanged();

		if (Player2_Best2 == -1f)
		{
			Label_Player2_Best2.text = resultNA;
		}
		else
		{
			Label_Player2_Best2.text = Math.Round(Player2_Best2, 2).ToString("0.00");
		}
		Label_Player2_Best2.MarkAsChanged();

		if (Player2_Score == -1f)
		{
			Label_Player2_Score.text = resultNA;
		}
		else
		{
			Label_Player2_Score.text = Math.Round(Player2_Score, 2).ToString("0.00");
		}
		Label_Player2_Score.MarkAsChanged();

		if (Player2_Last == -1f)
		{
			Label_Player2_Last.text = resultNA;
		}
		else
		{
			Label_Player2_Last.text = Math.Round(Player2_Last, 2).ToString("0.00");
		}
		Label_Player2_Last.MarkAsChanged();

		// Unlike the human counter, the bot counter is not capped.
		playedWaves = cacheBotWavePlayedSinceCompetitionStart;
		Player2_WaveCounter.text = playedWaves.ToString() + "/10";
		Player2_WaveCounter.MarkAsChanged();

		// Both are hidden first, then exactly one is shown. The wait text shows only while the
		// human has played 10 waves and the bot has not; otherwise Next shows.
		ResultNextButton.SetActive(false);
		ResultWaitText.SetActive(false);

		if ((m_DisplayedHeat.playerResults[m_HeatPlayerId].nextSession >= 10) && (cacheBotWavePlayedSinceCompetitionStart < 10))
		{
			ResultWaitText.SetActive(true);
		}
		else
		{
			ResultNextButton.SetActive(true);
		}

		// display the target
		ScoreToReach.SetActive(false);
		LowScore.SetActive(false);
		HighScore.SetActive(false);

		// The target is the bot's two best waves minus the human's best wave, each clamped to
		// 0..10, so -1 sentinels count as 0. Bot 8.5 and 7.0 with human best 6.0 gives 9.50.
		float score = Mathf.Clamp(Player2_Best1, 0f, 10f) + Mathf.Clamp(Player2_Best2, 0f, 10f) - Mathf.Clamp(Instance.Player1_Best1, 0f, 10f);

		// A target above 10 or at most 0 shows LowScore. Otherwise, if the human leads, HighScore
		// shows; if not, the number shows. Bot 3 and 2 with human best 6 gives -1, so LowScore
		// shows.
		if ((score > 10) || (score <= 0))
		{
			LowScore.SetActive(true);
		}
		else if (Player1_Score > Player2_Score)
		{
			HighScore.SetActive(true);
		}
		else
		{
			Score_Target.text = Math.Round(score, 2).ToString("0.00");
			Score_Target.MarkAsChanged();
			ScoreToReach.SetActive(true);
		}
	}

	/// <summary>
	/// Fills the final screen with content
	/// </summary>
	private void FillFinal()
	{
		// These are the same guards as in FillResult; each one returns before anything is drawn.
		if (m_DisplayedHeat == null)
		{
			Debug.LogError("[UIScreenCompetition] Trying to fill Result but there is no active contest heat");
			return;
		}

		// retrieve ID of the human player to look at the stuff displayed on the screen.
		m_HeatPlayerId = m_DisplayedCompetition.GetHumanPlayerId();
		if (m_HeatPlayerId == -1)
		{
			Debug.LogError("NO HUMAN PLAYER IN COMPETITION.");
			return;
		}

		m_HeatBotId = m_DisplayedCompetition.GetFirstBotId();
		if (m_HeatBotId == -1)
		{
			Debug.LogError("NO BOT IN COMPETITION.");
			return;
		}

		Final_Player2_Name.text = UIRider.GetRiderNameByID(Singleton<GameManager>.Instance.CurrentSpot.Mission.TipRiderID);
		Final_Player2_Name.MarkAsChanged();

		// The scores cached by the last FillResult are printed; they are not recomputed here.
		Final_Label_Player1_Score.text = Math.Round(Player1_Score, 2).ToString("0.00");
		Final_Label_Player1_Score.MarkAsChanged();

		Final_Label_Player2_Score.text = Math.Round(Player2_Score, 2).ToString("0.00");
		Final_Label_Player2_Score.MarkAsChanged();

		Final_Player1_WaveCounter.text = "10/10";
		Final_Player1_WaveCounter.MarkAsChanged();

		Final_Player2_WaveCounter.text = cacheBotWavePlayedSinceCompetitionStart.ToString() + "/10";
		Final_Player2_WaveCounter.MarkAsChanged();

		Final_Success.SetActive(false);
		Final_Failure.SetActive(false);

		// A tie shows failure, which matches the strict comparison in ValidateEndCompetition.
		if (Player1_Score > Player2_Score)
		{
			Final_Success.SetActive(true);
		}
		else
		{
			Final_Failure.SetActive(true);
		}

		// Human
		YRHeatSessionResults humanResults = m_DisplayedHeat.playerResults[m_HeatPlayerId];
		// This overwrites the "10/10" set above with the human's actual wave count, uncapped here
		// unlike in FillResult.
		int playedWaves = humanResults.nextSession;
		Final_Player1_WaveCounter.text = playedWaves.ToString() + "/10";
		Final_Player1_WaveCounter.MarkAsChanged();
	}

	public void UpdateTimer()
	{
		// Once the bot has played all 10 waves, the timer freezes at "00:00", which has two fields
		// instead of three.
		if (cacheBotWavePlayedSinceCompetitionStart >= 10)
		{
			m_TotalTimeToDisplay = -1;
			m_TimeToDisplay = "00:00";

			Player2_Timer.text = m_TimeToDisplay;
		}
		else
		{	
			// Counts down to the next wave boundary measured from startingDate in local time. With
			// timeBetweenWaves 3600 and 4000 s elapsed, 4000 % 3600 = 400, so the countdown is
			// 3200, shown as 00:53:20. The countdown runs from 1 to timeBetweenWaves, and a
			// timeBetweenWaves of 0 throws DivideByZeroException.
			TimeSpan interval = (System.DateTime.Now - m_DisplayedCompetition.startingDate);
			int totalElapsedTime = (int)interval.TotalSeconds;

			int timeElapsedSinceLaunch = totalElapsedTime % (m_DisplayedCompetition.timeBetweenWaves);
			int countDown = m_DisplayedCompetition.timeBetweenWaves - timeElapsedSinceLaunch;

			m_TotalTimeToDisplay = countDown;

			// Hours are not wrapped at 24, and each field is padded to at least two digits.
			int hours = (countDown / 3600);
			int minutes = (countDown / 60) % 60;
			int seconds = (countDown) % 60;
			string stringSecond = seconds.ToString();
			string stringMinute;
			if (minutes < 10)
			{
				stringMinute = "0" + minutes.ToString();
			}
			else
			{
				stringMinute = minutes.ToString();
			}
			string stringHour;
			if (hours < 10)
			{
				stringHour = "0" + hours.ToString();
			}
			else
			{
				stringHour = hours.ToString();
			}

			if (stringSecond.Length == 1)
				stringSecond = "0" + stringSecond;

			m_TimeToDisplay = stringHour + ":" + stringMinute + ":" + stringSecond;

			Player2_Timer.text = m_TimeToDisplay;
		}
	}

	/// <summary>
	/// Shows the presentation or final result screen depending on the timer.
	/// </summary>
	public void ShowPresentationOrFinal()
	{
		// This relies on m_HeatPlayerId having been set by an earlier FillResult or FillFinal.
		YRHeatSessionResults humanResults = m_DisplayedHeat.playerResults[m_HeatPlayerId];
		// Player win if he ends its 10 waves before the player-bot ends his 10 waves.
		if ((cacheBotWavePlayedSinceCompetitionStart >= 10) && (Player1_Score > Player2_Score))
		{
			ShowFinalResult();
		}
		else if ((humanResults.nextSession >= 10) && (RetryMode == false))
		{
			// The human has finished but the bot has not, so a popup blocks progress. Once the bot
			// is done, the final result shows. In retry mode, or with waves still to play, the
			// presentation shows.
			if (cacheBotWavePlayedSinceCompetitionStart < 10)
			{
				// The player isn't allowed to continue until the player-bot finish too.
				UIScreenPopup.ShowPopupInformation("Waiting for opponent", "Sorry, you must wait for your opponent to finish all his waves", "OK", null);
			}
			else
			{
				ShowFinalResult();
			}
		}
		else
		{
			ShowPresentation();
		}
	}

	/// <summary>
	/// Shows the result screen, display Results, score bots vs humans.
	/// </summary>
	public void ShowResult()
	{
		// Leaving retry mode also clears every booster selection.
		if (RetryMode)
		{
			LeavePresentationRetryMode();
		}
		// Panels switch by attaching fade components; only panels that are active get a fade-out.
		if (Presentation.activeSelf)
		{
			Presentation.AddComponent<UIScreenFadeOut>();
		}
		
		Result.AddComponent<UIScreenFadeIn>();
		Result.SetActive(true);

		if (Final.activeSelf)
		{
			Final.AddComponent<UIScreenFadeOut>();
		}

		FillResult();
	}

	public void HideResult()
	{
		// Removes any fade-in still on the panel, so the panel carries only the fade-out.
		if (Result.GetComponent<UIScreenFadeIn>() != null)
		{
			Destroy(Result.GetComponent<UIScreenFadeIn>());
		}
		Result.AddComponent<UIScreenFadeOut>();
	}

	/// <summary>
	/// Shows the presentation screen, display player vs bot and credit points.
	/// </summary>
	public void ShowPresentation()
	{
		// Unlike ShowResult and ShowFinalResult, this does not leave retry mode.
		Presentation.AddComponent<UIScreenFadeIn>();
		Presentation.SetActive(true);

		if (Result.activeSelf)
		{
			Result.AddComponent<UIScreenFadeOut>();
		}
		if (Final.activeSelf)
		{
			Final.AddComponent<UIScreenFadeOut>();
		}

		TutorialManager.StartTutorialSequence("boss_play");
	}

	/// <summary>
	/// Shows the final result screen.
	/// </summary>
	public void ShowFinalResult()
	{
		if (RetryMode)
		{
			LeavePresentationRetryMode();
		}
		// The final labels are filled before the panels start to change.
		FillFinal();

		if (Presentation.activeSelf)
		{
			Presentation.AddComponent<UIScreenFadeOut>();
		}
		if (Result.activeSelf)
		{
			Result.AddComponent<UIScreenFadeOut>();
		}

		Final.AddComponent<UIScreenFadeIn>();
		Final.SetActive(true);
	}

	/// <summary>
	/// Function called by the UI Trigger
	/// Skips the time until the next wave.
	/// </summary>
	public void SkipBotWaveTime()
	{
		// The competition advances the bot's timing first. Then the screen is redrawn at once
		// instead of waiting for the poll, and the change is saved.
		m_DisplayedCompetition.SkipBotWaveTime();
		ManuallyUpdateResultContent();

		Singleton<GameManager>.Instance.Save();
	}
}
