/// <summary>
/// Maneuver names, with NONE as the implicit default of 0.
/// </summary>
public enum YRGameplayManeuverName
{
	NONE,
	CUTBACK_SPEEDCHECK,
	CUTBACK_FULL,
	CUTBACK_REVERSE,
	STALL,
	TUBE,
	TAKEOFF,
	BOTTOM_TAKEOFF,
	UP_DOWN,
	CAMERA,
	BACK
}
