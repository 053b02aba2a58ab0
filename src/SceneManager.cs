/*
 * Static scene helpers: the In* checks compare the loaded level name with fixed scene names, and
 * the two transitions move between the world map and the quiver.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour
{
	//---------------------------------
	static public bool		InGameplay()
	{
		if (Application.loadedLevelName == "Bodyboard_Gameplay")
			return true;
		return false;
	}
	
	//---------------------------------
	static public bool		InQuiver()
	{
		if (Application.loadedLevelName == "Bodyboard_Quiver")
			return true;
		return false;
	}
	
	//---------------------------------
	static public bool		InWorldMap()
	{
		// IAPManager uses this check to decide when the store may start.
		if (Application.loadedLevelName == "Bodyboard_WorldMap")
			return true;
		return false;
	}

	//---------------------------------
	static public void		WorldMapToQuiver()
	{
		// 1 - Show Loading screen
		Singleton<UIController>.Instance.ShowTransitionScreen();
		
		// 2 - Save the state of WorldMap and Spot
		Singleton<GameManager>.Instance.SaveCurrentSpotAndWorldMapState(false);
		
		// Nothing to do on WorldMap
		
		// 3 - Load next level
		Singleton<BackgroundSceneLoader>.Instance.LoadLevelInBackground(SceneNames.Quiver, true);
	}

	//---------------------------------
	static public void		QuiverToWorldMap()
	{
		// The return goes through QuiverManager's schedule, so it needs a quiver scene with a live
		// QuiverManager instance.
		QuiverManager.Instance.ScheduleReturnToWorldMap();
	}
}
