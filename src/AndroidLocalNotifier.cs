/*
 * Forwards local notification requests from Unity to the running Android activity. Each call looks
 * up UnityPlayer.currentActivity through JNI and calls a Java method on it by name.
 */
using UnityEngine;



public class AndroidLocalNotifier : MonoBehaviour {

	public static void ScheduleLocalNotification(string title, string message, int secondsFromNow) {
		AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject>("currentActivity");
		// The delay is multiplied by 1000 before it is passed on, so 5 seconds becomes 5000.
		obj.Call("lateNotification", title, message, secondsFromNow * 1000);
	}

	public static void ClearLocalNotifications() {
		AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject obj = cls.GetStatic<AndroidJavaObject>("currentActivity");
		obj.Call("clearLocalNotifications");
	}
}
