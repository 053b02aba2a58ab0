/// <summary>
/// Names of the levels the game loads, as SceneManager and QuiverManager compare them with
/// Application.loadedLevelName.
/// </summary>
public static class SceneNames
{
	public const string Gameplay		= "Bodyboard_Gameplay";
	public const string WorldMap		= "Bodyboard_WorldMap";
	public const string Quiver			= "Bodyboard_Quiver";
	public const string Splashscreen	= "mainScene_SplashLoading";
}
