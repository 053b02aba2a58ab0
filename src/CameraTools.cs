/*
 * Static helpers that map positions between two cameras, or from normalized screen space to a
 * centered pixel space.
 */
using UnityEngine;

public class CameraTools
{
	public static Vector3 WorldToScreenToWorld(Vector3 position, Camera sourceCam, Camera destCam)
	{
		Vector3 screenPos = sourceCam.WorldToScreenPoint(position);

		return destCam.ScreenToWorldPoint(screenPos);
	}

	//------------------------
	//
	// GET WORLD POSITION -----
	public static Vector2 GetWorldPosition(Vector2 screenPosition)
	{
		// On a 1920×1080 screen, (0.5, 0.5) maps to (0, 0) and (1, 1) maps to (960, 540).
		Vector2 newPos = new Vector2(screenPosition.x * Screen.width - Screen.width / 2f, screenPosition.y*Screen.height - Screen.height/2f);
        return newPos;
	}



}
