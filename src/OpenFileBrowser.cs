using UnityEngine;

/// <summary>
/// Shows a folder to the user of the look-tuning tool. There is no desktop file browser to open here, so the
/// folder's path goes to the log.
/// </summary>
public static class OpenFileBrowser
{
	public static void Open(string fullPath)
	{
		Debug.Log("[OpenFileBrowser] " + fullPath);
	}
}
