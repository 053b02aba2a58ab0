/*
 * Holds one trick step's rider and wave state at its start and turns it into a score.
 * ProcessTiming or SetTimingValues captures the start values. ProcessScore then builds a
 * YRStepTrickScore from them with both calibrations, and ProcessFinalStep, the getters and
 * ToString read that score, so ProcessScore has to run before any of them. Cancel stops
 * ProcessFinalStep from changing the score.
 */
using UnityEngine;

public class YRStepTrick {


	private float riderStartAngle;
	private float riderStartSpeed;
	private float riderStartHeight;
	private float waveStartBreaking;
	private float waveStartHollow;

	public YRTrickName idTrick { get; protected set; }
	public string screenName { get; protected set; }
	public string endStepName { get; protected set; }
	public bool cancelled { get; protected set; }
	public YRStepTrickScoreConfig scoreConfig { get; protected set; }
	public YRStepTrickScore stepScore { get; protected set; }

	protected string animName;
	protected int stepReached;

	/// <summary>
	/// The timing fields stay zero until ProcessTiming or SetTimingValues runs.
	/// </summary>
	public YRStepTrick(YRTrickName idTrick, string screenName, YRStepTrickScoreConfig scoreConfig) {
		this.idTrick = idTrick;
		this.screenName = screenName;
		this.scoreConfig = scoreConfig;
	}	
		
	// ----------
	// ADM AND COMUNICATION
	// -----------
	public void ProcessTiming( YRRiderCtrl _rider ){
		SetTimingValues (_rider);
	}

	public void SetTimingValues ( float riderStartAngle , float riderStartSpeed , float riderStartHeight , float waveStartBreaking , float waveStartHollow ){
		this.riderStartAngle = riderStartAngle;
		this.riderStartSpeed = riderStartSpeed;
		this.riderStartHeight = riderStartHeight;
		this.waveStartBreaking = waveStartBreaking;
		this.waveStartHollow = waveStartHollow;
	}
	/// <summary>
	/// Speed is stored as a fraction of the rider's max speed and height as y over the rider's
	/// height; for example, speed 8 with max 10 gives 0.8. Angle, wave state and hollow are stored
	/// as returned.
	/// </summary>
	public void SetTimingValues ( YRRiderCtrl _rider ) {
		riderStartAngle = _rider.getRotationY ();
		riderStartSpeed = _rider.getSpeed () / _rider.getMaxSpeed();
		riderStartHeight = _rider.y / _rider.getHeight () ;
		waveStartBreaking = _rider.getStateAndTime ();
		waveStartHollow = _rider.getHollow ();
	}

	public void ProcessScore( YRTrickCalibration trickCalibration , YRScoreCalibration scoreCalibration ) {
		// Each call replaces the previous score object, which discards any final-step result
		// already applied to it.
		stepScore = new YRStepTrickScore(trickCalibration, scoreCalibration, scoreConfig, riderStartAngle, riderStartSpeed, riderStartHeight, waveStartBreaking, waveStartHollow);
		if (AppParams.Instance.logScore)
						Debug.Log ("[SSS] Step Trick : " + screenName + 
						           " - TmgScore : " + stepScore.scoreSum + "/10" +
						           "\nClass : " + stepScore.finalClassification + 
						           " - Score : " + stepScore.finalScore );
	}

	public void ProcessFinalStep( string stepName , int repeatMalus ){
		// Once the step is cancelled, the end step name stays unset and the score is not
		// validated; nothing resets the flag.
		if (!cancelled) {
			endStepName = stepName;
			stepScore.ValidateFinalStep( stepName , repeatMalus );
		}
	}

	public float GetFinalScore () {
		return stepScore.finalScore;
	}

	public string GetFinalClassificationName () { 
		return YRTimingClassificationUtil.convertYRTimingClassificationToText (stepScore.finalClassification);
	}

	public float GetFinalTimingScoreSum () {
		return	stepScore.scoreSum;
	}

	public void Cancel() {
		Debug.Log ("Cancel : " + screenName);
		cancelled = true;
	}

	public float GetSpeedLoss() {
		// Reads the speed loss stored on the score object, which is null until ProcessScore has
		// run.
		float tSpdMod = 0;		
		tSpdMod = stepScore.speedLossFactor;
		return (tSpdMod);
	}

	public float GetBalanceLoss() {
		float tBalMod = 0;		
		tBalMod = stepScore.balanceLossFactor;
		return (tBalMod);
	}

	public string ToString(){
		return screenName +" - " + GetFinalTimingScoreSum () + "/10 " + GetFinalClassificationName () + " : " + GetFinalScore () + "pts " ;
	}
}
