/*
 * Routes scheduling and clearing of local notifications to the Android or iOS notifier chosen by
 * Application.platform; on any other platform, such as the editor, both calls do nothing.
 */
using UnityEngine;

public class LocalNotifier : MonoBehaviour {
	
	public static void ScheduleLocalNotification( string message, int secondsFromNow )
	{
		// Every notification shares this one fixed title; only the message and delay vary.
		string heading	= "The Journey";

		if(	Application.platform == RuntimePlatform.Android) {
			AndroidLocalNotifier.ScheduleLocalNotification( heading, message, secondsFromNow );
			return;
		}

		else if( Application.platform == RuntimePlatform.IPhonePlayer ) {
			iOSLocalNotifier.ScheduleLocalNotification( heading, message, secondsFromNow );
			return;
		}
	}

	public static void ClearLocalNotifications()
	{
		if(	Application.platform == RuntimePlatform.Android) {
			AndroidLocalNotifier.ClearLocalNotifications();
	        return;
	    }

		else if( Application.platform == RuntimePlatform.IPhonePlayer ) {
	        iOSLocalNotifier.ClearLocalNotifications();
	    }
	}
}
