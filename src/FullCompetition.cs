/*
 * Runs a competition through a YRFullCompetition and keeps the inherited status in step with it.
 * StartNewCompetition builds the competition from the inherited settings and records the human's
 * id. Score submission, heat validation and round setup then delegate to the competition and
 * re-check its flags. Status goes INACTIVE (after world-map load), then PROGRESS, then
 * ROUND_COMPLETED once the competition reports completed, then FINISHED once it reports finished,
 * and StartNextRound sets it back to PROGRESS. The score range and timing come from the world-map
 * JSON read in InitFromJson.
 */
using UnityEngine;


public class FullCompetition : Competition {

	protected YRFullCompetition m_fullCompet;
	public YRFullCompetition YRFullCompet {
		get { return m_fullCompet; }
		set { m_fullCompet = value; }
	}

	// Multi-heat infos
	public YRContestHeat currentHeat {get; protected set;}

	public FullCompetition() { }

	public void StartNewCompetition(){

		// One human is requested, so the utils give id 0 to the human and ids 1 to nbPlayers-1 to
		// bots scored between scoreBossMin and scoreBossMax. For example, nbPlayers 4 gives human
		// 0 and bots 1, 2 and 3.
		m_fullCompet  = YRCompetitionUtils.CreateFullCompetition(nbPlayers, 1, scoreForMaxPoints, timeBetweenWaves, scoreBossMin, scoreBossMax);
		m_fullCompet.SpotUniqueId = SpotUniqueID;
		SetupPlayers();
		status = YRCompetitionStatus.PROGRESS;
	}

	public void SetupPlayers(){

		// If several players are human, the last one wins. If none is, humanPlayer keeps its
		// previous value.
		foreach(YRPlayerHeat player in m_fullCompet.players){
			if(player.isHuman){
				humanPlayer = player.id;
			}
		}
	}

	public void SaveCompetition(){
		string saveResult = YRCompetitionLoader.Instance.SaveCompetition(m_fullCompet);
		Debug.Log(saveResult);
	}

	override public void SubmitScore(float score){
		// Scores always go to humanPlayer, so SetupPlayers, run through StartNewCompetition, must
		// have set it first.
		m_fullCompet.SetScore(humanPlayer, score);
		CheckCompleted();
	}

	public void OverwriteLowestScore(float score){
		m_fullCompet.OverwriteLowestScore(humanPlayer, score);
		CheckCompleted();	
	}

	public void ValidateCurrentHeat(){
		// CheckCompleted may set ROUND_COMPLETED first. The finished test runs afterwards, so
		// FINISHED takes precedence on the last round.
		m_fullCompet.FinishCurrentRound();
		CheckCompleted();

		if(m_fullCompet.finished){
			if(AppParams.Instance.logCompetition){
				Debug.Log("COMPETITION IS FINISHED");
			}
			
			status = YRCompetitionStatus.FINISHED;
		}
	}

	public void StartNextRound(){
		if(AppParams.Instance.logCompetition){
			Debug.Log("Start next round");
		}
		
		status = YRCompetitionStatus.PROGRESS;
		m_fullCompet.InitNextRound();
	}

	protected override void CheckCompleted(){
		m_fullCompet.CheckCompleted();
		
		if(m_fullCompet.completed){
			if(AppParams.Instance.logCompetition){
				Debug.Log("ROUND IS COMPLETE");
			}
			status = YRCompetitionStatus.ROUND_COMPLETED; 
		}
	}

	// Wordlmap
	public override void InitFromJson(JSONObject spotCompetJson, WorldmapImportHelper importHelper) {
		
		base.InitFromJson(spotCompetJson, importHelper);
		
		// Placed after the base import, so every spot starts inactive until a competition is
		// started or loaded.
		status = YRCompetitionStatus.INACTIVE;
	
		// A spot with no Mission component skips the mission's fields and reads the rest.
		if(m_Mission == null) {m_Mission = this.gameObject.GetComponent<Mission>();}

		if(m_Mission != null) {
			m_Mission.InitFromJson(spotCompetJson);
			spotCompetJson.GetField(ref m_Mission.m_WaveID, "waveID");
			spotCompetJson.GetField(ref m_Mission.TipRiderID, "RiderID");
		}

		// The JSON key "ScoreFor10" feeds scoreForMaxPoints.
		spotCompetJson.GetField(ref scoreForMaxPoints, "ScoreFor10");
		spotCompetJson.GetField(ref scoreBossMin, "scoreBossMin");
		spotCompetJson.GetField(ref scoreBossMax, "scoreBossMax");
		spotCompetJson.GetField(ref timeBetweenWaves, "WaveFrequency");

		LineRenderer line = GetComponent<LineRenderer>();
		if(line!=null){
			// DestroyImmediate removes the LineRenderer at once rather than at the end of the
			// frame.
			DestroyImmediate(line);
		}
	}

	/// <summary>
	/// Builds a non-human heat player from a bot's JSON: its RiderID goes into botNames and its
	/// score range onto the player. Both botNames and bots must already be non-null lists.
	/// </summary>
	private void AddBot(JSONObject botJSon){
		YRPlayerHeat bot = new YRPlayerHeat(false);
		string riderId = string.Empty;
		botJSon.GetField(ref riderId, "RiderID");

		botNames.Add(riderId);
		
		float scoreMin = 0f;
		botJSon.GetField(ref scoreMin, "scoreBossMin");
		
		bot.scoreMin = scoreMin;
		
		float scoreMax = 0f;
		botJSon.GetField(ref scoreMax, "scoreBossMax");
		
		bot.scoreMax = scoreMax;

		Debug.Log("Add bot : "+riderId+", score min : "+scoreMin+", scorec max : "+scoreMax);
		bots.Add(bot);
	}


}
