/*
 * Exposes the debug mode switcher assigned in the Inspector through one public field.
 */
using UnityEngine;

public class DEBUGFinder : MonoBehaviour
{
	//____________________________________________________________ DebugMenu
	public AutoDebugDestroyer dbgGO;
}
