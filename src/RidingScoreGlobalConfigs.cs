using UnityEngine;

/// <summary>
/// Scoring for wave riding, barrel time and bonuses, barrel depth, claim and barrel tricks. Points
/// are floats, and per-second rates are meant to scale by elapsed time.
/// </summary>
public class RidingScoreGlobalConfigs : GlobalConfigSection 
{
	[Header("Wave")]
	public float		waveRidingPtsPerSec = 100f;			// Points per second for wave riding only

	/// <summary>
	/// This rate applies while in a barrel, and is ten times the default wave rate.
	/// </summary>
	[Header("Barrel")]
	public float 		barrelRidingPointPerSec = 1000f;
	[Range(0f, 10f)]
	public float 		timeToValidateBarrel = 0.5f;		// How many time we need to stay in barrel to validate it

	/// <summary>
	/// The long threshold should stay below the super long one. The defaults are 5 s and 10 s, and
	/// both ranges are capped at 30 s.
	/// </summary>
	[Range(0f, 30f)]
	public float		barrelLongMinDuration = 5f;			// Min duration for a long barrel
	[Range(0f, 30f)]
	public float		barrelSuperLongMinDuration = 10f;	// Min duration for a super long barrel

	public float 		bonusLong = 4000f;					// Bonus points for long barrel
	public float 		bonusSuperLong = 12000f;			// Bonus points for super long barrel

	/// <summary>
	/// The super deep distance should stay above the deep distance. The defaults are 1 and 2.5.
	/// </summary>
	[Header("Depth")]
	public float 		deepDistance = 1f;					// search distance value for deep barrel
	public float 		superDeepDistance = 2.5f;			// search distance value for super deep barrel

	public float 		bonusDeep = 2000f;					// Bonus points for deep barrels
	public float 		bonusSuperDeep = 3000f;				// Bonus points for super deep barrels

	[Range(0f, 10f)]
	public float 		barrelDeepMinLength = 2f;			// Min barrel length to score a deep barrel
	[Range(0f, 10f)]
	public float 		barrelSuperDeepMinLength = 2f;		// Min barrel length to score a super deep barrel

	[Header("Claim")]
	public float 		claimBonus = 1000f;					// Claim points when throwing the board back
	[Range(0f, 10f)]
	public float 		timeToValidateClaim = 2f;			// How many seconds after throwing the board we will give the claim

	[Header("Trick")]
	[Tooltip("Number of points to give if a high scoring trick is done with max timing")]
	public float trickBonusBarrel = 1000f;					// Points to give if we do a high scoring trick in a barrel with max timing

	/// <summary>
	/// Depth fields are written under the keys depth2, depth3, bonusDepth2 and bonusDepth3, not
	/// under their field names. InitFromJson reads the same keys.
	/// </summary>
	public override JSONObject ToJson()
	{
		JSONObject jsonContainer = new JSONObject();

		jsonContainer.AddField ("waveRidingPtsPerSec"	, waveRidingPtsPerSec);
		jsonContainer.AddField ("barrelRidingPointPerSec", barrelRidingPointPerSec);
		jsonContainer.AddField ("timeToValidateBarrel"	, timeToValidateBarrel);
		jsonContainer.AddField ("barrelLongMinDuration"	, barrelLongMinDuration);
		jsonContainer.AddField ("barrelSuperLongMinDuration", barrelSuperLongMinDuration);
		jsonContainer.AddField ("bonusLong"				, bonusLong);
		jsonContainer.AddField ("bonusSuperLong"		, bonusSuperLong);
		jsonContainer.AddField ("depth2"				, deepDistance);
		jsonContainer.AddField ("depth3"				, superDeepDistance);
		jsonContainer.AddField ("bonusDepth2"			, bonusDeep);
		jsonContainer.AddField ("bonusDepth3"			, bonusSuperDeep);
		jsonContainer.AddField ("barrelDeepMinLength"	, barrelDeepMinLength);
		jsonContainer.AddField ("barrelSuperDeepMinLength", barrelSuperDeepMinLength);
		jsonContainer.AddField ("claimBonus"			, claimBonus);
		jsonContainer.AddField ("timeToValidateClaim"	, timeToValidateClaim);
		jsonContainer.AddField ("trickBonusBarrel"		, trickBonusBarrel);

		return jsonContainer;	
	}

	/// <summary>
	/// Only keys present in the JSON overwrite a field. Any other field keeps its current value.
	/// </summary>
	public override void InitFromJson(JSONObject json)
	{
		json.GetField(ref waveRidingPtsPerSec			, "waveRidingPtsPerSec");
		json.GetField(ref barrelRidingPointPerSec		, "barrelRidingPointPerSec");
		json.GetField(ref timeToValidateBarrel			, "timeToValidateBarrel");
		json.GetField(ref barrelLongMinDuration			, "barrelLongMinDuration");
		json.GetField(ref barrelSuperLongMinDuration	, "barrelSuperLongMinDuration");
		json.GetField(ref bonusLong						, "bonusLong");
		json.GetField(ref bonusSuperLong				, "bonusSuperLong");
		json.GetField(ref deepDistance					, "depth2");
		json.GetField(ref superDeepDistance				, "depth3");
		json.GetField(ref bonusDeep						, "bonusDepth2");
		json.GetField(ref bonusSuperDeep				, "bonusDepth3");
		json.GetField(ref barrelDeepMinLength			, "barrelDeepMinLength");
		json.GetField(ref barrelSuperDeepMinLength		, "barrelSuperDeepMinLength");
		json.GetField(ref claimBonus					, "claimBonus");
		json.GetField(ref timeToValidateClaim			, "timeToValidateClaim");
		json.GetField(ref trickBonusBarrel				, "trickBonusBarrel");
	}
}
