/*
 * Holds a friend's game progression loaded from a Parse object: unlocked regions, results per spot
 * and the last unlocked region. SetProgressionFromParseObject clears and refills the dictionaries
 * and blocks while the spot-result objects are fetched. When it is done it decrements
 * FriendManager.UsersBeingFilled. A spot counts as unlocked when its ID is a key in the spot
 * dictionary, and a region when its ID is a key in the region dictionary; all lock queries and
 * getters rest on those two rules. If a stored region name fails to parse, region queries fall
 * back to deriving the unlock from the region's spots on the world map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Parse;

public class FriendUser // as opposed to local user, isn't a singleton. it's a Facebook Friend's user which we fetch from Parse, and we gather a bit of info from it, to be able to display it in our game.
{
    #region MEMBERS
    /// <summary>
    /// Set by each UnlockRegion call, and overwritten from Parse when the object holds a value.
    /// </summary>
    protected Enumerations.RegionID m_LastUnlockedRegionID;
    protected IDictionary<Enumerations.RegionID, bool> m_ProgressionRegions = new SerializableDictionary<Enumerations.RegionID, bool>(); // C# Dictionary but serializable
    protected IDictionary<int, SpotResult> m_ProgressionSpots = new SerializableDictionary<int, SpotResult>(); // C# Dictionary but serializable
    protected IDictionary<string, bool> m_TutorialRead = new SerializableDictionary<string, bool>();
    #endregion

    #region ACCESSORS, SETTERS AND GETTERS
    public Enumerations.RegionID LastUnlockedRegionID
    {
        get
        {
            return m_LastUnlockedRegionID;
        }
        set
        {
            m_LastUnlockedRegionID = value;
        }
    }

    /// <summary>
    /// Returns null for a locked spot, so callers must check for null.
    /// </summary>
    public SpotResult GetSpotResult(int SpotID)
    {
        if (IsSpotLocked(SpotID))
        {
            return null;
        }
        return m_ProgressionSpots[SpotID];
    }

    /// <summary>
    /// When the ID equals the logged-in Facebook user's ID, this answers from the local GameManager
    /// profile instead of this object's data. The same rule applies there: null for a locked spot.
    /// </summary>
    public SpotResult GetSpotResultFromGMIfPossible(int SpotID, string FacebookID)
    {
        if (FacebookID.Equals(FB.UserId))
        {
            Debug.LogWarning("USING GM SPOT RESULT");
            if (Singleton<GameManager>.Instance.UserProfile.IsSpotLocked(SpotID))
            {
                return null;
            }
            return Singleton<GameManager>.Instance.UserProfile.GetSpotResult(SpotID);
        }
        else
        {
            if (IsSpotLocked(SpotID))
            {
                return null;
            }
            return m_ProgressionSpots[SpotID];
        }
    } 

    /// <summary>
    /// Locked spots report 0 stars rather than failing on the missing dictionary key.
    /// </summary>
    public int GetStarsInSpot(int SpotID)
    {
        if (IsSpotLocked(SpotID))
        {
            return 0;
        }
        return m_ProgressionSpots[SpotID].Stars;
    }

    /// <summary>
    /// When progression is corrupted and a world map exists, a region counts as unlocked if any of
    /// its spots is unlocked. It is then recorded through UnlockRegion, which also moves
    /// LastUnlockedRegionID. Otherwise only key membership counts; the stored bool is never read.
    /// </summary>
    public bool IsRegionUnlocked(Enumerations.RegionID RegionID)
    {
        if (CorruptedRegionProgression && WorldMap.Instance != null)
        {
            RegionMap region = WorldMap.Instance.GetRegionMapFromID(RegionID);
            if (region != null)
            {
                foreach (Spot spot in region.m_Spots)
                {
                    if (IsSpotUnlocked(spot))
                    {
                        UnlockRegion(RegionID);
                        return true;
                    }
                }
            }
        }
        if (m_ProgressionRegions.ContainsKey(RegionID))
        {
            return true;
        }
        return false;
    }

    public bool IsRegionUnlocked(RegionMap region)
    {
        return IsRegionUnlocked(region.RegionUniqueID);
    }    

    public bool IsRegionLocked(RegionMap region)
    {
        return !IsRegionUnlocked(region);
    }

    public bool IsRegionLocked(Enumerations.RegionID RegionID)
    {
        return !IsRegionUnlocked(RegionID);
    }

    /// <summary>
    /// Key membership is the whole test, so a key holding a null result still counts as unlocked.
    /// </summary>
    public bool IsSpotUnlocked(int SpotID)
    {
        if (m_ProgressionSpots.ContainsKey(SpotID))
        {
            return true;
        }
        return false;
    }

    public bool IsSpotUnlocked(Spot spot)
    {
        return IsSpotUnlocked(spot.SpotUniqueID);
    }

    public bool IsSpotLocked(Spot spot)
    {
        return !IsSpotUnlocked(spot.SpotUniqueID);
    }

    public bool IsSpotLocked(int SpotID)
    {
        return !IsSpotUnlocked(SpotID);
    }

    /// <summary>
    /// Each call overwrites LastUnlockedRegionID, so when several regions are unlocked in turn, the
    /// last one wins.
    /// </summary>
    public void UnlockRegion(Enumerations.RegionID RegionID)
    {
        LastUnlockedRegionID = RegionID;
        m_ProgressionRegions[RegionID] = true;
    }

    public void UnlockSpot(int SpotID)
    {
        // Replaces any existing result for the spot with a fresh SpotResult for that ID.
        m_ProgressionSpots[SpotID] = new SpotResult(SpotID);
    }

    /// <summary>
    /// Makes sure an entry exists, then merges the new result into it with the SpotResult +
    /// operator. The else branch covers an entry that holds null.
    /// </summary>
    public void SetSpotResult(int SpotID, SpotResult result)
    {                
        if(!m_ProgressionSpots.ContainsKey(SpotID))
        {
            m_ProgressionSpots[SpotID] = new SpotResult(SpotID);
        }
        
        if (m_ProgressionSpots[SpotID] != null)
        {
            m_ProgressionSpots[SpotID] += result;
        }
        else
        {
            m_ProgressionSpots[SpotID] = result;
        }
    }
    #endregion
    /// <summary>
    /// Set when a region name from Parse has no matching enum value. It switches IsRegionUnlocked
    /// to the spot-based fallback.
    /// </summary>
    bool CorruptedRegionProgression
    {
        get;
        set;
    }
    #region PARSE SYNCHRONIZATION

    /// <summary>
    /// Expects a Regions list, a SpotResults dictionary whose values are Parse objects, and
    /// optionally LastUnlockedRegionID. The calling thread blocks during the fetch.
    /// </summary>
    public void SetProgressionFromParseObject(ParseObject po)
    {
        Debug.Log("Parsing Progression... Object ID : " + po.ObjectId.ToString());

        // Cleared first so the progression reflects only this object, not earlier loads.
        m_ProgressionRegions.Clear();
        m_ProgressionSpots.Clear();

        // Process to update the user's profile after sychronization
        IList<object> regionIDs = po.Get<List<object>>("Regions");

        foreach (object regionID in regionIDs) // get all unlocked regions
        {
            try
            {
                // Each entry is parsed from its string form. A bad entry is skipped and flags the
                // progression as corrupted instead of aborting the load.
                Enumerations.RegionID parsedRegionID = (Enumerations.RegionID)Enum.Parse(typeof(Enumerations.RegionID), regionID.ToString());
                this.UnlockRegion(parsedRegionID);
            }
            catch(Exception)
            {
                Debug.LogWarning("[User] SetProgressionFromParseObject : The following region has no corresponding enum : " + regionID.ToString() );
                CorruptedRegionProgression = true;
                continue;
            }
        }

        // Then try to get the Last Unlocked Region ID
        po.TryGetValue<Enumerations.RegionID>("LastUnlockedRegionID", out m_LastUnlockedRegionID);

        // Then get all spots id and spot results
        IDictionary<string, object> spotResults = po.Get<Dictionary<string, object>>("SpotResults");
        
        
        // The values are copied into a list so they can be fetched in one batch call.
        List<ParseObject> pos = new List<ParseObject>();
        
        foreach (ParseObject p in spotResults.Values)
        {
            pos.Add(p);
        }
        
        Debug.Log("[DBG FriendUsr] - B4 fetchedParseObjects.FetchAllAsync().Wait()");
        // Wait blocks until every spot object has its fields downloaded, which the Get calls below
        // need.
        pos.FetchAllAsync().Wait();
        Debug.Log("[DBG FriendUsr] - Aftr fetchedParseObjects.FetchAllAsync().Wait()");
        foreach (ParseObject o in pos)
        {
            SpotResult sr = new SpotResult();
            sr.SpotUniqueID = o.Get<int>("SpotID");
            int spotID = sr.SpotUniqueID;
            sr.Score = o.Get<int>("Score");
            sr.Stars = o.Get<int>("Stars");
            // The five challenge flags fill slots 0 to 4 of the result.
            sr.Challenges[0] = o.Get<bool>("Challenge0");
            sr.Challenges[1] = o.Get<bool>("Challenge1");
            sr.Challenges[2] = o.Get<bool>("Challenge2");
            sr.Challenges[3] = o.Get<bool>("Challenge3");
            sr.Challenges[4] = o.Get<bool>("Challenge4");
            if (sr != null)
            {
                // UnlockSpot first installs an empty result, so SetSpotResult then merges sr into
                // it rather than storing sr directly.
                UnlockSpot(spotID);
                SetSpotResult(spotID, sr);
            }
        }
        // Decremented once per load, after every spot has been stored.
        FriendManager.UsersBeingFilled--;
    }
    #endregion
}
