/// <summary>
/// Reception kinds, implicitly valued 0 to 7 and ending with DEFAULT_RECEP.
/// </summary>
public enum YRRecepType
	{
		ROLLO,
		INVERT_AIR,
		AIR_FORWARD,
		AIR_REVERSE,
		ARS,
		BACKFLIP,
		AIR_LOUTRE,
		DEFAULT_RECEP,
	};
