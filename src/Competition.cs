/*
 * Abstract base for competition spots: it holds the player count, the human id, the bot list,
 * score scaling and multi-heat timing, and it loads a prefab whose Spot and Mission components are
 * then reconfigured. LoadCompetitionSpotModel must run and find both components before
 * ConfigCompetitionSpot, which writes to spot and mission directly.
 */
using System.Collections.Generic;
using UnityEngine;


public abstract class Competition : Spot {
	
	// Player infos
	public int nbPlayers;
	public int humanPlayer;
	public List<string> botNames;

	// Score
	public float scoreForMaxPoints;

	// Multi-heat infos
	public int timeBetweenWaves = 15;

	public abstract void SubmitScore(float score);

	// Competition Spot Model
	public GameObject HeatSessionSpotModel;
	public Spot spot;
	public Mission mission;
	public float scoreBossMin;
	public float scoreBossMax;

	public List<YRPlayerHeat> bots;

	// Status
	public YRCompetitionStatus status;

	// Checks
	protected abstract void CheckCompleted();


	protected Competition() { }

	protected void LoadCompetitionSpotModel(){

		if(HeatSessionSpotModel == null){
			// Loaded only when no model has been assigned. A missing asset leaves the field null,
			// which is logged here, and the component lookup below is then skipped.
			HeatSessionSpotModel = Resources.Load("Prefabs/Competition/CompetitionSpot") as GameObject;

			if(HeatSessionSpotModel == null){
				Debug.LogWarning("Unable to load Competition Spot");
			}
		}

		if(HeatSessionSpotModel!=null){

			spot = HeatSessionSpotModel.GetComponent<Spot>();
			mission = HeatSessionSpotModel.GetComponent<Mission>();

			if(spot == null || mission == null){
				Debug.LogWarning("Unable to find Spot Components");
			}
		}

	}

	public void ConfigCompetitionSpot(int spotId, string spotName, string waveId){
		spot.SpotUniqueID = spotId;
		spot.name = spotName;

		mission.m_WaveID = waveId;
	}
}
