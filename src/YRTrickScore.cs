/*
 * Scores a single trick from five rider and wave measurements. Each measurement is classified
 * against the trick's configured target category, and the weight of that class is added to
 * scoreSum. The complete sum then picks a final classification and sets the trick's points,
 * recovery factor and speed and balance loss factors through the score calibration. Only the full
 * constructor runs the scoring. YRTrickScoreConfig holds the per-trick targets and round-trips
 * them to JSON as enum names.
 */
using System;
using UnityEngine;

public class YRTrickScore 
{
	/// <summary>
	/// trickCalibration classifies each measurement, weights the classes and picks the final
	/// classification. scoreCalibration turns scoreSum into points and factors. Both must be
	/// assigned before ProcessScore runs, because every step calls into them.
	/// </summary>
	protected YRTrickCalibration trickCalibration;
	protected YRScoreCalibration scoreCalibration;
	YRTrickScoreConfig trickConfig;

	/// <summary>
	/// Copied from AppParams at the start of ProcessScore, so a Process step called on its own
	/// before that never logs.
	/// </summary>
	bool logScore;
    /// <summary>
    /// Computes nothing: the collaborators stay null and every result keeps its default value.
    /// </summary>
    public YRTrickScore(){}

	/// <summary>
	/// Stores the collaborators but leaves the measurements at zero and does not call ProcessScore,
	/// so the result properties keep their defaults until something else runs the scoring.
	/// </summary>
	public YRTrickScore( YRTrickScoreConfig trickConfig, YRScoreCalibration scoreCalibration, YRTrickCalibration trickCalibration )
	{
		this.trickCalibration = trickCalibration;
		this.scoreCalibration = scoreCalibration;
		this.trickConfig = trickConfig;
	}

	/// <summary>
	/// Stores the inputs and then scores at once, so all result properties are filled when the
	/// constructor returns. ProcessScore is virtual, so a derived override runs here before the
	/// derived constructor body.
	/// </summary>
	public YRTrickScore( YRTrickCalibration trickCalibration, YRScoreCalibration scoreCalibration, YRTrickScoreConfig trickConfig, int repeatMalus ,
	                    float riderAngle, float riderSpeed, float riderHeight, float waveBreaking, float waveHollow)
	{
		this.trickCalibration = trickCalibration;
		this.scoreCalibration = scoreCalibration;
		this.trickConfig = trickConfig;

		this.repeatMalus = repeatMalus;

		this.riderAngle = riderAngle;
		this.riderSpeed = riderSpeed;
		this.riderHeight = riderHeight;
		this.waveBreaking = waveBreaking;
		this.waveHollow = waveHollow;
		
		ProcessScore();
	}

	public float riderAngle {get;protected set;}
	public float riderSpeed {get; protected set;}
	public float riderHeight {get; protected set;}
	public float waveBreaking {get; protected set;}
	public float waveHollow {get; protected set;}
	
	public YRTimingClassification riderAngleClassification {get;protected set;}
	public YRTimingClassification riderSpeedClassification {get;protected set;}
	public YRTimingClassification riderHeightClassification {get;protected set;}
	public YRTimingClassification waveBreakingClassification {get;protected set;}
	public YRTimingClassification waveHollowClassification {get;protected set;}
	
	/// <summary>
	/// Sum of the five classification weights. ProcessScore resets it to zero first, so running the
	/// scoring again does not double count.
	/// </summary>
	public int scoreSum {get;protected set;}
	public YRTimingClassification finalClassification {get;protected set;}
	/// <summary>
	/// The exponent of the divisor applied in ProcessFinalScore, so each unit halves finalScore.
	/// </summary>
	public int repeatMalus {get;protected set;}
	public float finalScore {get;protected set;}
	public float recoverFactor {get;protected set;}
	public float speedLossFactor {get;protected set;}
	public float balanceLossFactor {get;protected set;}
	


	/// <summary>
	/// The order matters. The five measurement steps each add to scoreSum, and the final
	/// classification needs the complete sum. The final score and both factor steps also read
	/// scoreSum, so they must come last.
	/// </summary>
	protected virtual void ProcessScore(){

		logScore = AppParams.Instance.logScore;

		scoreSum = 0;
		
		if( logScore )
		{
            Debug.Log("\n[SSS] Trick : " + Enum.GetName(typeof(YRTrickName), trickConfig.trickName));

		}

		ProcessRiderAngle();
		ProcessRiderSpeed();
		ProcessRiderHeight();
		ProcessWaveBreaking();
		ProcessWaveHollow();
		ProcessFinalClassification();

		if( logScore )
		{
			Debug.Log("[SSS] Nb points : " + scoreSum + " Class : " + Enum.GetName(typeof(YRTimingClassification), finalClassification));
		}

		ProcessFinalScore();
		ProcessRecoverFactor();
		ProcessSpeedAndBalanceFactor();

	}

	protected void ProcessRiderAngle(){

		// Compares the measured angle with the trick's target angle category, then adds that
		// class's weight. The four methods that follow repeat this pattern for their own
		// measurement.
		riderAngleClassification = trickCalibration.GetRiderAngleClassification( trickConfig.bestRiderAngle , riderAngle );
		int score = trickCalibration.GetClassificationWeight( riderAngleClassification );
		
		scoreSum += score;
		
		if( logScore )
		{
			LogProcess("Angle", riderAngle, Enum.GetName(typeof(TrickRiderAngleClassification), trickConfig.bestRiderAngle), riderAngleClassification, score);
		}
	
	}

	protected void ProcessRiderSpeed(){
	
		riderSpeedClassification = trickCalibration.GetRiderSpeedClassification( trickConfig.bestRiderSpeed, riderSpeed  );
		int score = trickCalibration.GetClassificationWeight( riderSpeedClassification );
		
		scoreSum += score;
		
		if( logScore )
		{
			LogProcess("Speed", riderSpeed, Enum.GetName(typeof(TrickRiderSpeedClassification), trickConfig.bestRiderSpeed), riderSpeedClassification, score);
		}
	
	
	}

	protected void ProcessRiderHeight(){

		riderHeightClassification = trickCalibration.GetRiderHeightClassification( trickConfig.bestRiderHeight, riderHeight );
		int score = trickCalibration.GetClassificationWeight( riderHeightClassification );
		
		scoreSum += score;
		
		if( logScore )
		{
			LogProcess("Height", riderHeight, Enum.GetName(typeof(TrickRiderHeightClassification), trickConfig.bestRiderHeight), riderHeightClassification, score);
		}
	}

	protected void ProcessWaveBreaking(){
		
		waveBreakingClassification = trickCalibration.GetWaveBreakingClassification( trickConfig.bestWaveBreaking, waveBreaking );
		int score = trickCalibration.GetClassificationWeight( waveBreakingClassification );
		
		scoreSum += score;
		
		if( logScore )
		{
			LogProcess("Breaking", waveBreaking, Enum.GetName(typeof(TrickWaveBreakingClassification), trickConfig.bestWaveBreaking), waveBreakingClassification, score);
		}
	}

	protected void ProcessWaveHollow(){
		
		waveHollowClassification = trickCalibration.GetWaveHollowClassification( trickConfig.bestWaveHollow, waveHollow );
		int score = trickCalibration.GetClassificationWeight( waveHollowClassification );
		
		scoreSum += score;
		
		if( logScore )
		{
			LogProcess("Hollow", waveHollow, Enum.GetName(typeof(TrickWaveHollowClassification), trickConfig.bestWaveHollow), waveHollowClassification, score);
		}
	}

	/// <summary>
	/// Must follow all five measurement steps, otherwise it would classify a partial sum.
	/// </summary>
	protected void ProcessFinalClassification(){

		finalClassification = trickCalibration.GetFinalClassification( scoreSum );

	}

	/// <summary>
	/// The divisor is 2 raised to repeatMalus. For example, 1000 calibration points with
	/// repeatMalus 2 gives 1000 / 4 = 250, and repeatMalus 0 leaves the points unchanged. Mathf.Pow
	/// returns a float, so the result can be fractional.
	/// </summary>
	protected virtual void ProcessFinalScore(){

		if( AppParams.Instance.logScore )
		{
			Debug.Log("Score divide by " + Mathf.Pow(2,repeatMalus));
		}

		finalScore = scoreCalibration.GetScorePoints( trickConfig.pointClassification, scoreSum ) / Mathf.Pow(2,repeatMalus);
	}

	/// <summary>
	/// Uses the raw scoreSum rather than finalScore, so repeatMalus does not lower the recover
	/// factor.
	/// </summary>
	protected virtual void ProcessRecoverFactor(){

		recoverFactor = scoreCalibration.GetRecoverFactor( trickConfig.recoveryClassification, scoreSum );

	}

	/// <summary>
	/// Both losses share the trick's single speedAndBalanceClassification and the raw scoreSum, so
	/// repeatMalus does not affect them either.
	/// </summary>
	protected virtual void ProcessSpeedAndBalanceFactor(){

		speedLossFactor = scoreCalibration.GetSpeedLoss( trickConfig.speedAndBalanceClassification, scoreSum );
		balanceLossFactor = scoreCalibration.GetBalanceLoss( trickConfig.speedAndBalanceClassification, scoreSum );

	}

	/// <summary>
	/// Prints the value to two decimals, the trick's target category, the class reached and the
	/// weight added.
	/// </summary>
	protected void LogProcess( string processName, float value, string category, YRTimingClassification classification, float score ){
		
		Debug.Log( "[SSS] " + processName + " : " + value.ToString("0.00") + " Class. : " + category + "\n-> "+ Enum.GetName( typeof( YRTimingClassification ), classification) + " + " + score + " pts"  );
	
	}
}


/// <summary>
/// Serializable, with public fields and a parameterless constructor, so the per-trick settings can
/// be serialized.
/// </summary>
[Serializable]
public class YRTrickScoreConfig
{
	public	YRTrickName	trickName;
	public	TrickPointClassification pointClassification;
	public	TrickRecoveryClassification recoveryClassification;
	public	TrickSpeedAndBalanceLossClassification speedAndBalanceClassification;
	
	public TrickRiderAngleClassification bestRiderAngle;
	public TrickRiderSpeedClassification bestRiderSpeed;
	public TrickRiderHeightClassification bestRiderHeight;
	public TrickWaveBreakingClassification bestWaveBreaking;
	public TrickWaveHollowClassification bestWaveHollow;
	
	public YRTrickScoreConfig(){}

	public YRTrickScoreConfig( YRTrickName trickName, TrickPointClassification pointClassification, TrickRecoveryClassification recoveryClassification, TrickSpeedAndBalanceLossClassification speedAndBalanceClassification, 
	                          TrickRiderAngleClassification bestRiderAngle, TrickRiderSpeedClassification bestRiderSpeed, TrickRiderHeightClassification bestRiderHeight, TrickWaveBreakingClassification bestWaveBreaking, TrickWaveHollowClassification bestWaveHollow){
		this.trickName = trickName;
		this.pointClassification = pointClassification;
		this.recoveryClassification = recoveryClassification;
		this.speedAndBalanceClassification = speedAndBalanceClassification;
		this.bestRiderAngle = bestRiderAngle;
		this.bestRiderSpeed = bestRiderSpeed;
		this.bestRiderHeight = bestRiderHeight;
		this.bestWaveBreaking = bestWaveBreaking;
		this.bestWaveHollow = bestWaveHollow;
	}

	/// <summary>
	/// Writes each enum as its name rather than its number. Stored data therefore stays readable if
	/// enum values are renumbered, but not if a name changes.
	/// </summary>
	public  JSONObject ToJson(){

		JSONObject jsonRepresentation = new JSONObject();
		
		jsonRepresentation.AddField("trickName", Enum.GetName( typeof(YRTrickName), this.trickName ));
		jsonRepresentation.AddField("pointClassification", Enum.GetName( typeof(TrickPointClassification), this.pointClassification ));
		jsonRepresentation.AddField("recoveryClassification", Enum.GetName( typeof(TrickRecoveryClassification), this.recoveryClassification ));
		jsonRepresentation.AddField("speedAndBalanceClassification", Enum.GetName( typeof(TrickSpeedAndBalanceLossClassification), this.speedAndBalanceClassification ));
		jsonRepresentation.AddField("bestRiderAngle", Enum.GetName( typeof(TrickRiderAngleClassification), this.bestRiderAngle ));
		jsonRepresentation.AddField("bestRiderSpeed", Enum.GetName( typeof(TrickRiderSpeedClassification), this.bestRiderSpeed ));
		jsonRepresentation.AddField("bestRiderHeight", Enum.GetName( typeof(TrickRiderHeightClassification), this.bestRiderHeight ));
		jsonRepresentation.AddField("bestWaveBreaking", Enum.GetName( typeof(TrickWaveBreakingClassification), this.bestWaveBreaking ));
		jsonRepresentation.AddField("bestWaveHollow", Enum.GetName( typeof(TrickWaveHollowClassification), this.bestWaveHollow ));
		
		return jsonRepresentation;
	
	}

	/// <summary>
	/// For each field, persistedString is preset to the name of the NONE or UNDEFINED member, and
	/// that preset is what gets parsed when GetField leaves it unchanged. Enum.Parse is
	/// case-sensitive here and throws ArgumentException for a name the enum does not define.
	/// </summary>
	public void InitFromJson( JSONObject json ){

		string persistedString = Enum.GetName( typeof(YRTrickName), YRTrickName.NONE);
		json.GetField(ref persistedString, "trickName", null);
		this.trickName =  (YRTrickName)(int)Enum.Parse(typeof(YRTrickName), persistedString);

		persistedString = Enum.GetName( typeof(TrickPointClassification), TrickPointClassification.UNDEFINED );
		json.GetField(ref persistedString, "pointClassification", null);
		this.pointClassification =  (TrickPointClassification)(int)Enum.Parse(typeof(TrickPointClassification), persistedString);
		
		persistedString = Enum.GetName( typeof(TrickRecoveryClassification), TrickRecoveryClassification.UNDEFINED );
		json.GetField(ref persistedString, "recoveryClassification", null);
		this.recoveryClassification =  (TrickRecoveryClassification )(int)Enum.Parse(typeof(TrickRecoveryClassification), persistedString);
		
		persistedString = Enum.GetName( typeof(TrickSpeedAndBalanceLossClassification), TrickSpeedAndBalanceLossClassification.UNDEFINED );
		json.GetField(ref persistedString, "speedAndBalanceClassification", null);
		this.speedAndBalanceClassification =  (TrickSpeedAndBalanceLossClassification )(int)Enum.Parse(typeof(TrickSpeedAndBalanceLossClassification), persistedString);
		
		persistedString = Enum.GetName( typeof(TrickRiderAngleClassification), TrickRiderAngleClassification.UNDEFINED );
		json.GetField(ref persistedString, "bestRiderAngle", null);
		this.bestRiderAngle =  (TrickRiderAngleClassification )(int)Enum.Parse(typeof(TrickRiderAngleClassification), persistedString);
		
		persistedString = Enum.GetName( typeof(TrickRiderSpeedClassification), TrickRiderSpeedClassification.UNDEFINED );
		json.GetField(ref persistedString, "bestRiderSpeed", null);
		this.bestRiderSpeed =  (TrickRiderSpeedClassification )(int)Enum.Parse(typeof(TrickRiderSpeedClassification), persistedString);
		
		persistedString = Enum.GetName( typeof(TrickRiderHeightClassification), TrickRiderHeightClassification.UNDEFINED );
		json.GetField(ref persistedString, "bestRiderHeight", null);
		this.bestRiderHeight =  (TrickRiderHeightClassification)(int)Enum.Parse(typeof(TrickRiderHeightClassification), persistedString);
		
		persistedString = Enum.GetName( typeof(TrickWaveBreakingClassification), TrickWaveBreakingClassification.UNDEFINED );
		json.GetField(ref persistedString, "bestWaveBreaking", null);
		this.bestWaveBreaking =  (TrickWaveBreakingClassification )(int)Enum.Parse(typeof(TrickWaveBreakingClassification), persistedString);
		
		persistedString = Enum.GetName( typeof(TrickWaveHollowClassification), TrickWaveHollowClassification.UNDEFINED );
		json.GetField(ref persistedString, "bestWaveHollow", null);
		this.bestWaveHollow =  (TrickWaveHollowClassification )(int)Enum.Parse(typeof(TrickWaveHollowClassification), persistedString);

	}

}
