// Stand-in for the Swrve Unity SDK's SwrveComponent (analytics and in-app messages): the scene component that
// holds the SDK. A plain service: its SDK records what it is sent (see SwrveSDK).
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
}
