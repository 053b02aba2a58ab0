/*
 * Represents one region of the world map, made up of an ordered list of spots, a pin and a panel
 * screen. Awake numbers the spots from 1 and links each one back to this region; next, previous
 * and latest-unlocked lookups all walk that list in order. UnlockNextSpot unlocks the following
 * spot, or, after the region's last spot, unlocks the next region through WorldMap. A static field
 * holds the one selected region, and the lock and selection state choose the overlay color. The
 * MapIO methods write the region to JSON and rebuild its spots from JSON, deriving spot IDs from
 * the region ID.
 */
using UnityEngine;
using System.Collections.Generic;
using static Enumerations;

public class RegionMap : MonoBehaviour
{
	#region Members
	/// <summary>
	/// InitFromJson derives spot IDs from this enum's value as (value - 1) * 100 + index; for
	/// example, value 3 and index 4 give 204.
	/// </summary>
	public RegionID RegionUniqueID;

	/// <summary>
	/// Localization key pushed into the panel label in Awake, used by the pin's labels and written
	/// to JSON.
	/// </summary>
	public string m_RegionNameKey = "RegionNameDefault";

	/// <summary>
	/// Order matters: it sets the spot numbers, the next and previous spots, and the IDs given on
	/// import.
	/// </summary>
	public List<Spot> m_Spots = new List<Spot>();
    
    protected UISprite m_Overlay;
    private Bounds m_Bounds;

    /// <summary>
    /// A plain int that the pin writes to its number label; it is separate from RegionUniqueID.
    /// </summary>
    protected int m_RegionID;
    protected UIScreen m_RegionScreen;
    protected Vector3 m_RegionScreenDefaultPosition;
	
	// Contains Pin Button to display in Worldmap
    protected RegionPin	m_RegionPin;

    protected bool		m_IsLocked;
    protected bool      m_IsSelected;

    /// <summary>
    /// Static and shared by all regions, so at most one region is recorded as selected at a time.
    /// </summary>
    public static RegionMap m_SelectedRegionMap;
	#endregion

	#region Properties
    /// <summary>
    /// The Panel child's BoxCollider bounds are looked up on each access rather than cached.
    /// </summary>
    public Bounds Bounds
    {
        get
        {
            return transform.Find("Panel").GetComponent<BoxCollider>().bounds;
        }
    }

    public int RegionID
    {
        get { return m_RegionID; }
        set { m_RegionID = value; }
    }

    public RegionPin RegionPin
    {
        get { return m_RegionPin; }
    }

    public bool IsLocked
    {
        get { return m_IsLocked; }
        set { m_IsLocked = value; }
    }

    public bool IsSelected
    {
        get { return m_IsSelected; }
        set { m_IsSelected = value; }
    }
	#endregion

	#region Methods

    public RegionPanelInputManager GetRegionPanelInputManager()
    {
        return (transform.Find("Panel").GetComponent<RegionPanelInputManager>());
    }

    void Awake()
    {
        m_Overlay = transform.Find("Region Pin/Overlay").GetComponent<UISprite>();
        // GetComponentInChildren skips inactive children by default, hence the disabled-panel
        // message; Destroy(this) removes only this component, not the GameObject.
        m_RegionScreen = GetComponentInChildren<UIScreen>();
        if (m_RegionScreen == null)
        {
            Debug.LogError("[RegionMap] Error getting UIScreen. Panel is possibly disabled. Deleting the script to avoid errors");
            Destroy(this);
            return;
        }
        m_RegionScreenDefaultPosition = m_RegionScreen.transform.position;
        UILocalize l_regionNameLocalize = transform.Find("Panel/Label - Region Name").GetComponent<UILocalize>();
        l_regionNameLocalize.key = m_RegionNameKey;

        m_RegionPin = transform.GetComponentInChildren<RegionPin>();

        // Numbering starts at 1, so the first entry of m_Spots is spot 1 in its region.
        int index = 1;
        foreach (Spot spot in m_Spots)
        {
            spot.SpotNumberInRegion = index;
            spot.Region = this;
            index++;
        }
    }

	// Use this for initialization
	void Start () 
	{
        // The key was assigned in Awake; Localize applies it to the label's text.
        UILocalize l_regionNameLocalize = transform.Find("Panel/Label - Region Name").GetComponent<UILocalize>();
        l_regionNameLocalize.Localize();
	}

    public void ColorOverlay(Color color)
    {
        m_Overlay.color = color;
    }

    public void ShowRegionPanel()
    {
        m_RegionScreen.gameObject.SetActive(true);
        m_RegionScreen.PushScreen();
    }

    /// <summary>
    /// The screen is activated before it is moved and pushed, so it appears at the target position.
    /// </summary>
    public void ShowRegionScreenAt(Vector3 target)
    {
        m_RegionScreen.gameObject.SetActive(true);
        m_RegionScreen.transform.position = target;
        m_RegionScreen.PushScreen();
    }

    public void HideRegionPanel()
    {
        m_RegionScreen.PopScreen();
    }

    /// <summary>
    /// A lock outranks selection when choosing the color: a locked region keeps the locked color
    /// even while selected.
    /// </summary>
    public void SetLock(bool state)
    {
        m_IsLocked = state;
        m_RegionPin.SetLock(state);
		
        if (m_IsLocked)
        {
            ColorOverlay(ColorSet.Instance.LockedRegionColor);
        }
        else if (m_IsSelected)
        {
            ColorOverlay(ColorSet.Instance.SelectedRegionColor);
        }
        else
        {
            ColorOverlay(ColorSet.Instance.UnlockedRegionColor);
        }
    }

	public void UpdateSpotLocks()
	{
        bool updateOK = false;
		foreach(Spot spot in m_Spots)
		{
            // Each spot is activated before its lock state is applied, whether the profile reports
            // it locked or not.
            spot.gameObject.SetActive(true);
            updateOK = GameManager.Instance.UserProfile.IsSpotLocked(spot.SpotUniqueID);
            spot.SetLock(updateOK);
        }
	}

    public void HideSpotLocks()
    {
        foreach (Spot spot in m_Spots)
        {
            spot.HidePins();
        }
    }

    /// <summary>
    /// GetNextSpot also returns null for a null or unknown spot, so those cases take the region
    /// branch as well. That branch returns early if the next region is already unlocked, so the
    /// new-region popup appears only the first time.
    /// </summary>
    public void UnlockNextSpot(Spot spot)
    {
        Spot nextSpot = GetNextSpot(spot);

        if (nextSpot != null)
        {
            GameManager.Instance.UnlockSpot(nextSpot.SpotUniqueID);
        }
        else
        {
            if (GameManager.Instance.UserProfile.IsRegionUnlocked(WorldMap.Instance.GetNextRegion(this)))
            {
                return;
            }
            // The region is unlocked before the popup, so the tutorial callback reads the updated
            // unlock state.
            WorldMap.Instance.UnlockNextRegion(this); // MUST BE CALLED BEFORE!
            System.Action callback = new System.Action(ShowNextRegionTutorial);
            UIScreenPopup.ShowPopupInformation("regionmap_popup_newregion_title", "regionmap_popup_newregion_content", "common_main_btn_ok", callback);
        }
    }

    private void ShowNextRegionTutorial()
    {
        if (GameManager.Instance.UserProfile.IsSpotUnlocked(100) && GameManager.Instance.UserProfile.IsSpotLocked(101))
        {
            TutorialManager.StartTutorialSequence("region_end");
        }
    }

	/// <summary>
	/// Gets the first spot.
	/// </summary>
	/// <returns>The first spot.</returns>
	public Spot GetFirstSpot()
	{
		// Returns null for a region with no spots.
		if(m_Spots.Count > 0)
		{
			return m_Spots[0];	
		}
		return null;
	}

	/// <summary>
	/// Gets the next spot.
	/// </summary>
	/// <returns>The next spot.</returns>
	public Spot GetNextSpot(Spot spot)
	{
        if (spot == null)
        {
            return null;
        }
        // Spots are matched by SpotUniqueID rather than by reference, and the loop does not stop
        // at the first match, so with duplicate IDs the last one wins. With three spots, the spot
        // at index 1 yields m_Spots[2] and the spot at index 2 yields null.
        int index = -1;
        for (int i = 0; i < m_Spots.Count; i++)
        {
            if (spot.SpotUniqueID == m_Spots[i].SpotUniqueID)
            {
                index = i;
            }
        }
        if (index == -1)
        {
            Debug.Log("Can't find spot");
            Debug.LogError("[RegionMap] Spot : " + spot.m_SpotNameKey + " can't be found in RegionMap : " + m_RegionNameKey);
            return null;
        }

		if(index < (m_Spots.Count - 1))
		{
			Spot returnedSpot = m_Spots[index + 1];
            if(returnedSpot == null)
            {
                Debug.LogError("PROBLEM GETTING NEXT SPOT");
            }
			return returnedSpot;
		}
		return null;
	}

	/// <summary>
	/// Gets the previous spot.
	/// </summary>
	/// <returns>The previous spot.</returns>
	public Spot GetPreviousSpot( Spot spot )
	{
		// Unlike GetNextSpot, this matches by reference through IndexOf. The first spot has no
		// previous spot and yields null.
		int index = m_Spots.IndexOf(spot);
        if (index == -1)
        {
            Debug.LogError("[RegionMap] Spot : " + spot.m_SpotNameKey + " can't be found in RegionMap : " + m_RegionNameKey);
            return null;
        }
		
		if(index > 0)
		{
			Spot returnedSpot = m_Spots[index - 1];
			return returnedSpot;
		}
		return null;
	}
	
	/// <summary>
	/// Returns the number of spots contained in the regionmap (for future tests 
	/// purposes, maybe this function should not return all Spot that can be found 
	/// in the m_Spots (containing Competition spots)
	/// </summary>
	/// <returns>The spot count.</returns>
	public int GetSpotCount()
	{
		int spotCount = 0;
		foreach (Spot spot in m_Spots)
		{
			// The exact type is compared, so instances of classes derived from Spot are not
			// counted. For example, five entries including one derived instance give 4. RegionPin
			// multiplies this count by 3 to get the maximum stars.
			if(spot.GetType() == typeof(Spot))
			{
				spotCount++;
			}
		}
		return spotCount;	
	}

    /// <summary>
    /// Returns the total number of stars for this region
    /// </summary>
    /// <returns>The stars total.</returns>
    public int GetStarsTotal()
    {
        int starsTotal = 0;
        foreach (Spot spot in m_Spots)
        {
            // Only unlocked spots add stars, and every list entry is checked, including those that
            // GetSpotCount leaves out.
            if (GameManager.Instance.UserProfile.IsSpotUnlocked(spot))
            {
                starsTotal += GameManager.Instance.UserProfile.GetStarsInSpot(spot.SpotUniqueID);
            }
        }
        return starsTotal;
    }

    /// <summary>
    /// Shows the next spot location challenge. If the current challenge was the last one
    /// of the region, nothing is shown.
    /// </summary>
    /// <param name="spot">The current spot that was just won.</param>
    public void ShowNextSpotLocationChallenge(Spot spot)
    {
        Debug.Log("SHOW NEXT SPOT FROM Region ID : " + GetInstanceID());
        Spot nextSpot;
        // A spot not in the list gives index -1, so index + 1 selects the first spot. For the last
        // spot, nothing happens.
        int index = m_Spots.IndexOf(spot);
        if (index < m_Spots.Count - 1)
        {
            nextSpot = m_Spots[index + 1];
            GameManager.Instance.CurrentSpot = nextSpot;
            UIController.Instance.ShowLocationChallenge();
        }
    }

    /// <summary>
    /// Gets the spot from an ID, or null if no spot of this region has it.
    /// </summary>
    /// <param name="spotID">Spot I.</param>
    public Spot GetSpotFromID(int spotID)
    {
        foreach (Spot spot in m_Spots)
        {
            // Returns the first spot with a matching ID, or null when no spot matches.
            if (spot.SpotUniqueID.Equals(spotID))
            {
                return spot;
            }
        }
        return null;
    }

    /// <summary>
    /// Gets the latest unlocked spot.
    /// This method is used to determine which spot should display the pin popup.
    /// </summary>
    /// <returns>The latest unlocked spot.</returns>
    public Spot GetLatestUnlockedSpot()
    {
        // The last unlocked spot in list order wins. If no spot is unlocked, the region's last
        // spot is returned, which requires a non-empty list.
        Spot lUnlockedSpot = null;
        foreach (Spot spot in m_Spots)
        {
            if (GameManager.Instance.UserProfile.IsSpotUnlocked(spot))
            {
                lUnlockedSpot = spot;
            }
        }

        if (lUnlockedSpot == null)
        {
            return m_Spots[m_Spots.Count-1];
        }

        return lUnlockedSpot;
    }

    public Vector3 GetPinCenter()
    {
        return m_RegionPin.transform.position;
    }

    /// <summary>
    /// Marks the current region as selected and deselects all other regions.
    /// </summary>
    public void SelectRegion()
    {
        // The previous region is deselected first; selecting the same region again deselects it
        // and then selects it once more.
        if (m_SelectedRegionMap != null)
        {
            m_SelectedRegionMap.DeselectRegion();
        }
        m_SelectedRegionMap = this;
        m_IsSelected = true;
        ColorOverlay(ColorSet.Instance.SelectedRegionColor);
    }

    public void DeselectRegion()
    {
        m_IsSelected = false;
        if (m_IsLocked)
        {
            ColorOverlay(ColorSet.Instance.LockedRegionColor);
        }
        else
        {
            ColorOverlay(ColorSet.Instance.UnlockedRegionColor);
        }
    }

    public Vector3 GetPanelPosition()
    {
        return Bounds.center;
    }

    /// <summary>
    /// Simulates an automatic save when coming back to this region when playing a spot.
    /// </summary>
    public void KeepInGameplay()
    {
        // Hands this region's GameObject to DataSaver.
        DataSaver.Instance.Save(this.gameObject);
    }

    /// <summary>
    /// Adds a miniature of a friend to the regionPin.
    /// </summary>
    /// <param name="f">F.</param>
    public void AddMiniature(FacebookFriend f)
    {
        m_RegionPin.AddMiniature(f);
    }

    public int GetIndexOfSpot( Spot spot )
    {
        return m_Spots.IndexOf(spot);
    }

    public void Highlight()
    {
        RegionPin.Highlight();
    }

    public void HideHighlight()
    {
        RegionPin.HideHighlight();
    }

    #region MapIO

    public JSONObject ToJson()
    {
        JSONObject jsonRegion = new JSONObject();

        jsonRegion.AddField("RegionGOName", gameObject.name);
        // The enum is stored by name, which InitFromJson reads back with Enum.Parse.
        jsonRegion.AddField("RegionUniqueID", System.Enum.GetName(typeof(RegionID), RegionUniqueID));
        jsonRegion.AddField("RegionNameKey", m_RegionNameKey);
		
        JSONObject jsonSpotList = new JSONObject(JSONObject.Type.ARRAY);
        // Every entry of m_Spots, including any competition spot, is written into the "spots"
        // array.
        foreach (Spot spot in m_Spots)
        {
            jsonSpotList.Add(spot.ToJson());
        }
        jsonRegion.AddField("spots", jsonSpotList);

        return jsonRegion;
    }

    public void InitFromJson(JSONObject regionJson, WorldmapImportHelper importHelper)
    {

        string regionGoName = string.Empty;
        regionJson.GetField(ref regionGoName, "RegionGOName");
        gameObject.name = regionGoName;

        // The default is "undefined" when the field is absent; Enum.Parse throws if the name
        // matches no RegionID.
        string regionID = System.Enum.GetName(typeof(RegionID), Enumerations.RegionID.undefined);
        regionJson.GetField(ref regionID, "RegionUniqueID");
        RegionUniqueID = (RegionID)System.Enum.Parse(typeof(RegionID), regionID);

        Transform panel = transform.FindChild("Panel");

        Transform texture = panel.FindChild("Region Texture");
        // Offsets the texture by half its scale; for example, a scale of 800 by 600 gives a local
        // position of (400, 300).
        texture.localPosition = new Vector2(texture.localScale.x * 0.5f, texture.localScale.y * 0.5f);

        // The old spots are destroyed with DestroyImmediate, which also works in edit mode, and
        // the list is cleared before it is rebuilt.
        foreach (Spot spotToDel in m_Spots)
        {
            if (spotToDel != null) DestroyImmediate(spotToDel.gameObject);
        }
        m_Spots.Clear();

        JSONObject spotList = regionJson.GetField("spots");
        if (spotList != null)
        {
            int numSpotsInJson = spotList.list.Count;
            Debug.Log("Region " + regionID + " - Number of spots : " + spotList.list.Count);
            AddSpots(numSpotsInJson, panel);
            for (int i = 0; i < spotList.list.Count; i++)
            {
                // m_Spots[i] is expected to line up with JSON entry i, because AddSpots appended
                // one spot per entry to the empty list.
                Spot spot = m_Spots[i];
                spot.InitFromJson(spotList[i] , importHelper);

                // For example, RegionUniqueID value 2 and i = 3 give 103.
                spot.SpotUniqueID = ((int)RegionUniqueID - 1) * 100 + i;
            }
        }
        else
        {
            Debug.Log("Pas de spots pour : " + gameObject.name);
        }


        JSONObject competition = regionJson.GetField("Competition");
        if (competition != null)
        {
            FullCompetition comp = AddCompetitionSpot(panel);
            comp.InitFromJson(competition , importHelper );

            // The competition spot was appended last, so Count - 1 is its index; with five spots
            // before it, the ID is (value - 1) * 100 + 5.
            comp.SpotUniqueID = ((int)RegionUniqueID - 1) * 100 + (m_Spots.Count - 1);
        }
        else
        {
            Debug.Log("Pas de competition pour : " + gameObject.name);
        }
    }

    /// <summary>
    /// Instantiates nbMissing Spot prefabs under parent and appends each one's Spot component to
    /// m_Spots.
    /// </summary>
    private void AddMissingSpots(int nbMissing, Transform parent)
    {
        GameObject spotPrefab = Resources.Load("Prefabs/WorldMap/Spot") as GameObject;
        if (spotPrefab == null)
        {
            Debug.Log("Unable to load Spot prefab");
            return;
        }

        for (int i = 0; i < nbMissing; i++)
        {
            GameObject GO_spot = Instantiate(spotPrefab) as GameObject;
            if (GO_spot == null)
            {
                Debug.Log("Unable to instantiate Spot model");
                return;
            }
            Transform t_spot = GO_spot.transform;
            t_spot.parent = parent;
            t_spot.localScale = Vector3.one;
            m_Spots.Add(GO_spot.GetComponent<Spot>());
        }
    }

    /// <summary>
    /// Reparenting keeps the world scale, so localScale is reset to one afterwards. A failed
    /// Instantiate stops the loop, leaving fewer spots than requested.
    /// </summary>
    private void AddSpots(int nbMissing, Transform parent)
    {
        GameObject spotPrefab = Resources.Load("Prefabs/WorldMap/Spot") as GameObject;
        if (spotPrefab == null)
        {
            Debug.Log("Unable to load Spot prefab");
            return;
        }

        for (int i = 0; i < nbMissing; i++)
        {
            GameObject GO_spot = Instantiate(spotPrefab) as GameObject;
            if (GO_spot == null)
            {
                Debug.Log("Unable to instantiate Spot model");
                return;
            }
            Transform t_spot = GO_spot.transform;
            t_spot.parent = parent;
            t_spot.localScale = Vector3.one;
            m_Spots.Add(GO_spot.GetComponent<Spot>());
        }
    }

    /// <summary>
    /// The competition spot is appended to m_Spots through its Spot component. A FullCompetition is
    /// added if the prefab lacks one, so the caller always gets a component back unless loading or
    /// instantiation fails.
    /// </summary>
    private FullCompetition AddCompetitionSpot(Transform parent)
    {
        GameObject spotPrefab = Resources.Load("Prefabs/WorldMap/Spot Competition") as GameObject;
        if (spotPrefab == null)
        {
            Debug.Log("Unable to load Spot Competition prefab");
            return null;
        }

        GameObject GO_spot = Instantiate(spotPrefab) as GameObject;
        if (GO_spot == null)
        {
            Debug.Log("Unable to instantiate Spot model");
            return null;
        }
        Transform t_spot = GO_spot.transform;
        t_spot.parent = parent;
        t_spot.localScale = Vector3.one;
        m_Spots.Add(GO_spot.GetComponent<Spot>());

        FullCompetition comp = GO_spot.GetComponent<FullCompetition>();
        if (comp == null)
        {
            comp = GO_spot.AddComponent<FullCompetition>();
        }
        return comp;
    }

    private void RemoveExcedentSpots(int nbExceed)
    {
        Debug.Log("TODO - Remove excedent");
    }

    #endregion

	#endregion
}
