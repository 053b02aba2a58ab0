/*
 * YRRun tracks one run's timing, score, wave and counts of tubes, cutbacks and tricks. YRRunLog
 * keeps a list of typed YRLogEntry events plus two text buffers, and renders the events as JSON.
 * StartRun sets startTime and creates nbTrick, so it must come before AddTrick and FinishRun.
 * Clear empties only the text buffers, so GenerateCompleteLog covers every entry added since the
 * log was built.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class YRLogEntry {

	DateTime eventTime;
	YRLogType eventType;
	Dictionary<string, string> eventLog;

	public YRLogEntry(YRLogType type, Dictionary<string, string> log){
		// Local time. ToJSON writes it as long date and time strings formatted for the current
		// culture.
		eventTime = DateTime.Now;
		eventType = type;
		eventLog = log;
	}

	public JSONObject ToJSON(){

		JSONObject entry = new JSONObject();

		entry.AddField("date", eventTime.ToLongDateString());
		entry.AddField("time", eventTime.ToLongTimeString());

		entry.AddField("type",Enum.GetName(typeof(YRLogType), eventType));

		// Built from the stored dictionary when ToJSON is called, so changes made to that
		// dictionary after the entry was added still appear.
		JSONObject contentEntry = new JSONObject(eventLog);
		entry.AddField("content", contentEntry);


		return entry;
	}
	
}

public class YRRun : IYRLogabble {
	
	public Spot	spotInfo {get;set;}
	public YRMission missionInfo {get;set;}
	public string waveName {get;set;}
	public float	duration {get;set;}
	public float	waveTime {get;set;}
	public float	totalScore {get;set;}
	public string	exitReason {get;set;}

	private float startTime;
	private float endTime;

	public int nbTube;
	public int nbCutback;
	public Dictionary<YRTrickName, int> nbTrick;
	
	public YRRun() {}
	
	
	public void StartRun(YRRunLog log){
		startTime = Time.time;

		nbTube = 0;
		nbCutback = 0;
		// A fresh dictionary for each run, so trick counts from the previous run are dropped.
		nbTrick = new Dictionary<YRTrickName, int>();

		log.Clear();
	}
	
	public void FinishRun(YRRunLog log){

		endTime = Time.time;
		// Seconds of Unity game time between StartRun and this call.
		duration = endTime - startTime;

		log.SetRunInfos("\nTotalScore : "+totalScore+"\nWave Time : "+waveTime);
	}

	/// <summary>
	/// Stores the exit reason and duration but writes nothing to a log.
	/// </summary>
	public void FinishRun(string reason){
		exitReason = reason;
		endTime = Time.time;
		duration = endTime - startTime;
	}
	
	public void SetWaveName(string waveName){
		this.waveName = waveName;
	}

	public void SetWaveTime(float waveTime){
		this.waveTime = waveTime;
	}
	
	public void SetTotalScore(float totalScore){
		this.totalScore = totalScore;
	}
	
	public void AddTube(){
		nbTube++;
	}

	public void AddCutback(){
		nbCutback++;
	}
	
	public void AddTrick(YRTrickName trick){
		// The first occurrence of a trick stores 1, and later ones add 1.
		if(!nbTrick.ContainsKey(trick)){
			nbTrick[trick] = 1;
		}else{
			nbTrick[trick]++;
		}
	}
	
	public Dictionary<string, string> Serialised(){

		Dictionary<string, string> jsonRun = new Dictionary<string, string>();
		// spotInfo and waveName must be set before this call, since both are dereferenced.
		jsonRun.Add("Spot name", this.spotInfo.name);
		jsonRun.Add("Wave",this.waveName.ToString());
		jsonRun.Add("Duration",""+duration);
		jsonRun.Add("WaveTime",""+waveTime);
		jsonRun.Add("TotalScore",""+totalScore);

		return jsonRun;
	}


	public bool isExitByUser(){
		// Only the exact string "PLAYER" counts as a user exit. A null reason gives false.
		return this.exitReason == "PLAYER";
	}
}

public class YRRunLog  {

	List<YRLogEntry> entryList;

	StringBuilder runInfos;
	StringBuilder logText;
	/// <summary>
	/// The content of the last cutback or fall entry; each entry gets its own, as YRLogEntry keeps
	/// a reference to it.
	/// </summary>
	private Dictionary<string, string> tmpContent = new Dictionary<string, string>();
	
	public YRRunLog() {
		entryList = new List<YRLogEntry>();
		logText = new StringBuilder();
		runInfos = new StringBuilder();
	}
	
	public string log {
		get {
			// The run infos, a blank line, then the accumulated log lines.
			return runInfos.ToString()+"\n\n"+logText.ToString();
		}
	}
	
	public void Clear() {
		logText = new StringBuilder();
		runInfos = new StringBuilder();
	}
	
	public void SetRunInfos(string runInfo){
		runInfos.Append(runInfo+"\n\n");
	}	

	public void AddLogLine(string logLine) {
		logText.Append(logLine+"\n");
	}
	
	public void AddEmptyLine() {
		logText.Append("\n");
	}	

	public void AddEntry(YRLogType type, Dictionary<string, string> infos){
		entryList.Add(new YRLogEntry(type, infos));
	}

	public void AddTrickEntry(YRTrickDone trickInfos){
		AddEntry(YRLogType.TRICK, trickInfos.Serialised());
	
	}

	public void AddCutbackEntry(float cutbackScore){
		// A new dictionary per entry keeps earlier entries from sharing this content.
		tmpContent = new Dictionary<string, string>();
		tmpContent.Add("score", cutbackScore.ToString());
		AddEntry(YRLogType.CUTBACK, tmpContent);
		
	}

	public void AddTubeEntry(YRTube tubeInfos){
		AddEntry(YRLogType.TUBE, tubeInfos.Serialised());
	}

	public void AddFallEntry(){
		tmpContent = new Dictionary<string, string>();
		tmpContent.Add("reason","TODO");
		AddEntry(YRLogType.FALL, tmpContent);	
	}

	public string Log() {
		return logText.ToString();
	}
	
	public string GenerateCompleteLog(){
		return GenerateCompleteLog(false);
	}	

	public string GenerateCompleteLog(bool fancy){

		JSONObject jsonLog = new JSONObject();

		// Entries are appended in the order they were added.
		foreach(YRLogEntry entry in entryList){
			jsonLog.Add(entry.ToJSON());
		}

		return jsonLog.ToString(fancy);
	}

}
