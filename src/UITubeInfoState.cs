/// <summary>
/// Tube info states: UNDEFINED 0, INSIDE 1, SUCCESS 2, FAIL 3.
/// </summary>
public enum UITubeInfoState { 
	UNDEFINED	= 0,
	INSIDE		= 1,
	SUCCESS		= 2,
	FAIL		= 3
};
