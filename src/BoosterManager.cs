/*
 * Keeps the booster catalogue and the player's current booster selection in static state. The
 * catalogue loads lazily: reading AvailableBoosters while it is empty parses the bundled default
 * XML, lets the Swrve resource manager override boosters by id, then writes the result to
 * Boosters.xml under the persistent data path. Id lookups read from that catalogue, and the price
 * total reads from the selection. Assigning a new selection runs the registered change callbacks.
 * A zero total skips the purchase call; any other total goes to GameManager.BuyBoosters with the
 * three callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoosterManager : MonoBehaviour 
{
	// PERSISTENT FILES
	private static string XMLFileName = "Boosters.xml";
	
	// LOCAL FILES
	private static string m_DefaultBoosterFileName = "Default_Boosters";


	private static List<Booster> m_AvailableBoosters = new List<Booster>();
	public static List<Booster> AvailableBoosters
	{
		get
		{
			// Loading runs whenever the list is empty, so if the default file is missing or fails
			// to parse, each later read repeats the load, the override and the save.
			if (m_AvailableBoosters.Count == 0 || m_AvailableBoosters == null) // Mise en cache pour ne faire qu'un appel
			{
				CacheBoostersFromDefaultResources();
				ApplySwrveOverride();
				SaveBoosterListToXML(XMLFileName);
			}
			return m_AvailableBoosters;
		}
	}

	/// <summary>
	/// Callbacks run only when CurrentlySelectedBoosters is assigned; adding to or removing from
	/// the current list in place notifies no one.
	/// </summary>
	public static List<System.Action> CallbackOnSelectedBoostersChange = new List<System.Action>();
	private static List<Booster> m_CurrentlySelectedBoosters = new List<Booster>();
	public static List<Booster> CurrentlySelectedBoosters
	{
		get
		{
			return m_CurrentlySelectedBoosters;
		}
		set
		{
			// The list is stored by reference, so later changes the caller makes to it show up
			// here without a notification.
			m_CurrentlySelectedBoosters = value;
			foreach(System.Action callback in CallbackOnSelectedBoostersChange.ToArray())
			{
				// Iterating a copy lets null entries be removed from the list inside the loop.
				if (callback != null)
				{
					callback();
				}
				else
				{
					CallbackOnSelectedBoostersChange.Remove(callback);
				}
			}
		}
	}

	/* UTILITIES */

	public static int GetBoosterSelectionTotalPrice()
	{
		// Sums Price over the selection, giving 0 for an empty one. Example: boosters priced 10
		// and 15 total 25.
		int total = 0;
		foreach(Booster booster in CurrentlySelectedBoosters)
		{
			total += booster.Price;
		}
		return total;
	}

	public static void ValidatePurchaseOfSelectedBoostersOnParse(System.Action _callbackOnSuccess, System.Action _callbackOnFailure, System.Action _callbackOnYRCLack)
	{
		int total = GetBoosterSelectionTotalPrice();
		// A free selection, including an empty one, succeeds at once without calling GameManager.
		if (total == 0)
		{
			_callbackOnSuccess();
		}
		else
		{
			Singleton<GameManager>.Instance.BuyBoosters(total,_callbackOnSuccess,_callbackOnFailure,_callbackOnYRCLack);
		}
	}
	
	public static Booster GetBoosterFromId(string boosterId)
	{
		// Reading AvailableBoosters here may trigger the lazy load. Ids must match exactly, the
		// first match wins, and an unknown id returns null.
		foreach (Booster booster in AvailableBoosters)
		{
			if	(booster.BoosterId == boosterId)
				return booster;
		}
		Debug.LogWarning("[BoosterManager] No booster found with id : "+boosterId);
		return null;
	}
	
	
	/* CACHE*/
	

	public static void SaveBoosterListToXML(string target)
	{
		// Writes whatever m_AvailableBoosters holds at call time and replaces any file already at
		// the target path; failures are logged and swallowed.
		System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(typeof(List<Booster>));
		string path = Application.persistentDataPath+"/"+target;

		try 
		{
			Debug.Log("[BoosterManager] Writing BoosterList XML at : "+path);
			using (System.IO.StreamWriter file = new System.IO.StreamWriter(path))
			{
				writer.Serialize(file, m_AvailableBoosters);
				file.Dispose();
			}
		}
		catch (System.Exception)
		{
			Debug.LogError("[BoosterManager] SaveProductListToXML : The process failed: ");
		}
	}
	
	public static void CacheBoostersFromDefaultResources()
	{
		Debug.Log("[BoosterManager] Caching Boosters from Resources");
		string filepath = Application.persistentDataPath+"/"+m_DefaultBoosterFileName;

		System.Xml.Serialization.XmlSerializer reader = new System.Xml.Serialization.XmlSerializer(typeof(List<Booster>));
		
		// Resources.Load takes the asset name without an extension, so the bundled file is found
		// by m_DefaultBoosterFileName alone.
		TextAsset xml =  (TextAsset)Resources.Load(m_DefaultBoosterFileName, typeof(TextAsset));

		try 
		{
			Debug.Log("[BoosterManager] Reading Boosters from Resources");
			
			if (xml == null) 
			{
				Debug.LogWarning("[BoosterManager] File not found : "+ m_DefaultBoosterFileName);
				return;
			}
			
			List<Booster> boosters = (List<Booster>)reader.Deserialize(new System.IO.StringReader(xml.text));				

			// Parsed boosters are appended rather than swapped in, so running this on a filled
			// list adds a second copy of each.
			foreach(Booster booster in boosters)
			{
				m_AvailableBoosters.Add(booster);
			}
		}
		catch (System.Exception ex)
		{
			Debug.LogError("[ShopProduct] GetShopProductsFromResources : The process failed : "+ex.ToString());
			Debug.LogError(ex.Message);
		}
	}

	/// <summary>
	/// Builds a fixed list of eight pairs, one base booster at price 10 and one _max booster at 15
	/// for each stat, and writes it to the target file without touching the cached catalogue.
	/// </summary>
	public static void DEBUGCreateBoosterList(string target)
	{
		Debug.LogError("CREATING BOOSTER LIST FROM DEBUG FUNCTION");
		List<Booster> boosters = new List<Booster>();

		// speed
		Booster tmp = new Booster("speed","speed",10);
		boosters.Add(tmp);
		tmp = new Booster("speed_max","speed_max",15);
		boosters.Add(tmp);

		// balance
		tmp = new Booster("balance","balance",10);
		boosters.Add(tmp);
		tmp = new Booster("balance_max","balance_max",15);
		boosters.Add(tmp);

		// control
		tmp = new Booster("control","control",10);
		boosters.Add(tmp);
		tmp = new Booster("control_max","control_max",15);
		boosters.Add(tmp);

		// tube
		tmp = new Booster("tube","tube",10);
		boosters.Add(tmp);
		tmp = new Booster("tube_max","tube_max",15);
		boosters.Add(tmp);	
		
		// takeoff
		tmp = new Booster("takeoff","takeoff",10);
		boosters.Add(tmp);
		tmp = new Booster("takeoff_max","takeoff_max",15);
		boosters.Add(tmp);

		// projection
		tmp = new Booster("projection","projection",10);
		boosters.Add(tmp);
		tmp = new Booster("projection_max","projection_max",15);
		boosters.Add(tmp);	

		// technique
		tmp = new Booster("technique","technique",10);
		boosters.Add(tmp);
		tmp = new Booster("technique_max","technique_max",15);
		boosters.Add(tmp);	

		// all
		tmp = new Booster("all","all",10);
		boosters.Add(tmp);
		tmp = new Booster("all_max","all_max",15);
		boosters.Add(tmp);	

		System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(typeof(List<Booster>));
		string path = Application.persistentDataPath+"/"+target;

		try 
		{
			Debug.Log("[BoosterManager] Writing BoosterList XML at : "+path);
			using (System.IO.StreamWriter file = new System.IO.StreamWriter(path))
			{
				writer.Serialize(file, boosters);
				file.Dispose();
			}
		}
		catch (System.Exception)
		{
			Debug.LogError("[BoosterManager] SaveProductListToXML : The process failed: ");
		}
	}
	
	public static void ApplySwrveOverride()
	{
		Debug.LogWarning("OVERRIDING BOOSTERS WITH SWRVE");
		// On the web player no override is applied, and the boosters keep their loaded values.
		if (Application.isWebPlayer) {
			return;
		}

		// Init Swrve Resource Manager

		Swrve.ResourceManager.SwrveResourceManager resourceManager = SwrveComponent.Instance.SDK.ResourceManager;

		if (resourceManager == null) 
		{
			Debug.LogError("[BoosterManager] Error Swrve Resources Manager");
			return;
		}

		
		// The BoosterId is used as the resource name; boosters with no matching resource keep
		// their loaded values.
		foreach(Booster booster in m_AvailableBoosters)
		{
			Debug.LogWarning("Looking for override for : "+booster.BoosterId);
			Swrve.ResourceManager.SwrveResource boosterResource = resourceManager.GetResource(booster.BoosterId);
			
			if (boosterResource != null)
			{
				booster.OverrideBySwrveResource(boosterResource);
			}
		}
	}
}
