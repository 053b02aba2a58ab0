/*
 * Saves, switches from the quiver scene to the world map, then hides the loading icon.
 */
using UnityEngine;

public class SB_QuiverToWorldMap : SimpleButton {

	protected override void Action()
	{
		Singleton<GameManager>.Instance.Save();
		SceneManager.QuiverToWorldMap();
		Singleton<UIController>.Instance.HideLoadingIcon();
	}
}
