/*
 * Reacts to Swrve in-app messages. Showing a message pauses the engine during gameplay and locks
 * UI input, and dismissing it undoes both. In a web player every callback returns at once.
 */
using UnityEngine;

public class SwrveCustomMessageListener : Swrve.Messaging.ISwrveMessageListener {
	#region SwrveMessageLister
	public void OnShow(Swrve.Messaging.SwrveMessageFormat format)
	{
		if (Application.isWebPlayer)
			return;

		if (SceneManager.InGameplay()) {
			YREngineController.Instance.PauseEngine();
		}

		UIController.Instance.ShowInputLock();	
	}

	/// <summary>
	/// Does nothing beyond the web player check.
	/// </summary>
	public void OnShowing(Swrve.Messaging.SwrveMessageFormat format)
	{
		if (Application.isWebPlayer)
			return;
	}

	public void OnDismiss(Swrve.Messaging.SwrveMessageFormat format)
	{
		if (Application.isWebPlayer)
			return;

		if (SceneManager.InGameplay()) {
			YREngineController.Instance.PlayEngine();
		}

		UIController.Instance.HideInputLock();	
	}
	#endregion
}
