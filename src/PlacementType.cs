/// <summary>
/// Placement kinds, with UNDEFINED at 0 followed by BOSS, BOOST and LIFE.
/// </summary>
public enum PlacementType { 
	UNDEFINED	= 0,
	BOSS		= 1,
	BOOST		= 2,
	LIFE		= 3
};
