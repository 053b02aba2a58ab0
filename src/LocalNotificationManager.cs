using UnityEngine;
using System;

/// <summary>
/// This Script handles the schedule of push notifications.
/// <para> On Application focus, it clears all notifications. </para>
/// <para> On Application unfocus, schedules notifications.Schedule notifications here for : </para>
/// <para>	(i) New lives, </para>
/// <para>	(ii) Competition Bots Wave Played, </para>
/// <para>	(iii) Competition Nearing Round end for player </para>
/// </summary>
public class LocalNotificationManager : MonoBehaviour {

	public static string NotificationKeyCompetitionWavePlayed	= "push_notification_boss_wave_played";
	public static string NotificationKeyCompetitionNearingEnd	= "push_notification_boss_almost_over";
	public static string NotificationKeyCompetitionBotFinished	= "push_notification_boss_waves_done";

	/// <summary> NotificationOfCompetitionRoundNearingEndWith the times in seconds before the end of the competition. </summary>
	public static int[] NotificationBeforeEnd = new int[2]{600, 1800};
	
	/// <summary>
	/// Gaining focus clears every pending notification; losing focus schedules all three kinds,
	/// each independently of the others.
	/// </summary>
	void OnApplicationFocus( bool focusStatus )
	{
		if( focusStatus )
		{
			//clear the notifications on focus
			ClearAllNotifications();
		}
		else
		{
			ScheduleLifeNotifications();
			
			ScheduleCompetitionBotNotifications();
			
			ScheduleCompetitionPlayerNotifications();
		}
	}
	
	/// <summary>
	/// Also clears at start, so notifications left from an earlier session are removed.
	/// </summary>
	void Start()
	{
		//Clear the notifications
		ClearAllNotifications();
	}

	void ClearAllNotifications()
	{
		LocalNotifier.ClearLocalNotifications();
	}
	
	void ScheduleLifeNotifications()
	{
		LifeManager.ScheduleLocalNotification();
	}
	
	/// <summary>
	/// Schedules one notification per rival wave still to come in a 10-wave round.
	/// </summary>
	void ScheduleCompetitionBotNotifications()
	{
		if( Singleton<GameManager>.Instance == null || Singleton<GameManager>.Instance.CurrentCompetition == null )
		{
			Debug.LogWarning("[LocalNotificationManager] No Competition in progress or GameManager is null. Can't schedule notifications for competition.");
			return;
		}

		var notificationMessage	= Localization.instance.Get(NotificationKeyCompetitionWavePlayed);
        var team				= Singleton<GameManager>.Instance.CurrentCompetition;
		
		int firstNotificationSecondsFromNow	;
		int currentWaveOffsetInSeconds		;

		// The 10 here must match the loop bound and the last-wave index below.
		int currentWaveID = team.GetBotPlayedWavesSinceStartTime(10);					//Assuming 10 waves each round
		TimeSpan timeGone = DateTime.Now - team.startingDate;
		// Seconds to the next wave: 250 s gone with 60 s between waves gives 50.
		currentWaveOffsetInSeconds = team.timeBetweenWaves - (int)timeGone.TotalSeconds % team.timeBetweenWaves;	//waves are derived from time played
		
		for( int i = currentWaveID; i < 10; i ++) {
			// Wave index 9 is the last one, so it gets the "waves done" message instead.
			if (i==9) {
				notificationMessage = Localization.instance.Get(NotificationKeyCompetitionBotFinished);
			}
			firstNotificationSecondsFromNow = currentWaveOffsetInSeconds + ( i - currentWaveID ) *  team.timeBetweenWaves;
			// Anything 5 seconds or less from now is skipped.
			if (firstNotificationSecondsFromNow>5) { //provided the values are in future
				LocalNotifier.ScheduleLocalNotification( notificationMessage, firstNotificationSecondsFromNow );
			}
		}
	}
	
	void ScheduleCompetitionPlayerNotifications()
	{
		if( Singleton<GameManager>.Instance == null || Singleton<GameManager>.Instance.CurrentCompetition == null )
		{
			Debug.LogWarning("[LocalNotificationManager] No Competition in progress or GameManager is null. Can't schedule notifications for competition.");
			return;
		}

		var notificationMessage	= Localization.instance.Get(NotificationKeyCompetitionNearingEnd);
        var team				= Singleton<GameManager>.Instance.CurrentCompetition;
		
		YRHeatSessionResults humSessionData = team.GetHumanHeatSessionResult();
		// A next session of 10 or more means all waves are played, so there is nothing to remind
		// about.
		if (humSessionData.nextSession >= 10) {
		
			Debug.LogWarning("[LocalNotificationManager] Player has finished all his waves.");
			return;
		}
		
		int remainingTimeInSeconds = team.GetRemainingTimeForPlayerInSeconds();
		
		int notificationToNotifyFromNow;

		//Send notification for preset intervals for our waves remaining
		foreach(var timeInSeconds in NotificationBeforeEnd)
		{
			// With 1200 s remaining, the 600 s entry fires 600 s from now and the 1800 s entry is
			// skipped.
			notificationToNotifyFromNow = remainingTimeInSeconds - timeInSeconds;
			
			//ensure positive notification time
			if( timeInSeconds < remainingTimeInSeconds ) {
				LocalNotifier.ScheduleLocalNotification( notificationMessage, notificationToNotifyFromNow );
			}
		}
	}
}
