/*
 * Static wrappers around the Swrve SDK for named events, user properties, virtual purchases,
 * real-money purchases and currency grants, with in-game currency reported as "YRC".
 * ScheduleVirtualPurchaseEvent stores one pending purchase, which Update sends on a later frame.
 * Scheduling again before that frame overwrites the earlier values. Start registers
 * SwrveCustomMessageListener as the global message listener unless the game runs in a web player.
 */
using UnityEngine;

public class SwrveEventManager : MonoBehaviour {

	public static SwrveEventManager Instance = null;
	private static bool isWebPlayer = false;
	
	private static bool IAPEventScheduled = false;
	private static bool CGEventScheduled = false;
	private static int iapPendingCost;
	private static string iapPendingProductId;
	private static int currencyGivenPending;

	void Awake () {
		Instance = this;
	}

	void Start ()
	{
		if(Application.isWebPlayer)
		{
			Debug.LogWarning("[SwrveEventManager] Swrve deactivated in editor or webplayer");
			isWebPlayer = true;
		}
		SwrveLog.Verbose = false;
		if(!isWebPlayer)
			SwrveComponent.Instance.SDK.GlobalMessageListener = new SwrveCustomMessageListener();	
	}
	void Update () {
		// The flag is cleared after the send, so each scheduled purchase is reported once.
		if(IAPEventScheduled)
		{
			SendVirtualPurchaseEvent(iapPendingProductId, iapPendingCost);
			IAPEventScheduled = false;
		}

		if(CGEventScheduled)
		{
			CurrencyGiven(currencyGivenPending);
			CGEventScheduled = false;
		}
	}

	public static void SendCustomEvent(string _name, System.Collections.Generic.Dictionary<string, string> _payload = null)
	{
		SwrveComponent.Instance.SDK.NamedEvent(_name, _payload);
	}

	public static void UpdateUserProperties(System.Collections.Generic.Dictionary<string, string> attributes)
	{
		// Any exception from UserUpdate is caught and only logged, so callers never see it.
		// UpdateUser below makes the same call without this guard.
		try
		{
			SwrveComponent.Instance.SDK.UserUpdate(attributes);
		}
		catch
		{
			Debug.Log("[Swrve User Prop Updtr] - Problem while retrieving user info");
		}
	}

	public static void ScheduleVirtualPurchaseEvent(string item, int cost)
	{
		iapPendingProductId = item;
		iapPendingCost = cost;
		IAPEventScheduled = true;
	}

	public static void SendVirtualPurchaseEvent(string _item, int _cost) {
		// Reported as a quantity of 1 of _item, paid with _cost units of YRC.
		SwrveComponent.Instance.SDK.Purchase(_item, "YRC", _cost, 1);
	}

	//total paid is already formatted
	public static void SendIAPEvent(string _productId, int _reward, float _totalPaid, string _currency, string _moreParam1 = "", string _moreParam2 = "", string _moreParam3 = "") {
		IapRewards iapR = null;
		// A positive reward attaches that amount of YRC; zero or a negative value sends an empty
		// reward.
		if(_reward > 0) {
			iapR = new IapRewards("YRC", _reward);
		} else {
			iapR = new IapRewards();
		}
		// Only Android with a non-empty _moreParam3 takes the Google Play path, which passes
		// _moreParam3 and then _moreParam2. Every other case uses the plain Iap call with a
		// quantity of 1.
		if(Application.platform ==  RuntimePlatform.IPhonePlayer && _moreParam2 != string.Empty) {
			SwrveComponent.Instance.SDK.Iap(1, _productId, _totalPaid, _currency, iapR);
		} else if(Application.platform == RuntimePlatform.Android && _moreParam3 != string.Empty) {
			SwrveComponent.Instance.SDK.IapGooglePlay(_productId, _totalPaid, _currency, iapR, _moreParam3, _moreParam2);
		} else {
			SwrveComponent.Instance.SDK.Iap(1, _productId, _totalPaid, _currency, iapR);
		}
	}

	public static void CurrencyGiven (double amount) {
		SwrveComponent.Instance.SDK.CurrencyGiven("YRC", amount);
	}

	public static void UpdateUser(System.Collections.Generic.Dictionary<string, string> attributes)
	{
		SwrveComponent.Instance.SDK.UserUpdate(attributes);
	}
}
