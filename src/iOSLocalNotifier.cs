/*
 * Schedules and clears nothing: every method is static with an empty body, so each call returns
 * without effect.
 */
using UnityEngine;

public class iOSLocalNotifier : MonoBehaviour
{
    public static void ScheduleLocalNotification(string message, int secondsFromNow)
    {
    }

    public static void ScheduleLocalNotification(string title, string message, int secondsFromNow)
    {
    }

    public static void ClearLocalNotifications()
    {
    }


}
