using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The world map: the RegionMaps among its children, in region order, with their locks and pins, and the
/// JSON layout of their spots. The layout is built in Awake, so the regions must be in place by then, as
/// they are when Unity loads a scene.
/// </summary>
public class WorldMap : MonoBehaviour
{
	#region Members
	public static WorldMap Instance { get; private set; }

	// The layout of the spots, under Resources
	private const string LayoutResourcePath = "WorldMap";

	public List<RegionMap> m_Regions = new List<RegionMap>();
	#endregion

	#region Properties
	/// <summary>
	/// Bounds of the whole map, from the collider on the world map object.
	/// </summary>
	public Bounds Bounds
	{
		get { return GetComponent<BoxCollider>().bounds; }
	}
	#endregion

	#region Methods
	void Awake()
	{
		Instance = this;

		// Regions are ordered by their enum value, which is the order of progression used by next,
		// previous and unlock. RegionID is the region's number, shown on its pin.
		m_Regions = new List<RegionMap>(GetComponentsInChildren<RegionMap>(true));
		m_Regions.Sort((a, b) => a.RegionUniqueID.CompareTo(b.RegionUniqueID));
		foreach (RegionMap region in m_Regions)
		{
			region.RegionID = (int)region.RegionUniqueID;
		}

		LoadWorldMapFromJson();
	}

	// The profile decides which regions are open when the map comes in.
	void Start()
	{
		UpdateRegionLocksForEachRegion();
	}

	public RegionMap GetRegionMapFromID(Enumerations.RegionID regionID)
	{
		foreach (RegionMap region in m_Regions)
		{
			if (region.RegionUniqueID == regionID)
			{
				return region;
			}
		}
		return null;
	}

	/// <summary>
	/// Gets the spot from its ID in any region, or null if no region has it.
	/// </summary>
	public Spot GetSpotFromID(int spotID)
	{
		foreach (RegionMap region in m_Regions)
		{
			Spot spot = region.GetSpotFromID(spotID);
			if (spot != null)
			{
				return spot;
			}
		}
		return null;
	}

	public Spot GetSpotFromID(Enumerations.RegionID regionID, int spotID)
	{
		RegionMap region = GetRegionMapFromID(regionID);
		if (region == null)
		{
			return null;
		}
		return region.GetSpotFromID(spotID);
	}

	/// <summary>
	/// Gets the last unlocked region in progression order, or the first region when none is unlocked.
	/// </summary>
	public RegionMap GetLatestUnlockedRegion()
	{
		RegionMap latest = null;
		foreach (RegionMap region in m_Regions)
		{
			if (GameManager.Instance.UserProfile.IsRegionUnlocked(region))
			{
				latest = region;
			}
		}

		if (latest == null && m_Regions.Count > 0)
		{
			return m_Regions[0];
		}
		return latest;
	}

	public Spot GetLatestUnlockedSpot()
	{
		return GetLatestUnlockedRegion().GetLatestUnlockedSpot();
	}

	/// <summary>
	/// Gets the region after this one, or null after the last region (or for a region not on the map).
	/// </summary>
	public RegionMap GetNextRegion(RegionMap region)
	{
		int index = m_Regions.IndexOf(region);
		if (index == -1 || index >= m_Regions.Count - 1)
		{
			return null;
		}
		return m_Regions[index + 1];
	}

	/// <summary>
	/// Gets the region before this one, or null for the first region and for null.
	/// </summary>
	public RegionMap GetPreviousRegion(RegionMap region)
	{
		int index = m_Regions.IndexOf(region);
		if (index <= 0)
		{
			return null;
		}
		return m_Regions[index - 1];
	}

	/// <summary>
	/// Unlocks the region after this one, with its first spot. Nothing happens after the last region.
	/// </summary>
	public void UnlockNextRegion(RegionMap region)
	{
		RegionMap nextRegion = GetNextRegion(region);
		if (nextRegion != null)
		{
			GameManager.Instance.UnlockRegion(nextRegion.RegionUniqueID);
		}
	}

	public void UpdateRegionLocksForEachRegion()
	{
		foreach (RegionMap region in m_Regions)
		{
			region.SetLock(!GameManager.Instance.UserProfile.IsRegionUnlocked(region));
		}
	}

	public void UpdateSpotLocksForEachRegion()
	{
		foreach (RegionMap region in m_Regions)
		{
			region.UpdateSpotLocks();
		}
	}

	public void ShowWorldMapPins()
	{
		foreach (RegionMap region in m_Regions)
		{
			region.RegionPin.gameObject.SetActive(true);
		}
	}

	public void HideWorldMapPins()
	{
		foreach (RegionMap region in m_Regions)
		{
			region.RegionPin.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The spot's ID across the whole map, e.g. "r02_caribbean_105": the name of its Swrve resource.
	/// </summary>
	public string GetSpotCompleteId(Spot spot)
	{
		return spot.RegionUniqueID.ToString() + "_" + spot.SpotUniqueID;
	}

	#region MapIO

	/// <summary>
	/// The layout of every region, as { "regions": [ RegionMap.ToJson, ... ] }.
	/// </summary>
	public JSONObject ToJson()
	{
		JSONObject jsonRegionList = new JSONObject(JSONObject.Type.ARRAY);
		foreach (RegionMap region in m_Regions)
		{
			jsonRegionList.Add(region.ToJson());
		}
		JSONObject jsonWorldMap = new JSONObject();
		jsonWorldMap.AddField("regions", jsonRegionList);
		return jsonWorldMap;
	}

	/// <summary>
	/// Builds each region's spots from the layout under Resources. A region is matched by its RegionUniqueID;
	/// regions the layout doesn't name keep their spots.
	/// </summary>
	public void LoadWorldMapFromJson()
	{
		TextAsset layout = Resources.Load(LayoutResourcePath, typeof(TextAsset)) as TextAsset;
		JSONObject regionList = layout == null ? null : JSONObject.Create(layout.text).GetField("regions");
		if (regionList == null || regionList.list == null)
		{
			Debug.LogError("[WorldMap] No world map layout to load");
			return;
		}

		// RegionMap.InitFromJson destroys a region's spots before it makes the new ones from this prefab,
		// so without it the map keeps the spots it has.
		if (Resources.Load("Prefabs/WorldMap/Spot") == null)
		{
			Debug.LogWarning("[WorldMap] No Spot prefab: the world map keeps its spots");
			return;
		}

		WorldmapImportHelper importHelper = new WorldmapImportHelper();
		foreach (JSONObject regionJson in regionList.list)
		{
			string regionName = string.Empty;
			regionJson.GetField(ref regionName, "RegionUniqueID");
			RegionMap region = GetRegionMapFromID((Enumerations.RegionID)System.Enum.Parse(typeof(Enumerations.RegionID), regionName));
			if (region == null)
			{
				Debug.LogWarning("[WorldMap] The world map has no region " + regionName);
				continue;
			}

			region.InitFromJson(regionJson, importHelper);

			// The new spots come after RegionMap.Awake, which ties the spots to their region and numbers
			// them, so that is done here for them.
			int index = 1;
			foreach (Spot spot in region.m_Spots)
			{
				spot.Region = region;
				spot.SpotNumberInRegion = index;
				index++;
			}
		}
	}

	#endregion

	#endregion
}
