/*
 * Debug component that drives the FullCompetition it is given. On Start it reads a competition
 * from an XML file through YRCompetitionLoader and marks it in progress. Its public methods
 * forward calls to that competition, and yrCompet mirrors the current YRFullCompetition so it can
 * be inspected.
 */
using UnityEngine;
using System.IO;

public class CompetitionTester : MonoBehaviour {

	
	public FullCompetition competition; //test

	public YRFullCompetition yrCompet;

	// Checks
	public bool readyForNextRound;

	public bool printCompet = true;

	// Use this for initialization
	void Start () {

		// TEST LOAD
		StreamReader reader = new StreamReader(@"C:/xml.xml");
		// LoadCompetition closes this reader itself, so it must not be used afterwards.
		competition.YRFullCompet = YRCompetitionLoader.Instance.LoadCompetition(reader);

		if(competition.YRFullCompet != null){
			competition.status = YRCompetitionStatus.PROGRESS;

			yrCompet = competition.YRFullCompet;

		}else{
			Debug.Log("NULL LAME ");
		}
		
	}

	public void StartFullCompetition(){
		competition.StartNewCompetition();
		
		// StartNewCompetition replaces YRFullCompet with a new object, so the mirror has to be
		// refreshed.
		yrCompet = competition.YRFullCompet;
	}

	// Debug

	public void SubmitScore(float score){
		competition.SubmitScore(score);
	}

	public void ValidateCurrentHeat(){
		competition.ValidateCurrentHeat();
	}

	public void StartNextRound(){
		competition.StartNextRound();
	}
}
