using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// The player's progression: unlocked regions and spots, the best result on each spot and the
/// tutorials read. As in FriendUser, a region or spot is unlocked when its key is present, and an
/// unlocked spot always has a result (empty until played).
/// </summary>
public class UserProgressionData : IXmlSerializable
{
	protected SerializableDictionary<Enumerations.RegionID, bool>	__regions = new SerializableDictionary<Enumerations.RegionID, bool>();
	protected SerializableDictionary<int, SpotResult>				__spots = new SerializableDictionary<int, SpotResult>();
	protected SerializableDictionary<string, bool>					__tutorialsRead = new SerializableDictionary<string, bool>();
	
	// Sent to Swrve with the user's properties; -1 is no spot.
	protected Enumerations.RegionID	__lastRegionPlayed = Enumerations.RegionID.undefined;
	protected int					__lastSpotPlayed = -1;
	protected Enumerations.RegionID	__lastRegionUnlocked = Enumerations.RegionID.undefined;
	protected int					__lastSpotUnlocked = -1;
	
	public UserProgressionData()
	{
	}
	
	/// <summary>
	/// A new player starts with the first region and its first spot, ID 0 (spot IDs are
	/// (region - 1) * 100 + index, see RegionMap).
	/// </summary>
	public void InitNewPlayer()
	{
		UnlockRegion(Enumerations.RegionID.r01_usa_eastcoast);
		UnlockSpot(0);
	}
	
	
	// *******************************************************************
	// LAST PLAYED / UNLOCKED
	// *******************************************************************
	public Enumerations.RegionID GetLastRegionPlayed()
	{
		return __lastRegionPlayed;
	}
	
	public int GetLastSpotPlayed()
	{
		return __lastSpotPlayed;
	}
	
	public Enumerations.RegionID GetLastRegionUnlocked()
	{
		return __lastRegionUnlocked;
	}
	
	public int GetLastSpotUnlocked()
	{
		return __lastSpotUnlocked;
	}
	
	
	// *******************************************************************
	// REGIONS
	// *******************************************************************
	public void UnlockRegion(Enumerations.RegionID _regionID)
	{
		if (!__regions.ContainsKey(_regionID))
		{
			__regions[_regionID] = true;
			__lastRegionUnlocked = _regionID;
		}
	}
	
	public bool IsRegionUnlocked(Enumerations.RegionID _regionID)
	{
		return __regions.ContainsKey(_regionID);
	}
	
	
	// *******************************************************************
	// SPOTS
	// *******************************************************************
	/// <summary>
	/// Unlocking a spot already unlocked keeps its result (GameManager unlocks a region's first
	/// spot again whenever the region is unlocked).
	/// </summary>
	public void UnlockSpot(int _spotId)
	{
		if (!__spots.ContainsKey(_spotId))
		{
			__spots[_spotId] = new SpotResult(_spotId);
			__lastSpotUnlocked = _spotId;
		}
	}
	
	public bool IsSpotUnlocked(int _spotId)
	{
		return __spots.ContainsKey(_spotId);
	}
	
	/// <summary>
	/// Null for a locked spot.
	/// </summary>
	public SpotResult GetSpotResult(int _spotId)
	{
		SpotResult result;
		if (__spots.TryGetValue(_spotId, out result))
			return result;
		return null;
	}
	
	public int GetNbStarsForSpot(int _spotId)
	{
		SpotResult result = GetSpotResult(_spotId);
		return result != null ? result.Stars : 0;
	}
	
	public int GetScoreForSpot(int _spotId)
	{
		SpotResult result = GetSpotResult(_spotId);
		return result != null ? result.Score : 0;
	}
	
	/// <summary>
	/// Merges the new result into the stored one with SpotResult's + operator (best score, best
	/// stars, every challenge done in either); a spot with no result yet is unlocked first.
	/// </summary>
	public void SetSpotResult(Enumerations.RegionID _regionId, int _spotId, SpotResult _result)
	{
		UnlockSpot(_spotId);
		__spots[_spotId] = __spots[_spotId] + _result;
		
		__lastRegionPlayed = _regionId;
		__lastSpotPlayed = _spotId;
	}
	
	
	// *******************************************************************
	// TUTORIALS
	// *******************************************************************
	public bool IsTutorialRead(string _tutoKey)
	{
		return __tutorialsRead.ContainsKey(_tutoKey);
	}
	
	public void FinishTutorial(string _tutoKey)
	{
		__tutorialsRead[_tutoKey] = true;
	}
	
	
	#region IXmlSerializable implementation
	public System.Xml.Schema.XmlSchema GetSchema()
	{
		return null;
	}
	
	/// <summary>
	/// Reads in the order WriteXml writes: the attributes, then Regions, Spots and Tutorials.
	/// </summary>
	public void ReadXml(XmlReader _reader)
	{
		_reader.MoveToContent();
		__lastRegionPlayed		= (Enumerations.RegionID)System.Enum.Parse(typeof(Enumerations.RegionID), _reader.GetAttribute("last_region_played"));
		__lastSpotPlayed		= int.Parse(_reader.GetAttribute("last_spot_played"));
		__lastRegionUnlocked	= (Enumerations.RegionID)System.Enum.Parse(typeof(Enumerations.RegionID), _reader.GetAttribute("last_region_unlocked"));
		__lastSpotUnlocked		= int.Parse(_reader.GetAttribute("last_spot_unlocked"));
		
		_reader.ReadStartElement();
		__regions.ReadXml(_reader);
		__spots.ReadXml(_reader);
		__tutorialsRead.ReadXml(_reader);
		_reader.ReadEndElement();
	}
	
	public void WriteXml(XmlWriter _writer)
	{
		_writer.WriteAttributeString("last_region_played", __lastRegionPlayed.ToString());
		_writer.WriteAttributeString("last_spot_played", __lastSpotPlayed.ToString());
		_writer.WriteAttributeString("last_region_unlocked", __lastRegionUnlocked.ToString());
		_writer.WriteAttributeString("last_spot_unlocked", __lastSpotUnlocked.ToString());
		
		_writer.WriteStartElement("Regions");
		__regions.WriteXml(_writer);
		_writer.WriteEndElement();
		
		_writer.WriteStartElement("Spots");
		__spots.WriteXml(_writer);
		_writer.WriteEndElement();
		
		_writer.WriteStartElement("Tutorials");
		__tutorialsRead.WriteXml(_writer);
		_writer.WriteEndElement();
	}
	#endregion
}
