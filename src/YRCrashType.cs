/// <summary>
/// Crash kinds, implicitly valued 0 to 12, with DEFAULT_CRASH last.
/// </summary>
public enum YRCrashType
{
		PADDLING_CRASH,
		LATE_TAKE_OFF_IN_CRASH,
		TUBE_CRASH,
		FORWARD_SPIN,
		REVERSE_SPIN,
		ROLLO,
		INVERT_AIR,
		AIR_FORWARD,
		AIR_REVERSE,
		ARS,
		BACKFLIP,
		AIR_LOUTRE,
		DEFAULT_CRASH
};
