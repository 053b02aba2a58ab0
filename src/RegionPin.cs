using UnityEngine;

public class RegionPin : MonoBehaviour 
{
	#region Members

	// Reference on the Associated RegionMap
    protected RegionMap m_RegionMap;
	
	// Contains the state of the Associated RegionMap
    protected bool		m_IsRegionLocked;

	// Local UI Sprites
    protected UISprite 	m_IconLocked;
    protected UISprite	m_IconUnlocked;
    protected UISprite  m_IconStar;

	// Local Buttons
    protected RegionPinButtonUnlocked			m_PinButtonUnlocked;
    protected RegionPinButtonLocked				m_PinButtonLocked;

	// Local Parent GameObjects
    protected GameObject						m_PinLocked;
    protected GameObject						m_PinUnlocked;

	// Local Labels
    protected UILocalize						m_RegionNameLocalizeLocked;
    protected UILocalize						m_RegionNameLocalizeUnlocked;
    protected UILabel							m_StarsUnlocked;
    protected FriendRegionMiniature m_Miniature1;
    protected FriendRegionMiniature m_Miniature2;
    protected FriendRegionMiniature m_Miniature3;

    protected GameObject m_Highlight;
	#endregion

	#region Properties
    public WorldMapButton GetPinButtonUnlocked(){ return (m_PinButtonUnlocked); }
    public WorldMapButton GetPinButtonLocked(){ return (m_PinButtonLocked); }

	#endregion

	#region Methods
    void Awake()
    {
		// Get local gameObjects
        m_PinLocked = transform.Find("Locked").gameObject;
        m_PinUnlocked = transform.Find("Unlocked").gameObject;
		
		// Get reference to the Associated RegionMap
		m_RegionMap = transform.parent.GetComponentInChildren<RegionMap>();

		// Get Localization components
		m_RegionNameLocalizeLocked = m_PinLocked.transform.Find("Image Button/Region Name").GetComponent<UILocalize>();
        m_RegionNameLocalizeUnlocked = m_PinUnlocked.transform.Find("Image Button/Region Name").GetComponent<UILocalize>();
		
		// Get Buttons
		m_PinButtonLocked = transform.GetComponentInChildren<RegionPinButtonLocked>();
		m_PinButtonUnlocked = transform.GetComponentInChildren<RegionPinButtonUnlocked>();

		// Get UISprites
		m_IconUnlocked = m_PinUnlocked.transform.Find("Icon/Sprite - Region Unlocked").GetComponent<UISprite>();
        m_IconStar = m_PinUnlocked.transform.Find("Icon/Sprite - Region Star").GetComponent<UISprite>();

		// Get Labels
		m_StarsUnlocked = m_PinUnlocked.transform.Find("Icon/Label - Stars").GetComponent<UILabel>();

        // Get Miniatures
        m_Miniature1 = transform.Find("Friend Miniatures/Friend Miniature 1").GetComponent<FriendRegionMiniature>();
        m_Miniature2 = transform.Find("Friend Miniatures/Friend Miniature 2").GetComponent<FriendRegionMiniature>();
        m_Miniature3 = transform.Find("Friend Miniatures/Friend Miniature 3").GetComponent<FriendRegionMiniature>();


        // The highlight child is optional. Without it, Highlight and HideHighlight only log a
        // warning.
        if (transform.Find("HIGHLIGHT") != null)
        {
            m_Highlight = transform.Find("HIGHLIGHT").gameObject;
            HideHighlight();
        }
    }

	// Use this for initialization
	void Start () 
	{
		// Set Localization key
		m_RegionNameLocalizeLocked.key = m_RegionMap.m_RegionNameKey;
		m_RegionNameLocalizeLocked.Localize();
        m_RegionNameLocalizeUnlocked.key = m_RegionMap.m_RegionNameKey;
        m_RegionNameLocalizeUnlocked.Localize();

		// Show Region Number
        transform.Find("Label - Region Number").GetComponent<UILabel>().text = m_RegionMap.RegionID.ToString();

		// Displays Unlocked Icon depending on the number of stars earned
        UpdateUnlockedIcon();

		// Set Lock Icons
		SetLock(m_RegionMap.IsLocked);
	}

	/// <summary>
	/// Sets the lock for the current region.
	/// </summary>
	/// <param name="state">If set to <c>true</c> state.</param>
    public void SetLock(bool state)
    {
        m_IsRegionLocked = state;
        // Only the unlocked branch refreshes stars and icon, because the locked pin doesn't show
        // them.
        if (m_IsRegionLocked)
        {
            m_PinLocked.SetActive(true);
            m_PinUnlocked.SetActive(false);
        }
        else
        {
            m_PinLocked.SetActive(false);
            m_PinUnlocked.SetActive(true);
            UpdateStarsNumber();
            UpdateUnlockedIcon();
        }
    }

    private void SetLockIcon()
    {
        m_IconLocked.gameObject.SetActive(false);
        m_IconUnlocked.gameObject.SetActive(false);
        m_IconStar.gameObject.SetActive(false);

        if (m_IsRegionLocked)
        {
            m_IconLocked.enabled = true;
        }
        else
        {
            m_IconUnlocked.enabled = false;
        }
    }

	/// <summary>
	/// Updates the stars display for the unlocked icon
	/// </summary>
    private void UpdateStarsNumber()
    {
        string starsInfo;
		
		// Get Number of stars earned
        int nbStars = m_RegionMap.GetStarsTotal();
		// Get Maximum number of stars to earn (3 stars per spot)
        int nbMaxStars = m_RegionMap.GetSpotCount();
        // Each regular spot is worth three stars. For example, 8 spots display as "n / 24".
        nbMaxStars *= 3;
		// Display in UILabel
        starsInfo = nbStars.ToString() + " / " + nbMaxStars.ToString();
        m_StarsUnlocked.text = starsInfo;
    }

	/// <summary>
	/// Updates the unlocked icon.
	/// </summary>
    private void UpdateUnlockedIcon()
    {
		// Get number of stars earned
        int nbStars = m_RegionMap.GetStarsTotal();
		// Get MAximum number of stars
        int nbMaxStarts = m_RegionMap.GetSpotCount() * 3;
		
		// IfPlayer has earned MAX number of stars, show star Icon
        if (nbStars == nbMaxStarts)
        {
            m_IconUnlocked.enabled = false;
            m_IconStar.enabled = true;
        }
		// Else show simple unlock icon
        else
        {
            m_IconUnlocked.enabled = true;
            m_IconStar.enabled = false;
        }
    }

    public void ClickButton()
    {
        // Reads the lock state from the RegionMap rather than the pin's own copy.
        if (m_RegionMap.IsLocked)
        {
            m_PinButtonLocked.ActionButton();
        }
        else if (m_PinButtonUnlocked)
        {
            m_PinButtonUnlocked.ActionButton();
        }
    }

    public void AddMiniature(FacebookFriend f)
    {
        if (m_Miniature1.IsSet == false)
        {
            m_Miniature1.SetDisplayedFriend(f);
        }
        else if (m_Miniature2.IsSet == false)
        {
            m_Miniature2.SetDisplayedFriend(f);
            // Move everything to display all 3
            m_Miniature1.transform.localPosition += new Vector3(-50, 0, 0);
            m_Miniature2.transform.localPosition += new Vector3(-50, 0, 0);
            m_Miniature3.transform.localPosition += new Vector3(-50, 0, 0);
        }
        else if (m_Miniature3.IsSet == false)
        {
            m_Miniature3.SetDisplayedFriend(f);
            // Move everything to display all 3
            m_Miniature1.transform.localPosition += new Vector3(50, 0, 0);
            m_Miniature2.transform.localPosition += new Vector3(50, 0, 0);
            m_Miniature3.transform.localPosition += new Vector3(50, 0, 0);
        }
    }

    public void Highlight()
    {
        if (m_Highlight != null)
        {
            m_Highlight.SetActive(true);
        }else{
            Debug.LogWarning("Highlight is null for regionPin : "+m_RegionMap.RegionUniqueID);
        }
    }

    public void HideHighlight()
    {
        if (m_Highlight != null)
        {
            m_Highlight.SetActive(false);
        }
        else
        {
            Debug.LogWarning("Highlight is null for regionPin : " + m_RegionMap.RegionUniqueID);

            
        }
    }

	#endregion
}
