/*
 * Game-wide enums for rider state, rider animation, trick names, timing factors, timing
 * classifications, score events and wave areas. Most rely on implicit numbering from 0, so the
 * order of entries fixes each value.
 */
using UnityEngine;

/*!
 * \enum YRRiderState
 *
 * \ingroup State
 *
 * \brief all the states of rider.
 *
 */
public enum YRRiderState
{
	PADDLING		= 0,
	ON_WAVE			= 1,
	TAKE_OFF		= 2,
	NEW_TAKE_OFF	= 3,
	LATE_TAKE_OFF	= 4,
	IN_AIR			= 5,
	FLOATER			= 6,
	CRASH			= 7
}

/*!
 * \enum YRRiderAnimation
 *
 * \ingroup Animation
 *
 * \brief all the animations of rider.
 *
 */
public enum YRRiderAnimation
{
	/// <summary>
	/// Values are implicit from PADDLING = 0, so inserting an entry renumbers every later one; as
	/// written, EXIT ends up at 52.
	/// </summary>
	PADDLING = 0,
	GLISSE,
	GLISSE_UP,
	GLISSE_DOWN,
	ACCEL,
	ACCEL_UP,
	ACCEL_DOWN,
	BRAKE,
	BRAKE_UP,
	BRAKE_DOWN,
	CUTBACK_START,		/* Carve */
	CUTBACK_VERTICAL,	/* Roller */
	CUTBACK_BACK,		/* Tail Slide */
	CUTBACK_SHORT_END,
	CUTBACK_FULL_END,
	CUTBACK_REVERSE_END,
	BODYBOARD_TUBE,
	PRE_TAKE_OFF,
	TAKE_OFF,
	TAKE_OFF_BOTTOM_IN,		/* Bottom Turn */
	TAKE_OFF_BOTTOM_OUT,	/* Bottom Turn */
	LATE_TAKE_OFF_IN,
	LATE_TAKE_OFF_OUT,
	AIR_LOUTRE,		/* Snap <-> Grab Loutre Snap */
	DEFAULT_LANDING,
	
	/// <summary>
	/// The eight bodyboard air tricks run from 25 to 32, and their crash variants at 44 to 51 keep
	/// the same order.
	/// </summary>
	BODYBOARD_FORWARD_SPIN,
	BODYBOARD_REVERSE_SPIN,
	BODYBOARD_ROLLO,
	BODYBOARD_BACKFLIP,
	BODYBOARD_FORWARD_AIR,
	BODYBOARD_REVERSE_AIR,
	BODYBOARD_INVERT_AIR,
	BODYBOARD_ARS,
	
	BODYBOARD_ROLLO_LANDING,
	BODYBOARD_BACKFLIP_LANDING,
	BODYBOARD_FORWARD_AIR_LANDING,
	BODYBOARD_REVERSE_AIR_LANDING,
	BODYBOARD_INVERT_AIR_LANDING,
	BODYBOARD_ARS_LANDING,
	
	DEFAULT_CRASH,
	PADDLING_CRASH,
	TUBE_CRASH,
	LATE_TAKE_OFF_IN_CRASH,
	AIR_LOUTRE_CRASH,
	
	BODYBOARD_FORWARD_SPIN_CRASH,
	BODYBOARD_REVERSE_SPIN_CRASH,
	BODYBOARD_ROLLO_CRASH,
	BODYBOARD_BACKFLIP_CRASH,
	BODYBOARD_FORWARD_AIR_CRASH,
	BODYBOARD_REVERSE_AIR_CRASH,
	BODYBOARD_INVERT_AIR_CRASH,
	BODYBOARD_ARS_CRASH,
	
	EXIT
}

public enum YRTrickName
{
	NONE = 0,

	FORWARD_SPIN_BODYBOARD,
	REVERSE_SPIN_BODYBOARD,
	EL_ROLLO_BODYBOARD,
	BACKFLIP_BODYBOARD,
	ARS_BODYBOARD,
	INVERT_AIR_BODYBOARD,
	FORWARD_AIR_BODYBOARD,
	REVERSE_AIR_BODYBOARD,
	CUTBACK_BODYBOARD,

	/// <summary>
	/// The explicit 10 equals the implicit value that would follow CUTBACK_BODYBOARD at 9, so surf
	/// tricks run from 10 to 22. A new bodyboard entry added above would also get 10, the same
	/// value as SNAP_SURF.
	/// </summary>
	SNAP_SURF = 10,
	ROLLER_SURF,
	ROLLER_TAILSLIDE_SURF,
	AIR_GRAB_SURF,
	CARVING_360_SURF,
	ROUNDHOUSE_SURF,
	FLOATER_SURF,
	ROLLER_360_SURF,
	SUSHI_ROLL_SURF,
	SUPERMAN_AIR_SURF,
	RODEO_FLIP_SURF,
	FORWARD_AIR_SURF,
	REVERSE_AIR_SURF,
}

public enum YRTimingFactorType
{
	NONE = 0,
	HOLLOW,
	SPEED,
	ANGLE,
	POSE,
	HEIGHT
}

public enum YRTimingClassification
{
	UNDEFINED = 0,
	BAD,
	GOOD,
	AMAZING
}

public enum YRScoreEventType
{
	TUBE_IN = 0,
	TUBE_OUT,
	TRICK_DONE,
	COMBO_DONE,
	FALL,
	TUBE_FINISH,
	TAKE_OFF,
	TUBE_SCORE
}

public enum YRWaveArea
{
	FOAM_AREA = 0,
	SAFE_AREA,
	IMPACT_AREA,
	VERTICAL_AREA,
	TUBE_AREA,
}
