/// <summary>
/// Challenge kinds numbered 0 to 11, where NONE is 0 and therefore the default value.
/// </summary>
public enum YRChallengeType { 
	NONE				= 0,
	WAVE_LENGTH			= 1,
	BARREL_NUMBER		= 2,
	BARREL_LENGTH		= 3,
	BARREL_SCORE		= 4,
	BARREL_DEPTH		= 5,
	BARREL_CLAIM		= 6,
	TRICK_NUMBER		= 7,
	TRICK_TIMING		= 8,
	TRICK_BONUS_BARREL	= 9	
,
	STEP_TRICK_NUMBER = 10,
	HEAT_SESSION = 11,
};
