/// <summary>
/// Booster levels ordered NONE 0, NORMAL 1, MAX 2.
/// </summary>
public enum GameplayBoosterStat { 
	NONE	= 0,
	NORMAL	= 1,
	MAX		= 2
};
