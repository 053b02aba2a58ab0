/*
 * Keeps one player's balance and purchase list in Parse and mirrors the latest copy in
 * CachedUserBalance. GetUserBalanceObjectId finds or creates the device's UserBalance record. When
 * a Facebook ID is known, GetUniqueBalanceObjectId then finds or creates the shared UniqueBalance
 * record for that ID and folds the device record into it. Each path ends by queuing
 * GetUserBalanceFromParse and UpdateUserBalanceFromParseWithoutLocking, which read the record
 * named by ObjectId from the Parse class in QueryObjectType. These steps pass state through static
 * fields (LastPO, ObjectId, QueryObjectType, QuerySecondTry), so they must run in that order, and
 * LockWhileOperating keeps them from overlapping.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Parse;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Instances only hold values read from a Parse record; all Parse traffic goes through the static
/// members.
/// </summary>
public class UserBalance
{
	public static UserBalance CachedUserBalance;
	public static string BOOSTER_PRODUCTID = "BOOSTER";
	/// <summary>
	/// Parse objectId of the record the balance is read from; it stays "NOTSET" until
	/// SetBalanceObjectId runs.
	/// </summary>
	public static string ObjectId = "NOTSET";

	/// <summary>
	/// objectId of the device record when GetUserBalanceObjectId finds an existing one.
	/// </summary>
	private static string UserBalanceObjectId;
	/// <summary>
	/// objectId of the UniqueBalance record that GetUniqueBalanceObjectId found or created.
	/// </summary>
	private static string UniqueBalanceObjectId;
	/// <summary>
	/// Facebook ID used to look up the UniqueBalance record: the logged-in user's ID, or the one
	/// stored on the device record when RedirectedFacebookId is true.
	/// </summary>
	private static string RedirectionFacebookId;
	private static bool RedirectedFacebookId;

	/// <summary>
	/// True while a Parse operation runs. The setter shows or hides the loading icon by queuing the
	/// call on MainThreadCallbackCaller, because it is also called from task continuations that are
	/// not tied to Unity's main thread.
	/// </summary>
	public static bool LockWhileOperating
	{
		get { return s_LockWhileOperating; }
		set
		{
			 s_LockWhileOperating = value;
			
			if(s_LockWhileOperating)
			{
				MainThreadCallbackCaller.Instance.CallbackList.Enqueue(ShowLoadingIconFromUIController);
			}
			else
			{
				MainThreadCallbackCaller.Instance.CallbackList.Enqueue(HideLoadingIconFromUIController);
			}
		}
	}

	/// <summary>
	/// Set when GetUserBalanceFromParse cannot read the record. It is cleared at the start of each
	/// call and, while set, stops CachedUserBalance from being replaced.
	/// </summary>
	public static bool CriticalError;

	public string DeviceID
	{
		get {return m_DeviceID;}
	}
	public static string DeviceUniqueId
	{
		get
		{
			// The first read of an empty value logs a warning and falls back to Unity's own device
			// identifier.
			if (string.IsNullOrEmpty(m_DeviceUniqueId))
			{
				Debug.LogWarning("Warning : DeviceUniqueId has not been initialized");
				m_DeviceUniqueId = SystemInfo.deviceUniqueIdentifier;
			}

			return m_DeviceUniqueId;
		}
	}
	public int CurrentBalance
	{
		get { return m_CurrentBalance; }
		set { m_CurrentBalance = value; }
	}
	public string ParseObjectID
	{
		get { return m_ParseObjectID; }
	}
	public List<string> Purchases
	{
		get { return m_Purchases; }
	}

	protected static bool s_LockWhileOperating = false;

	protected string m_DeviceID;
	private static string m_DeviceUniqueId;
	protected int m_CurrentBalance;
	protected string m_ParseObjectID;
	protected List<string> m_Purchases = new List<string>();

	public UserBalance(string _deviceID, int _balance = 500, string _poID = "", List<string> _purchases = null)
	{
		SetData(_deviceID, _balance, _poID, _purchases);
	}

	/// <summary>
	/// A null purchase list is replaced by UserBalanceManager.s_DefaultPurchases itself, so this
	/// instance refers to that same list object.
	/// </summary>
	protected void SetData(string _deviceID, int _balance = 500, string _poID = "", List<string> _purchases = null)
	{
		m_DeviceID = _deviceID;
		m_CurrentBalance = _balance;
		m_ParseObjectID = _poID;
		m_Purchases = _purchases;

		if (m_Purchases == null)
		{
			m_Purchases = UserBalanceManager.s_DefaultPurchases;
		}
	}

	/// <summary>
	/// Parse class that the read methods query. It starts as "UniqueBalance" and is set by the two
	/// lookup methods to the class of the record they settled on.
	/// </summary>
	private static string QueryObjectType = "UniqueBalance";
	/// <summary>
	/// True means GetUserBalanceObjectId must run again; a lookup that finds or creates the device
	/// record sets it false.
	/// </summary>
	private static bool QuerySecondTry = true;

	/// <summary>
	/// Record that the read methods depend on: first the device's UserBalance record, then the
	/// UniqueBalance record if one is linked.
	/// </summary>
	private static ParseObject LastPO;

	// A query that matched no record fails with ObjectNotFound; a network error, a timeout or a cancel fails otherwise.
	private static bool FoundNothing(System.Threading.Tasks.Task t)
	{
		// A canceled task carries no exception, so IsFaulted is checked before the inner exception
		// is read.
		ParseException e = t.IsFaulted ? t.Exception.InnerException as ParseException : null;
		return e != null && e.Code == ParseException.ErrorCode.ObjectNotFound;
	}

	/// <summary>
	/// Retrieves the user balance from parse.
	/// Warning : LastPO must be non-null for this to work (i.e. GetUserBalanceObjectId must have been called earlier)
	/// </summary>
	public static void GetUserBalanceFromParse()
	{
		Debug.LogError("=================================> UserBalance.GetUserBalanceFromParse");

		CriticalError = false;

		// Unlike the lookup methods, a call made while locked, or before LastPO is set, is dropped
		// rather than retried.
		if (LockWhileOperating)
		{
			Debug.LogWarning("[UserBalance] GetUserBalanceFromParse : Can't complete operation because another one is still in progress. Aborting..");
			return;
		}

		if (LastPO == null)
		{
			return;
		}

		LockWhileOperating = true;

		UserBalance tmpBalance = new UserBalance(DeviceUniqueId);

		Debug.Log("[UserBalance] GetUserBalanceFromParse : SENDING QUERY FOR USER BALANCE");
		var query = ParseObject.GetQuery(QueryObjectType)
			.WhereEqualTo("objectId", ObjectId);

		query
			.FirstAsync()
				.ContinueWith(t =>
				{
					Debug.Log("Is Completed : " + t.IsCompleted + " Is Faulted : " + t.IsFaulted + " Is Canceled : " + t.IsCanceled);

					Debug.Log("[UserBalance] GetUserBalanceFromParse : ENTERING T TASK");
					// Either failure leaves tmpBalance unused and raises CriticalError, so
					// CachedUserBalance keeps its previous value.
					if (t.IsFaulted || t.IsCanceled)
					{
						Debug.LogWarning("[UserBalance] GetUserBalanceFromParse : NO RESULT FOR QUERY OR ERROR OR CANCELED");
						foreach (Exception e in t.Exception.InnerExceptions)
						{
							Debug.Log("WARNING IS : " + e.GetType().ToString() + " with text : " + e.Message + "and more : ");
						}

						if (t.IsCompleted)
						{
							Debug.LogError("NO USERBALANCE FOUND BUT IT SHOULD HAVE BEEN CREATED EARLIER");
							CriticalError = true;
						}
						else
						{
							Debug.LogError("[UserBalance] GetUserBalanceFromParse : Error retrieving Balance. Will create duplicate.");
							CriticalError = true;
						}
					}
					else
					{
						ParseObject result = t.Result;
						Debug.Log("[DBG UserBalance] - B4 result.FetchAsync().Wait();");
						// Blocks this continuation until the full record is fetched, before any of
						// its fields are read.
						result.FetchAsync().Wait();
						Debug.Log("[DBG UserBalance] - Aftr result.FetchAsync().Wait();");

						// Purchases arrive as objects and are converted to strings for SetData.
						IList<object> purchaseObjects = result.Get<List<object>>("Purchases");
						List<string> purchaseStrings = new List<string>();
						foreach (object o in purchaseObjects)
						{
							purchaseStrings.Add(o.ToString());
						}

						tmpBalance.SetData(DeviceUniqueId, result.Get<int>("CurrentBalance"), result.ObjectId, purchaseStrings);
					}

					if (!CriticalError)
					{
						CachedUserBalance = tmpBalance;
					}
				})
				.ContinueWith(y =>
				{
					Debug.Log("[UserBalance] GetUserBalanceFromParse : ENTERING Y TASK");

					// Runs whatever the first continuation did, so the lock is always released.
					LockWhileOperating = false;

					if (y.IsFaulted || y.IsCanceled || CriticalError)
					{
						Debug.LogWarning("[UserBalance] GetUserBalanceFromParse : Y TASK FAILED");
						return;
					}
				});
	}

	public static void SetBalanceObjectId(string objectId)
	{
		Debug.LogError("=================================> UserBalance.SetBalanceObjectId");

		ObjectId = objectId;
		Debug.Log("User Balance ID : " + ObjectId);
		// Each new id also queues ad setup for that id. A linked account therefore triggers it
		// twice: once for the device record and once for the UniqueBalance record.
		MainThreadCallbackCaller.Instance.CallbackList.Enqueue(InitAdvertisers);
	}

	public static void GetUserBalanceObjectId()
	{
		Debug.LogError("=================================> UserBalance.GetUserBalanceObjectId");

		if (LockWhileOperating)
		{
			Debug.LogWarning("[UserBalance] GetUserBalanceObjectId : Another operation is already in progress. Retrying in one second...");
			// While the lock is held, this call is deferred by one second instead of being
			// dropped.
			MainThreadCallbackCaller.Instance.DelayAction(GetUserBalanceObjectId, 1f);
			return;
		}

		UserBalance tmpBalance = new UserBalance(DeviceUniqueId);

		var query = ParseObject.GetQuery("UserBalance")
			.WhereEqualTo("DeviceID", DeviceUniqueId);

		LockWhileOperating = true;
		query
			.FirstAsync()
				.ContinueWith(t =>
				{
					if (t.IsFaulted || t.IsCanceled)
					{
						Debug.LogWarning("No User Balance Found for Device ID : " + DeviceUniqueId);
						// Only an empty result creates a record. Any other failure, or an empty
						// result while QuerySecondTry is already false, sets QuerySecondTry so
						// that the last continuation queues another lookup. Example: a first call
						// that times out leaves QuerySecondTry true and runs again; an empty
						// result on that run then creates the record.
						if (FoundNothing(t) && QuerySecondTry)
						{
							LastPO = tmpBalance.ToParseObject();
							// The logged-in Facebook ID is stamped on the new record before its
							// first save.
							if (FB.IsLoggedIn)
							{
								LastPO["FacebookID"] = FB.UserId;
							}
							string version = "UNDEFINED";
							LastPO.TryGetValue("version",out version);
							// A new record carries no version yet, so it is always given a 500
							// balance and the default purchases and stamped with version 108.
							if (version != 108.ToString())
							{
								LastPO["CurrentBalance"] = 500;
								LastPO["Purchases"] = UserBalanceManager.s_DefaultPurchases;
								LastPO["version"] = 108.ToString();
							}
							// The save is awaited so that LastPO has the objectId passed to
							// SetBalanceObjectId.
							LastPO.SaveAsync().Wait();
							SetBalanceObjectId(LastPO.ObjectId);
							QueryObjectType = "UserBalance";
							QuerySecondTry = false;
						}
						else
						{
							QuerySecondTry = true;
						}
					}
					else
					{
						LastPO=t.Result;
						UserBalanceObjectId = LastPO.ObjectId;
						
						string version = "UNDEFINED";
						LastPO.TryGetValue("version",out version);
						
						// An existing record without version 108 gets a 500 balance, while its
						// purchases are kept.
						if (version != 108.ToString())
						{
							LastPO["CurrentBalance"] = 500;
							LastPO["version"] = 108.ToString();	
						}
						SetBalanceObjectId(LastPO.ObjectId);
						if (FB.IsLoggedIn)
						{
							LastPO["FacebookID"] = FB.UserId;
							
							Debug.Log("[DBG UserBalance] - B4 LastPO.SaveAsync().Wait(); (1)");
							LastPO.SaveAsync().Wait();
							Debug.Log("[DBG UserBalance] - B4 LastPO.SaveAsync().Wait(); (1)");
						}

						// True when the record already carries a FacebookID, which lets a later
						// run without a Facebook login still reach the UniqueBalance record.
						RedirectedFacebookId = LastPO.TryGetValue<string>("FacebookID", out RedirectionFacebookId);
						QueryObjectType = "UserBalance";
						// Found: the query is not tried again.
						QuerySecondTry = false;
					}
				})
				.ContinueWith(x =>
				{
					// Picks the next step once the lookup is over: another lookup, the
					// UniqueBalance lookup (called directly, with the logged-in ID taking
					// precedence over the stored one), or the two reads of the device record.
					LockWhileOperating = false;
					if (QuerySecondTry)
					{ 
						MainThreadCallbackCaller.Instance.CallbackList.Enqueue(GetUserBalanceObjectId);
					}
					else if (FB.IsLoggedIn)
					{
						RedirectionFacebookId = FB.UserId;
						GetUniqueBalanceObjectId();
					}
					else if (RedirectedFacebookId)
					{
						GetUniqueBalanceObjectId();
					}
					else
					{
						MainThreadCallbackCaller.Instance.CallbackList.Enqueue(GetUserBalanceFromParse);
						MainThreadCallbackCaller.Instance.CallbackList.Enqueue(UpdateUserBalanceFromParseWithoutLocking);					
					}
				});
	}

	public static void GetUniqueBalanceObjectId()
	{
		Debug.LogError("=================================> UserBalance.GetUniqueBalanceObjectId");

		if (LockWhileOperating)
		{
			Debug.LogWarning("[UserBalance] GetUserBalanceObjectId : Another operation is already in progress. Retrying in one second...");
			MainThreadCallbackCaller.Instance.DelayAction(GetUniqueBalanceObjectId, 1f);
			return;
		}

		UserBalance tmpBalance = new UserBalance(DeviceUniqueId);

		// Looks up the shared record by the Facebook ID chosen in GetUserBalanceObjectId.
		var query = ParseObject.GetQuery("UniqueBalance")
			.WhereEqualTo("FacebookID", RedirectionFacebookId);
		LockWhileOperating = true;
		query
			.FirstAsync()
				.ContinueWith(t =>
				{
					if (t.IsFaulted || t.IsCanceled)
					{
						//No uniqueBalance found.
						if (FoundNothing(t))
						{
							// With no device record there is nothing to copy; returning here still
							// lets the last continuation release the lock and queue the reads.
							if (LastPO == null)
							{
								Debug.LogError("Last PO is null. Aborting.");
								return;
							}

							var LocalObject = LastPO;
							//local balance is not null and local player is linked to new UniqueBalance.
							LastPO = tmpBalance.ToUniqueBalanceParseObject(RedirectionFacebookId);
							// Replaces the FB.UserId written by ToUniqueBalanceParseObject with
							// the ID this lookup used; the balance and purchases are copied from
							// the device record.
							LastPO["FacebookID"] = RedirectionFacebookId;
							LastPO["CurrentBalance"] = LocalObject["CurrentBalance"];
							LastPO["Purchases"] = LocalObject["Purchases"];
							LastPO["version"] = 108.ToString();
							LastPO.SaveAsync().Wait();
							UniqueBalanceObjectId = LastPO.ObjectId;
							SetBalanceObjectId(LastPO.ObjectId);
							QueryObjectType = "UniqueBalance";
						}
					}
					else
					{
						ParseObject LocalObject = LastPO;
						//unique balance exists and we need to set all values to the object Id. we need to set all relevant values to that user.
						//link local to uniquebalance and make sure that local balance is zero.
						LastPO = t.Result;
						int localBalance = LocalObject.Get<int>("CurrentBalance");
						// The device record is left with a zero balance; its save is started but
						// not awaited.
						LocalObject["CurrentBalance"] = 0;
						LocalObject.SaveAsync();


						int ubalance = LastPO.Get<int>("CurrentBalance");
						string version = "UNDEFINED";
						
						LastPO.TryGetValue("version",out version);
						
						// A record already at version 108 keeps its own balance and gains any
						// device purchases it lacks. Older records are reset to 500 and the
						// default purchases. Example: unique purchases [A] merged with device
						// purchases [A, B] gives [A, B].
						if (version == 108.ToString())
						{
							LastPO["CurrentBalance"] = ubalance;
							List<object> purchases;
							LocalObject.TryGetValue("Purchases", out purchases);
							if (purchases != null)
							{
								foreach(object o in purchases)
								{
									LastPO.AddUniqueToList("Purchases", o);
								}
							}					
						}
						else
						{
							LastPO["CurrentBalance"] = 500;
							LastPO["Purchases"] = UserBalanceManager.s_DefaultPurchases;
							LastPO["version"] = 108.ToString();
						}
						// Records which device and which device record were merged in, each listed
						// once.
						LastPO.AddUniqueToList("LinkedDeviceIds", DeviceUniqueId);
						LastPO.AddUniqueToList("LinkedUserBalances", LocalObject.ObjectId);
						Debug.Log("[DBG UserBalance] - B4 LastPO.SaveAsync().Wait(); (2)");
						LastPO.SaveAsync().Wait();
						Debug.Log("[DBG UserBalance] - Aftr LastPO.SaveAsync().Wait(); (2)");
						
						UniqueBalanceObjectId = LastPO.ObjectId;
						SetBalanceObjectId(LastPO.ObjectId);
						QueryObjectType = "UniqueBalance";
					}
				})
				.ContinueWith(y =>
				{
					// Runs after every branch, including a failed query, so the lock is released
					// and both reads are queued.
					LockWhileOperating = false;
					MainThreadCallbackCaller.Instance.CallbackList.Enqueue(GetUserBalanceFromParse);
					MainThreadCallbackCaller.Instance.CallbackList.Enqueue(UpdateUserBalanceFromParseWithoutLocking);					
				});
	}

	public static void UpdateUserBalanceFromParseWithoutLocking()
	{
		Debug.LogError("=================================> UserBalance.UpdateUserBalanceFromParseWithoutLocking");

		// Unlike GetUserBalanceFromParse, this method neither checks nor sets the lock.
		UserBalance res = new UserBalance(DeviceUniqueId);

		if (LastPO == null)
		{
			return;
		}

		var query = ParseObject.GetQuery(QueryObjectType)
			.WhereEqualTo("objectId", ObjectId);

		query
			.FirstAsync()
				.ContinueWith(t =>
				{
					if (t.IsFaulted || t.IsCanceled)
					{
						Debug.LogWarning("[UserBalance] UpdateUserBalanceFromParseWithoutLocking : NO RESULT FOR QUERY OR ERROR OR CANCELED");
						foreach (Exception e in t.Exception.InnerExceptions)
						{
							Debug.Log("WARNING IS : " + e.GetType().ToString() + " with text : " + e.Message + "and more : ");
						}

						// The cached balance is kept, not replaced by a default one.
						return;
					}
					else
					{
						ParseObject result = t.Result;
						Debug.Log("[DBG UserBalance] - B4 result.FetchAsync().Wait(); (2)");
						result.FetchAsync().Wait();
						Debug.Log("[DBG UserBalance] - Aftr result.FetchAsync().Wait(); (2)");

						IList<object> purchaseObjects = result.Get<List<object>>("Purchases");
						List<string> purchaseStrings = new List<string>();
						foreach (object o in purchaseObjects)
						{
							purchaseStrings.Add(o.ToString());
						}

						res.SetData(DeviceUniqueId, result.Get<int>("CurrentBalance"), result.ObjectId, purchaseStrings);
					}
					CachedUserBalance = res;
				})
				.ContinueWith(y =>
				{
					Debug.Log("[UserBalance] UpdateUserBalanceFromParseWithoutLocking : ENTERING Y TASK");

					if (y.IsFaulted || y.IsCanceled)
					{
						Debug.LogWarning("[UserBalance] UpdateUserBalanceFromParseWithoutLocking : Y TASK FAILED");
						return;
					}

					// Also reached after a failed query, because the early return does not fault
					// the task, so subscribers are notified even when the cache did not change.
					MainThreadCallbackCaller.Instance.CallbackList.Enqueue(CallBalanceUpdateSubscribers);
				});
	}

	public static void CallBalanceUpdateSubscribers()
	{
		UserBalanceManager.CallBalanceUpdateSubscribers();
	}

	public ParseObject ToParseObject()
	{
		ParseObject Balance = new ParseObject("UserBalance");
		Balance["DeviceID"] = DeviceUniqueId;
		Balance["CurrentBalance"] = m_CurrentBalance;
		// Purchases are added uniquely, so a duplicate in the list is stored only once.
		Balance.AddRangeUniqueToList("Purchases", Purchases);
		return Balance;
	}

	public ParseObject ToUniqueBalanceParseObject(string facebookid)
	{
		ParseObject Balance = new ParseObject("UniqueBalance");
		Balance["FacebookID"] = FB.UserId;
		Balance["DeviceID"] = DeviceUniqueId;
		Balance["CurrentBalance"] = m_CurrentBalance;
		Balance.AddRangeUniqueToList("Purchases", Purchases);
		return Balance;
	}

	/// <summary>
	/// Passes the current ObjectId to the ad manager; SetBalanceObjectId queues this method.
	/// </summary>
	public static void InitAdvertisers()
	{
		AdManager.Instance.InitAdvertisers(ObjectId);
	}



	/// <summary>
	/// The LockWhileOperating setter queues these two methods rather than calling them directly.
	/// </summary>
	public static void ShowLoadingIconFromUIController()
	{
		Singleton<UIController>.Instance.ShowLoadingIcon();
	}
	public static void HideLoadingIconFromUIController()
	{
		Singleton<UIController>.Instance.HideLoadingIcon();
	}
}
