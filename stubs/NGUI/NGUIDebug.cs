// Stand-in for NGUI 2.x's NGUIDebug: its on-screen log goes to Debug.Log.
using UnityEngine;

public class NGUIDebug : MonoBehaviour
{
	public static void Log(string text)
	{
		Debug.Log(text);
	}
}
