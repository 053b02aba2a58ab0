/*
 * Wraps Parse calls for purchase records and the remote app config. GetAppConfig has to finish
 * before the version getters return real values; until __config is set they report the no-config
 * code or false. The config fetch runs asynchronously, and the callback is queued on
 * MainThreadCallbackCaller rather than run from the task.
 */
using UnityEngine;

using Parse;

public class ParseManager
{
	/// <summary>
	/// Sentinels for GetLastVersionNumber: -1 when no config is loaded, -2 when the key is missing
	/// or not an int.
	/// </summary>
	public const int LASTVERSION_ERROR_NO_CONFIG = -1;
	public const int LASTVERSION_ERROR_DONT_EXIST = -2;

	// ------------------------------------------------------------------------
	protected ParseConfig	__config = null;

	public void SaveBankTransaction(string _userId, int _reward, float _totalPaid, string _currency, string _moreParam1 = "", string _moreParam2 = "", string _moreParam3 = "")
	{
		ParseObject inAppPurchase = new ParseObject("InAppPurchase");

		inAppPurchase["device"]		= GameConfig.GetDevicePlatform();
		inAppPurchase ["user_id"]	= _userId;
		// Numbers are stored as strings; ToString uses the current culture, so 0.99 may be saved
		// as "0,99".
		inAppPurchase ["reward"]	= _reward.ToString();
		inAppPurchase ["payout"]	= _totalPaid.ToString();
		inAppPurchase ["currency"]	= _currency;
		inAppPurchase ["param_1"]	= _moreParam1;
		inAppPurchase ["param_2"]	= _moreParam2;
		inAppPurchase ["param_3"]	= _moreParam3;
		
		// The save is not awaited, and its result is not checked here.
		inAppPurchase.SaveAsync();
	}

	//--------
	
	public void GetAppConfig(System.Action _callback)
	{
		Debug.Log("-------- GetAppConfig: 1");
		ParseConfig.GetAsync().ContinueWith( t =>
		{
			__config = null;
			Debug.Log("-------- GetAppConfig: 3");
			if (t.IsFaulted)
			{
				Debug.LogError("[ParseManager] - ERROR while updating ParseConfig");
				// On failure the locally held CurrentConfig is used, so the getters still answer
				// from the last known values.
				__config = ParseConfig.CurrentConfig;
			}
			else
			{
				Debug.Log ("[ParseManager] - Parse Config Successfully updated !");
				__config = t.Result;
			}
			Debug.Log ("[ParseManager] - Calling callback");
			MainThreadCallbackCaller.Instance.CallbackList.Enqueue(_callback);
		});
	}

	//---------
	
	public int GetLastVersionNumber()
	{
		int _versionNumber = LASTVERSION_ERROR_NO_CONFIG;
		if (__config != null) 
		{
			string _key = GameConfig.ParseConfigGetLastVersionNumber();
			if (__config.TryGetValue<int>(_key, out _versionNumber) == false)
			{
				_versionNumber = LASTVERSION_ERROR_DONT_EXIST;
			}
		}
		return _versionNumber;
	}

	//---------
	
	public bool GetLastVersionForceUpdate()
	{
		// A missing config and a missing key both mean no forced update.
		bool _bForceUpdate = false;
		if (__config != null)
		{
			string _key = GameConfig.ParseConfigGetLastVersionMustUpdate();
			if (__config.TryGetValue<bool>(_key, out _bForceUpdate) == false)
			{
				_bForceUpdate = false;
			}
		}
		return _bForceUpdate;
	}
}
