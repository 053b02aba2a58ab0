using UnityEngine;

/// <summary>
/// Small helpers shared by the Facebook features.
/// </summary>
public static class Util
{
	public static void Log(string message)
	{
		Debug.Log(message);
	}
}
