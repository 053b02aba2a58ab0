/*
 * Holds the offline YRC balance and owned product ids in one lazily loaded shared instance, saved
 * to an XML file under the persistent data path. Balance changes apply in memory at once. Saving,
 * caller callbacks and listener notification are enqueued on MainThreadCallbackCaller's
 * CallbackList and run later in the order they were queued. Product and life-pack purchases check
 * the balance, deduct through RemoveYRDFromUserBalance and report to analytics.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO; 				// Needed when using files 
using System.Xml; 				// Needed when using xml 
using System.Xml.Schema;
using System.Xml.Serialization; // Needed when using xml serializers     


public class UserBalanceOffline : IXmlSerializable
{
	public static UserBalanceOffline s_OfflineUserBalance;
	/// <summary>
	/// Concatenation gives userBalanceOffline108.xml.
	/// </summary>
	public static string XMLFileName = "userBalanceOffline" + 108.ToString() + ".xml";

	/// <summary>
	/// Loads from disk on first access; on a web player that load returns early, so this can still
	/// return null.
	/// </summary>
	public static UserBalanceOffline OfflineUserBalance
	{
		get 
		{
			if (s_OfflineUserBalance != null)
			{
				return s_OfflineUserBalance;
			}
			else
			{
				LoadUserBalanceFromXML();
				return s_OfflineUserBalance;
			}
		}
	}
	
	/// <summary>
	/// Reads the shared instance's field rather than this object's, so WriteXml stores the shared
	/// balance.
	/// </summary>
	public int CurrentBalance
	{
		get 
		{
			if (isSet)
				return OfflineUserBalance.m_CurrentOfflineBalance;
			else
				return OfflineUserBalance.m_CurrentOfflineBalance;
		}
	}
	public List<string> Purchases
	{
		get {return m_Purchases;}
	}

	private int m_CurrentOfflineBalance;
	/// <summary>
	/// Holds a life pack's count between TryBuyLives and the queued AddPendingLivesToUser that
	/// reads it.
	/// </summary>
	private static int PendingNumberOfLives;
	private List<string> m_Purchases = new List<string>();


	private static bool isSet = false;

	public static List<Action<int>> CallbackOnBalanceUpdate = new List<Action<int>>();

	public UserBalanceOffline()
	{
		
	}

	/// <summary>
	/// Saving here requires s_OfflineUserBalance to be assigned already, because the save
	/// serializes that shared instance.
	/// </summary>
	protected void SetCurrentBalance(int n)
	{
		m_CurrentOfflineBalance = n;
		SaveUserBalanceToXML();
	}
	
	public static void AddYRCToUserBalance(int yrdn, Action callback)
	{
		if (yrdn < 0)
		{
			Debug.LogError("[UserBalanceOffline] You can't add a negative value");
			return;
		}
		
		// The in-memory balance changes at once; the file is rewritten only when the queued save
		// runs.
		OfflineUserBalance.m_CurrentOfflineBalance += yrdn;

		MainThreadCallbackCaller.Instance.CallbackList.Enqueue(SaveUserBalanceToXML);
		MainThreadCallbackCaller.Instance.CallbackList.Enqueue(callback);
		MainThreadCallbackCaller.Instance.CallbackList.Enqueue(UserBalanceOffline.CallBalanceUpdateSubscribers);
	}
	public static void RemoveYRDFromUserBalance(int yrdn, Action callback)
	{
		
		if (yrdn < 0)
		{
			Debug.LogError("[UserBalance] RemoveYRDFromUserBalance : Can't remove a negative value from UserBalance");
			return;
		}
		
		if (OfflineUserBalance.CurrentBalance - yrdn < 0)
		{
			Debug.LogError("[UserBalanceOffline] Error : You are trying to remove more YRC than there is : Trying to remove : " + yrdn + " from : " + UserBalanceOffline.OfflineUserBalance.CurrentBalance);
		}
		OfflineUserBalance.m_CurrentOfflineBalance -= yrdn;

		Debug.Log("ADDING CALLBACK");
		// Queued before the save, so the caller's callback runs ahead of the file write and of
		// listener notification.
		if (callback != null)
		{
			MainThreadCallbackCaller.Instance.CallbackList.Enqueue(callback);	
		}
		
		MainThreadCallbackCaller.Instance.CallbackList.Enqueue(SaveUserBalanceToXML);
		MainThreadCallbackCaller.Instance.CallbackList.Enqueue(UserBalanceOffline.CallBalanceUpdateSubscribers);
	}
	
	public static void CallBalanceUpdateSubscribers()
	{
		UserBalanceManager.CallBalanceUpdateSubscribers();
	}
	
	public static void TryBuyProduct(string productId, int price, Action callbackOnSuccess, Action callbackOnFailure)
	{
		// Example: with 300 YRC and a price of 250, the balance drops to 50 at once and the id is
		// added; the save queued by RemoveYRDFromUserBalance then persists both.
		if (UserBalanceOffline.OfflineUserBalance.CurrentBalance >= price)
		{
			SwrveEventManager.SendVirtualPurchaseEvent(productId,price);
			UserBalanceOffline.RemoveYRDFromUserBalance(price, null);
			// No duplicate check, so buying the same id twice stores it twice.
			OfflineUserBalance.m_Purchases.Add(productId);
			MainThreadCallbackCaller.Instance.CallbackList.Enqueue(callbackOnSuccess);
			AnalyticsManager.YRCPurchaseSuccess(productId,price);
		}
		else
		{
			MainThreadCallbackCaller.Instance.CallbackList.Enqueue(callbackOnFailure);
			AnalyticsManager.YRCPurchaseError(productId,price,UserBalanceManager.NOTENOUGHYRC);
		}
	}
	
	public static bool IsProductPurchased(string productId)
	{
		return (UserBalanceOffline.OfflineUserBalance.Purchases.Contains(productId));
	}

	public static void AddPendingLivesToUser()
	{
		Singleton<GameManager>.Instance.UserProfile.AddLives(PendingNumberOfLives);
		Singleton<GameManager>.Instance.Save();
	}


	public static void TryBuyLives(string _packId, int _nbLives, Action _callbackOnSuccess, Action _callbackOnFailure)
	{
		int price = GameConfig.LivesGetPrice(_packId);

		// A price of 0 counts as a missing pack price; here the failure callback runs at once
		// instead of being queued.
		if (price == 0)
		{
			Debug.LogError("[UserBalanceOffline] TryBuyLives : Can't find price for this LifePack : " + _packId);
			_callbackOnFailure();
			AnalyticsManager.YRCPurchaseError(_packId,0,UserBalanceManager.CANTFINDPRICE);
		}
		else if (UserBalanceOffline.OfflineUserBalance.CurrentBalance >= price)
		{
			PendingNumberOfLives = _nbLives;
			// Resulting queue order: AddPendingLivesToUser, save, notification, success callback,
			// then a second notification.
			UserBalanceOffline.RemoveYRDFromUserBalance(price, new Action(AddPendingLivesToUser));
			MainThreadCallbackCaller.Instance.CallbackList.Enqueue(_callbackOnSuccess);
			AnalyticsManager.YRCPurchaseSuccess(_packId,price);
			MainThreadCallbackCaller.Instance.CallbackList.Enqueue(UserBalanceOffline.CallBalanceUpdateSubscribers);
		}
		else
		{
			MainThreadCallbackCaller.Instance.CallbackList.Enqueue(_callbackOnFailure);
			AnalyticsManager.YRCPurchaseError(_packId,price,UserBalanceManager.NOTENOUGHYRC);
		}
	}
	
	
	
	#region xml

	public static void LoadUserBalanceFromXML()
	{	
		// Leaves s_OfflineUserBalance as it was on a web player.
		if (Application.isWebPlayer){
			return;
		}
		
		UserBalanceOffline ubo = ReadUserBalanceFromXML();

		if (ubo != null)
		{
			s_OfflineUserBalance = ubo;
			isSet = true;
		}
		else
		{
			Debug.LogWarning("Initializing userbalanceoffline");
			// Fresh state gets a copy of the default purchases, so later additions leave
			// s_DefaultPurchases untouched, and a starting balance of 250.
			UserBalanceOffline tmp = new UserBalanceOffline();
			tmp.m_Purchases = new List<string>(UserBalanceManager.s_DefaultPurchases);
			s_OfflineUserBalance = tmp;
			// Assigned before SetCurrentBalance because its save reads OfflineUserBalance, which
			// would otherwise try to load again.
			isSet = true;
			tmp.SetCurrentBalance(250);

		}

	}

    public static void SaveUserBalanceToXML() 
    {
		
        XmlSerializer serializer = new XmlSerializer(typeof(UserBalanceOffline));

		string destination = Application.persistentDataPath + "/" + XMLFileName;

		try
		{
			using (StreamWriter writer = new StreamWriter(destination))            
	        {
				serializer.Serialize(writer, OfflineUserBalance);
			}
		}
		catch (Exception e)
		{
			// Failures are only logged; the in-memory state stays as it is.
			Debug.LogError("[UserBalanceOffline] SaveUserFromXML : The process failed : " + e.ToString());        
		}
		
    }
	
	private static UserBalanceOffline ReadUserBalanceFromXML()
	{
		
		XmlSerializer serializer = new XmlSerializer(typeof(UserBalanceOffline));
		
		string destination = Application.persistentDataPath + "/" + XMLFileName;
		
		try
		{
			Debug.Log("[UserBalanceOffline] Reading User XML at : " + destination);
			// A missing file returns null, which makes LoadUserBalanceFromXML build default state.
			if (!File.Exists(destination))
			{
				Debug.LogWarning("[UserBalanceOffline] File not found at path : " + destination);
				return null;
			}
			
			using (var stream = new StreamReader(destination))            
			{
				XmlReaderSettings settings = new XmlReaderSettings();
				// With no resolver, the reader fetches no external resources that the file refers
				// to.
				settings.XmlResolver = null;
				using (XmlReader xmlReader = XmlReader.Create(stream, settings))
				{
					return (UserBalanceOffline)serializer.Deserialize(xmlReader);
				}
			}	
		}
		
		catch (Exception e)
		{
		    Debug.LogError("[UserBalanceOffline] LoadUserFromXML : The process failed: " + e.ToString());
			Debug.LogError(e.Message);
		}
		
		// Reached only after an exception, which also leads to default state.
		return null;
	}

	public XmlSchema GetSchema()
	{
		return null;
	}

    /// <summary>
    /// The first Read consumes the serializer's wrapping element named after the type; then the
    /// inner UserBalanceOffline element written by WriteXml is entered. Child elements must appear
    /// in exactly the order WriteXml writes them.
    /// </summary>
    public void ReadXml(XmlReader reader) 
    {
		XmlSerializer intSerializer = new XmlSerializer(typeof(int));
		XmlSerializer stringlistSerializer = new XmlSerializer(typeof(List<string>));
        bool wasEmpty = reader.IsEmptyElement;
        reader.Read();
        if (wasEmpty)
            return;

        reader.ReadStartElement("UserBalanceOffline");

        reader.ReadStartElement("CachedUserBalance");
		m_CurrentOfflineBalance = (int)intSerializer.Deserialize(reader);
        reader.ReadEndElement();

		reader.ReadStartElement("Purchases");
		m_Purchases = (List<string>)stringlistSerializer.Deserialize(reader);
		reader.ReadEndElement();
		
        reader.ReadEndElement();
	}
    
    public void WriteXml(XmlWriter writer)
	{
		XmlSerializer intSerializer = new XmlSerializer(typeof(int));
		XmlSerializer stringlistSerializer = new XmlSerializer(typeof(List<string>));
		writer.WriteStartElement("UserBalanceOffline");
	
		writer.WriteStartElement("CachedUserBalance");
		// Each value goes through its own XmlSerializer, so it sits inside the named element and
		// that serializer's own wrapping element.
		intSerializer.Serialize(writer, CurrentBalance);
	    writer.WriteEndElement();
		
		writer.WriteStartElement("Purchases");
		stringlistSerializer.Serialize(writer, m_Purchases);
		writer.WriteEndElement();
		
		writer.WriteEndElement();
	}

	#endregion
}
