/*
 * Tracks one tube ride frame by frame. YRTube accumulates duration, time-weighted height and
 * hollow, a deepness-weighted score and the maximum deepness, and triggers voice-over events at
 * its deep thresholds. The score it reports comes from YRTubeScore, which first requires a minimum
 * time in the barrel and only then grants riding points and one-time time, depth and claim
 * bonuses. YRTubeDeepness turns the maximum deepness into a tier name and colour. StartTube (run
 * by the constructor) must precede the per-frame UpdateTube calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YRTube : IYRLogabble
{
	/// <summary>
	/// Total seconds passed to UpdateTube, used as the divisor for the averages.
	/// </summary>
	protected	float	__length;
	protected	float	__accuHeight;
	protected	float	__currentHollow;
	protected	float	__accuHollow;
	/// <summary>
	/// Kept apart from the value getScore returns. Only foamOut and Serialised use it.
	/// </summary>
	protected	float	__score;
    protected YRTubeScore __tubeScore;
    /// <summary>
    /// Makes "tube_in" play once per YRTube. StartTube does not reset it.
    /// </summary>
    protected bool validated = false;

    protected bool __hasBeenDeep;
    protected bool __hasBeenSuperDeep;
    protected float __currentDeepness;
    protected float __maxDeepness;

    public YRRiderCtrl riderCtrl;

    /// <summary>
    /// Points per second per unit of deepness, before the tube-position factor.
    /// </summary>
    protected float NB_PTS_TUBE = 3500f;

	public	YRTube() {
		this.StartTube();
	}

	/// <summary>
	/// Resets the accumulators and creates a new YRTubeScore from the global configs, which
	/// discards all earlier bonus and validation state.
	/// </summary>
	public void StartTube()
	{
		__length = 0f;
		__accuHeight = 0f;
		__accuHollow = 0f;
		__score = 0f;

        __hasBeenDeep = false;
        __hasBeenSuperDeep = false;
        __currentDeepness = 0f;
        __maxDeepness = 0f;

        __tubeScore = new YRTubeScore(GlobalConfigs.Instance.ridingScoreConfigs);

        if (AppParams.Instance.logTube)
        {
            NGUIDebugTube.Instance.tubeScore = __tubeScore;
        }
	}
	
	/// <summary>
	/// _dt is the frame duration in seconds. Height and hollow are weighted by it, so the averages
	/// are time averages rather than per-frame averages.
	/// </summary>
	public void UpdateTube(float _dt, YRRiderCtrl _riderCtrl)
	{
        if (riderCtrl != _riderCtrl)
        {
            riderCtrl = _riderCtrl;
        }

		__length += _dt;
		__accuHeight += _riderCtrl.getHeight() * _dt;
        __currentHollow = _riderCtrl.getHollow();

        __accuHollow += __currentHollow * _dt;

        // Raised to 1.3 while the rider is in tube position. For example, deepness 0.5 over a 0.02
        // s frame in position adds 3500 × 1.3 × 0.5 × 0.02 = 45.5 to __score.
        float factor = 1f;

        if (_riderCtrl.isInTubePosition())
        {
            factor = 1.3f;
        }

        __currentDeepness = _riderCtrl.getTubeDeepness();
        if (__currentDeepness > __maxDeepness) { 
            __maxDeepness = __currentDeepness;
        }

        // Checks super deep first, so a frame that crosses both thresholds plays only the
        // super-deep event and also marks deep. Once super deep, no further events play.
        if ( !__hasBeenSuperDeep )
        {

            if ( __currentDeepness >= YRVoiceOverManager.GetInstance().TUBE_SUPER_DEEP_MIN )
            {
                __hasBeenSuperDeep = true;
                __hasBeenDeep = true;

                YRVoiceOverManager.PlayEvent("tube_getting_superdeep");
            }
            else if (!__hasBeenDeep && __currentDeepness >= YRVoiceOverManager.GetInstance().TUBE_DEEP_MIN)
            {
                __hasBeenDeep = true;

                YRVoiceOverManager.PlayEvent("tube_getting_deep");
            }
        }

        __score += NB_PTS_TUBE * factor * __currentDeepness * _dt;

        // YRTubeScore applies its own depth and claim thresholds from the riding-score configs,
        // separate from the voice-over thresholds used above.
        __tubeScore.UpdateTubeState(_riderCtrl.GetTubeDeepness(), _riderCtrl.IsClaiming, _dt);

        // Announces the moment YRTubeScore first validates the barrel time.
        if (!validated && __tubeScore.timeValidated)
        {
            YRVoiceOverManager.PlayEvent("tube_in");
            validated = true;
        }
	}
	
	/// <summary>
	/// Halves only __score. The value getScore returns is not affected.
	/// </summary>
	public void foamOut()
	{
		__score *= 0.5f;
	}
	
	/// <summary>
	/// Before any update __length is 0, so this float division gives NaN. The same holds for
	/// getAvHollow.
	/// </summary>
	public float getAvHeight()
	{
		return __accuHeight / __length;
	}

	public float getAvHollow()
	{
		return __accuHollow / __length;
	}
	
	public float getScore()
	{
        return __tubeScore.GetFinalScore();
	}

    public bool IsClaimValidated()
    {
        return __tubeScore.claimValidated;
    }
	
	public float getLength()
	{
		return __length;
	}

    /// <summary>
    /// Returns 2 for super deep and 1 for deep, otherwise 0. Super deep is checked first, so it
    /// wins when both are validated.
    /// </summary>
    public int GetDepthForScore()
    {
        int depth = 0;

        if (__tubeScore.superDeepBarrelValidated)
        {
            depth = 2;
        }
        else if (__tubeScore.deepBarrelValidated)
        {
            depth = 1;
        }
        return depth;
    }

	public void Log()
	{
        Debug.Log(__tubeScore.Log());
    }

    public void NGUILog()
    {
        NGUIDebug.Log(__tubeScore.Log());
    }

	/// <summary>
	/// Declared without override, so it hides object.ToString. Calls made through an object or
	/// interface reference get the default text instead of this one.
	/// </summary>
	public string ToString()
	{
        return "Tube : " + __tubeScore.timeInBarrel.ToString("0.00") + "s : " + __tubeScore.GetFinalScore();
	}
	
	/// <summary>
	/// Reports __score, the deepness-weighted total, rather than the value getScore returns.
	/// </summary>
	public Dictionary<string, string> Serialised()
	{
		Dictionary<string, string> serialised = new Dictionary<string, string>();
		serialised.Add("Score", __score.ToString());
		serialised.Add("Length", __length.ToString());
		serialised.Add("Average Height", getAvHeight().ToString());
		serialised.Add("Average Hollow", getAvHollow().ToString());
		return serialised;
	}

    /// <summary>
    /// Uses the deepest point reached during the ride, not the current deepness. GetDeepnessColor
    /// does the same.
    /// </summary>
    public string GetDeepnessName()
    {
        return YRTubeDeepness.GetDeepnessName( __maxDeepness );
    }

    public Color GetDeepnessColor()
    {
        return YRTubeDeepness.GetDeepnessColor( __maxDeepness );
    }

    public bool IsValidated(){
        return __tubeScore.timeValidated;
    }
}

/// <summary>
/// Three parallel lists share indexes and are built lazily on the first lookup. The thresholds must
/// be added in ascending order for the rank lookup to match names and colours.
/// </summary>
public static class YRTubeDeepness
{
    static List<float> scores;
    static List<string> deepness;
    static List<Color> deepnessColors;

    public static string GetDeepnessName( float deep )
    {
        if (scores == null)
        {
            PopulateList();
        }

        // The lookup inserts deep into a sorted copy of the thresholds, and its index minus one
        // selects the tier. For example, 0.45 sorts to index 3, giving tier 2, "SICK BARREL". A
        // value equal to a threshold is found first, so 0.3 gives "COVER UP". Values at or below
        // -1 give index -1, and the list access throws.
        List<float> ranks = new List<float>( scores );
        ranks.Add( deep );
        ranks.Sort();

        return deepness[ ranks.IndexOf( deep ) - 1 ];
    }

    public static Color GetDeepnessColor(float deep)
    {
        if (scores == null)
        {
            PopulateList();
        }

        List<float> ranks = new List<float>(scores);
        ranks.Add(deep);
        ranks.Sort();

        int index = ranks.IndexOf(deep) - 1;

        return deepnessColors[ index ];
    }

    /// <summary>
    /// Six thresholds and six colours, one colour per tier name, in the same order.
    /// </summary>
    static void PopulateList()
    {
        scores           = new List<float>();
        deepness         = new List<string>();
        deepnessColors   = new List<Color>();

        AddDeepnessValue(-1f, "SHAMPOO" );
        AddDeepnessValue(0.1f, "COVER UP");
        AddDeepnessValue(0.3f, "SICK BARREL");
        AddDeepnessValue(0.6f, "DEEP");
        AddDeepnessValue(0.8f, "SUPER DEEP");
        AddDeepnessValue(1.2f, "GODLIKE");

        AddDeepnessColor( new Color( 0.5f, 0.15f, 0f, 1f) );
        AddDeepnessColor(new Color(0.5f, 0.15f, 0f, 1f));
        AddDeepnessColor(new Color(0.5f, 0.5f, 0.5f, 1f));
        AddDeepnessColor(new Color(1f, 0.5f, 0f, 1f));
        AddDeepnessColor(new Color(0.5f, 0f, 0.8f, 1f));
        AddDeepnessColor(new Color(1f, 1f, 0f, 1f));
    }
   
    static void AddDeepnessValue( float score, string classification )
    {
        scores.Add(score);
        deepness.Add(classification);
    }

    static void AddDeepnessColor(Color color)
    {
        deepnessColors.Add(color);
    }
}

/// <summary>
/// Computes a tube's score as riding points plus three one-time bonuses. Until timeInBarrel exceeds
/// the validation time, no points accrue. At validation timeInBarrel restarts from zero, so riding
/// points and the long-barrel thresholds count only from that point.
/// </summary>
public class YRTubeScore 
{
    private RidingScoreGlobalConfigs tubeScoreConfigs;

    private float barrelRidingPointPerSec;
    private float timeToValidateBarrel;

    private float longBarrel;
    private float superLongBarrel;

    private float bonusLongBarrel;
    private float bonusSuperLongBarrel;

    private float deepDistance;
    private float superDeepDistance;

    private float bonusDeep;
    private float bonusSuperDeep;

    private float timeToValidateDeep;
    private float timeToValidateSuperDeep;

    private float claimBonus;
    private float timeToValidateClaim;

    private float tubeRidingPoints;
    /// <summary>
    /// Each bonus is assigned rather than added to, so it holds only its highest tier reached.
    /// </summary>
    private float timeBonusPoints;
    private float depthBonusPoints;
    private float claimBonusPoints;

    public YRTubeScore( RidingScoreGlobalConfigs tubeScoreConfigs )
    {
        this.tubeScoreConfigs = tubeScoreConfigs;
        InitFromConfigs();
        InitProcessValues();
        InitScores();
    }



    public float timeInBarrel { get; private set; }
    public bool timeValidated { get; private set; }

    public bool longBarrelValidated { get; private set; }
    public bool superLongBarrelValidated { get; private set; }

    public float currentDepth { get; private set; }
    public float timeOverDeepLevel { get; private set; }
    public float timeOverSuperDeepLevel { get; private set; }
    public bool deepBarrelValidated { get; private set; }
    public bool superDeepBarrelValidated { get; private set; }

    public float timeClaiming { get; private set; }
    public bool claimValidated { get; private set; }

    public float TubeRidingPoints
    {
        get { return tubeRidingPoints; }
    }

    public float TimeBonusPoints
    {
        get { return timeBonusPoints; }
    }

    public float DepthBonusPoints
    {
        get { return depthBonusPoints; }
    }

    public float ClaimBonusPoints
    {
        get { return claimBonusPoints; }
    }


    /// <summary>
    /// Copies the config values once, at construction.
    /// </summary>
    void InitFromConfigs()
    {
        barrelRidingPointPerSec = tubeScoreConfigs.barrelRidingPointPerSec;
        timeToValidateBarrel = tubeScoreConfigs.timeToValidateBarrel;

        longBarrel = tubeScoreConfigs.barrelLongMinDuration;
        superLongBarrel = tubeScoreConfigs.barrelSuperLongMinDuration;

        bonusLongBarrel = tubeScoreConfigs.bonusLong;
        bonusSuperLongBarrel = tubeScoreConfigs.bonusSuperLong;

        deepDistance = tubeScoreConfigs.deepDistance;
        superDeepDistance = tubeScoreConfigs.superDeepDistance;

        bonusDeep = tubeScoreConfigs.bonusDeep;
        bonusSuperDeep = tubeScoreConfigs.bonusSuperDeep;

        timeToValidateDeep = tubeScoreConfigs.barrelDeepMinLength;
        timeToValidateSuperDeep = tubeScoreConfigs.barrelSuperDeepMinLength;

        claimBonus = tubeScoreConfigs.claimBonus;
        timeToValidateClaim = tubeScoreConfigs.timeToValidateClaim;

    }

    void InitProcessValues()
    {
        timeInBarrel = 0f;
        timeValidated = false;

        longBarrelValidated = false;
        superLongBarrelValidated = false;

        timeOverDeepLevel = 0f;
        timeOverSuperDeepLevel = 0f;
        deepBarrelValidated = false;
        superDeepBarrelValidated = false;

        timeClaiming = 0f;
        claimValidated = false;
    }

    void InitScores()
    {
         tubeRidingPoints = 0f;
        timeBonusPoints = 0f;
        depthBonusPoints = 0f;
        claimBonusPoints = 0f;
    }

    /// <summary>
    /// The order matters. UpdateScore validates the barrel last, so depth and claim timing begin
    /// only on the frame after validation.
    /// </summary>
    public void UpdateTubeState( float depth , bool isClaiming, float deltaTime )
    {
        UpdateTime(deltaTime);
        UpdateDepth(depth, deltaTime);
        UpdateClaim(isClaiming, deltaTime);

        UpdateScore();
    }

    void UpdateTime( float deltaTime )
    {
        timeInBarrel += deltaTime;

        if( !timeValidated )
        {
            return;
        }

        // Both checks can pass in one frame. timeBonusPoints then ends at the super-long bonus.
        // Both comparisons are strict.
        if ( !longBarrelValidated && timeInBarrel > longBarrel)
        {
            longBarrelValidated = true;
            UpdateTimeScore();
        }

        if ( !superLongBarrelValidated && timeInBarrel > superLongBarrel )
        {
            superLongBarrelValidated = true;
            UpdateTimeScore();
        }
    }

    void UpdateDepth( float depth , float deltaTime )
    {
        currentDepth = depth;

        if( !timeValidated )
        {
            return;
        }

        // Deep needs continuous time at or beyond deepDistance, and dropping below resets the
        // timer. For example, with timeToValidateDeep 1 and 0.5 s frames, it validates on the
        // second frame in a row at depth. The super-deep block repeats this with its own timer.
        if( !deepBarrelValidated )
        {
            if( depth >= deepDistance )
            {
                timeOverDeepLevel += deltaTime;

                if( timeOverDeepLevel >= timeToValidateDeep )
                {
                    deepBarrelValidated = true;
                    UpdateDepthScore();
                }
            }
            else if ( timeOverDeepLevel > 0f )
            {
                timeOverDeepLevel = 0f;
            }
        }

        if( !superDeepBarrelValidated )
        {
            if( depth >= superDeepDistance )
            {
                timeOverSuperDeepLevel += deltaTime;
                
                if( timeOverSuperDeepLevel >= timeToValidateSuperDeep )
                {
                    superDeepBarrelValidated = true;
                    UpdateDepthScore();
                }
            }
            else if ( timeOverSuperDeepLevel > 0f )
            {
                timeOverSuperDeepLevel = 0f;
            }
        }
    }
    /// <summary>
    /// The claim must likewise be held without a break for timeToValidateClaim seconds. Releasing
    /// it resets the timer.
    /// </summary>
    void UpdateClaim( bool isClaiming, float deltaTime )
    {
        if( !timeValidated )
        {
            return;
        }

        if( !claimValidated )
        {
            if( isClaiming )
            {
                timeClaiming += deltaTime;

                if( timeClaiming >= timeToValidateClaim )
                {
                    claimValidated = true;
                    UpdateClaimScore();
                }

            }else if( timeClaiming > 0f ){
                timeClaiming = 0f;
            }
        }
    }

    /// <summary>
    /// Validation zeroes timeInBarrel and hands this instance to UITubeInfo. After that, the riding
    /// points are recomputed from elapsed time every frame: with 100 points per second, 2.5 s gives
    /// 250.
    /// </summary>
    void UpdateScore()
    {
        if(!timeValidated && timeInBarrel > tubeScoreConfigs.timeToValidateBarrel){

            timeValidated = true;
            timeInBarrel = 0f;

            UITubeInfo.Instance.tubeScore = this;
        }
        else if ( timeValidated )
        {
            tubeRidingPoints = barrelRidingPointPerSec * timeInBarrel;
        }
        else{
            tubeRidingPoints = 0f;
        }
    }

    void UpdateTimeScore()
    {
        if(AppParams.Instance.logScore){
            Debug.Log("[SSS] - Update Time Score");
        }
        
        if( superLongBarrelValidated ){
            timeBonusPoints = bonusSuperLongBarrel;
        }
        else if( longBarrelValidated ){
            timeBonusPoints = bonusLongBarrel;
        }
        else{
            timeBonusPoints = 0f;
        }
    }

    void UpdateDepthScore()
    {
        if(AppParams.Instance.logScore){
            Debug.Log("[SSS] - Update Depth Score");
        }

        if( superDeepBarrelValidated ){
            depthBonusPoints = bonusSuperDeep;
        }
        else if ( deepBarrelValidated ){
            depthBonusPoints = bonusDeep;
        }
        else{
            depthBonusPoints = 0f;
        }
    }

    void UpdateClaimScore()
    {
        if(AppParams.Instance.logScore){
            Debug.Log("[SSS] - Update Claim Score");
        }

        if( claimValidated ){
            claimBonusPoints = claimBonus;
        }
        else{
            claimBonusPoints = 0f;
        }
    }

    /// <summary>
    /// Riding points accumulate continuously, while each bonus is a fixed amount once its condition
    /// has validated.
    /// </summary>
    public float GetFinalScore()
    {
        return tubeRidingPoints + timeBonusPoints + depthBonusPoints + claimBonusPoints;
    }

    /// <summary>
    /// The depth label (3, 2 or 1) compares the current depth with the distances, not with the
    /// validated flags.
    /// </summary>
    public string Log()
    {
        return  "Final Tube Score : " + GetFinalScore()+"\n"
            +   ", Time : "  + timeInBarrel + "s - " + tubeRidingPoints + "\n" 
            +   ", Depth " + (currentDepth>=superDeepDistance?"3":(currentDepth>=deepDistance?"2":"1")) + " : "+ currentDepth + " - " +  depthBonusPoints +"\n"
            +   ", Claim : " + timeClaiming + "s - "  +  claimBonusPoints
            ;
    }

}
