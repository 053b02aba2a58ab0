// Stand-in for the Swrve Unity SDK's SwrveComponent (analytics and in-app messages): the scene component that
// holds the SDK. A plain service: its SDK records what it is sent (see SwrveSDK); a test may show an in-app
// message and press its buttons.
using UnityEngine;

public class SwrveComponent : MonoBehaviour
{
	// The component that woke last; null while no scene holds one.
	public static SwrveComponent Instance;

	public SwrveSDK SDK = new SwrveSDK();

	void Awake()
	{
		Instance = this;
	}

	// Test-only (not the SDK's API): an in-app message shows over the game, as a campaign would show it.
	public static void ShowMessageForTest()
	{
		Instance.SDK.GlobalMessageListener.OnShow(new Swrve.Messaging.SwrveMessageFormat());
	}

	// Test-only (not the SDK's API): the player closes the message.
	public static void DismissMessageForTest()
	{
		Instance.SDK.GlobalMessageListener.OnDismiss(new Swrve.Messaging.SwrveMessageFormat());
	}

	// Test-only (not the SDK's API): the player presses a message's button whose action is custom.
	public static void PressCustomButtonForTest(string action)
	{
		Instance.SDK.GlobalCustomButtonListener.OnAction(action);
	}
}
