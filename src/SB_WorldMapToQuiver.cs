/*
 * Switches from the world map scene to the quiver scene when pressed.
 */
using UnityEngine;

public class SB_WorldMapToQuiver : SimpleButton {

	protected override void Action()
	{
		SceneManager.WorldMapToQuiver();
	}

}
