using System.Collections.Generic;
using UnityEngine;

namespace Swrve
{
	/// <summary>
	/// This interface defines the methods needed for the callback used when the user gets a push notification.
	/// </summary>
	public interface ISwrvePushNotificationListener {

	    /// <summary>
	    /// Method is called when the game is already open in the foreground.
	    /// You can get the raw notification json data from the Dictionary param.
	    /// </summary>
		void OnNotificationReceived (Dictionary<string, object> notificationJson);
	    
	    /// <summary>
	    /// Method is called when the user opens the game by pressing a push notification from the notification center.
	    /// You can get the raw notification json data from the Dictionary param.
	    /// 
	    /// This method can potentially be called before the <link>UnityEngine.MonoBehavior.Start() </link> is called.
	    /// If that's the case the method call will be queued until the SDK has been initialized.
	    /// </summary>
		void OnOpenedFromPushNotification(Dictionary<string, object> notificationJson);
	}
}
