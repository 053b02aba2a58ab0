/// <summary>
/// Booster kinds: NONE 0, TUBE 1, TRICK 2.
/// </summary>
public enum GameplayBoosterType { 
	NONE	= 0,
	TUBE	= 1,
	TRICK	= 2
};
