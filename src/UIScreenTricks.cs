using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

public class UIScreenTricks : UIScreen {
    /// <summary>
    /// The instance of the Tricks screen (for widgets to call it)
    /// </summary>
    public static UIScreenTricks Instance;

    /// <summary>
    /// The name of the displayed trick above the table
    /// </summary>
    private UILocalize m_DisplayedTrickName;

    /// <summary>
    /// Those are the things that determines the locked state of the trick
    /// </summary>
    private GameObject m_LockedTrickGameObject;
    private UILabel m_LockedTrickLabel;
    private GameObject m_UnlockedTrickMessage;
    
    /// <summary>
    /// A small widget that is displayed when a trick is marked as special
    /// </summary>
    private GameObject m_SpecialTrickIcon;

    /// <summary>
    /// Reference to the illustration trick texture object
    /// </summary>
    private UITexture m_IllustrationTrick;

	/// <summary>
	/// The table that contains the trick lits
	/// </summary>
	private UITable m_Table;

    /// <summary>
    /// A list of reference to trick slot widgetquiver
    /// </summary>
    private List<TrickItem> m_DisplayedTrickItems = new List<TrickItem>();

    /// <summary>
    /// A reference to the widget that contains the details of the last selected trick item
    /// </summary>
    private TrickItem m_SelectedTrickItem;
    public TrickItem SelectedTrickItem
    {
        get { return m_SelectedTrickItem; }
    }

	/// <summary>
	/// The trick wheel
	/// </summary>
	private UITrickWheel TrickWidget;
    
    
    void Awake( )
    {
        // Instance assignation
        Instance = this;

        // recuperation
        m_Table = transform.Find("TRICK LIST GROUP/RIGHT SIDE/TRICK TAB/SUBPANEL/Table").GetComponent<UITable>();
        if (m_Table == null)
        { Debug.LogError("Error Getting Componenent"); }

        m_DisplayedTrickName = transform.Find("Label - Trick Name").GetComponent<UILocalize>();
        if (m_DisplayedTrickName == null)
        { Debug.LogError("Error getting component"); }

        m_LockedTrickGameObject = transform.Find("BOTTOM LEFT/Offset/Locked").gameObject;
        if (m_LockedTrickGameObject == null)
        { Debug.LogError("Error getting component"); }
        
        m_UnlockedTrickMessage = transform.Find("BOTTOM LEFT/Offset/Unlocked").gameObject;
        if (m_UnlockedTrickMessage == null)
        { Debug.LogError("Error getting component"); }

        m_LockedTrickLabel = transform.Find("BOTTOM LEFT/Offset/Locked/Label").GetComponent<UILabel>();
        if (m_LockedTrickLabel == null)
        { Debug.LogError("Error getting component"); }

        m_SpecialTrickIcon = transform.Find("Sprite - Special Trick").gameObject;
        if (m_SpecialTrickIcon == null)
        { Debug.LogError("Error getting component"); }

        m_IllustrationTrick = transform.Find("Trick Illustration").GetComponent<UITexture>();
        if (m_IllustrationTrick == null)
        { Debug.LogError("Error getting component"); }    

        TrickWidget = GetComponentInChildren<UITrickWheel>();
        if( TrickWidget == null )
        {
            Debug.LogError( "ERROR GETTING TRICK WIDGET COMPONENT IN CHILDREN" );
        }

	}
    
    // Use this for initialization
	void Start() {

        // Cache the locked trick UI
        m_LockedTrickGameObject.SetActive(false);
        m_UnlockedTrickMessage.SetActive(false);

        // By default, the special widget shouldnt be there
        m_SpecialTrickIcon.SetActive(false);
        
        // Fill with the tricks
        ClearItemTable();
        // The list is filled in Start rather than Awake, so the widgets found in Awake exist
        // before items are built.
        FillItemList(Trick.Tricks);
        
        DeselectAllDisplayedTricks( );

        // Par défaut on affiche aucun input 
        TrickWidget.HideAllActive( );
        
        // Select Default trick
        Invoke("SelectNextTrick", 0.1f);
        
	}
	
    
    /// <summary>
    /// Fill the list with every trick the game defines
    /// </summary>
    /// <param name="tricks">List of tricks</param>
    public void FillItemList(List<Trick> tricks)
    {
        // Cache the First Trick Item at the top
        Debug.Log("FILLING TRICK LIST");
        // As in the shop, delimiters surround each trick, so N tricks give N+1 delimiters.
        AddDelimiterToTable();

        TrickItem itemCreated;
        
        foreach (Trick _trick in tricks)
        {
            // Can add null when the prefab has no TrickItem. That entry then breaks selecting by
            // index.
            itemCreated = AddNewTrickItemToTable(_trick);
            m_DisplayedTrickItems.Add(itemCreated);
            AddDelimiterToTable();
        }
       
    }
    /// <summary>
    /// Destroy every component from the ScrollInsideTable
    /// </summary>
    private void ClearItemTable()
    {

        m_DisplayedTrickItems.Clear();
        
        foreach (Transform ScrollInsideChildTransform in m_Table.transform)
        {
            Destroy(ScrollInsideChildTransform.gameObject);
        }      
    }
    public TrickItem AddNewTrickItemToTable(Trick trickToDisplay)
    {
        // instantiate the shop item prefab
        GameObject _cacheAddedGameObject = NGUITools.AddChild(m_Table.gameObject, (GameObject)Resources.Load("Trick Item Prefab"));
        
        // Get the Script Behaviour
        TrickItem sib = _cacheAddedGameObject.GetComponent<TrickItem>();
        
        if (sib == null)
        {
            Debug.LogError("Problem getting Trick Item script of instantiated prefab");
            return null;
        }
        
        // Init the values based on Trick provided
        sib.SetTrickToDisplay(trickToDisplay);
        
        return sib;

    }

    public void AddDelimiterToTable()
    {
        NGUITools.AddChild(m_Table.gameObject, (GameObject)Resources.Load("Shop Delimiter"));      
    }

    public void SetSelectedTrickItem(TrickItem item)
    {
        // deselect every trick, assigning the one we want to select next
        DeselectAllDisplayedTricks();

        // Updates have selected item reference
        m_SelectedTrickItem = item;
        
        // The item passed in must not be null. It is dereferenced here and throughout the method.
        item.ToggleSelected(true);

        // Hidepanels
        m_UnlockedTrickMessage.SetActive(false);
        m_LockedTrickGameObject.SetActive(false);

		// Set Trick Name at the top
		m_DisplayedTrickName.key = item.Trick.TrickDisplayName;
		m_DisplayedTrickName.Localize();
		
        // Update visual from new selection
        if (GameManager.Instance.UserProfile.IsTrickUnlocked(item.Trick.TrickName))
        {
            m_UnlockedTrickMessage.SetActive(true);
        }
        else
        {
			string regionNameToReach;
            // An unknown region ID falls back to the number of the region enum, for example
            // "<unlocked text> 3".
            RegionMap mappederegion = WorldMap.Instance.GetRegionMapFromID(item.Trick.UnlockedAtRegion);
			// check for invalid region
			if (mappederegion == null)
			{
				regionNameToReach = Localization.Localize("popup_tricks_main_txt_unlocked");
				regionNameToReach = regionNameToReach + " " + ((int)item.Trick.UnlockedAtRegion).ToString();
			}
			else
			{
				regionNameToReach = Localization.Localize("popup_tricks_main_txt_unlocked");
				regionNameToReach = regionNameToReach + " " + Localization.Localize(WorldMap.Instance.GetRegionMapFromID(item.Trick.UnlockedAtRegion).m_RegionNameKey);
			}
			
			m_LockedTrickLabel.text = regionNameToReach;
			m_LockedTrickGameObject.SetActive(true);

        }

        if (item.Trick.SpecialTrick)
        {
            m_SpecialTrickIcon.SetActive(true);
        }
        else
        {
            m_SpecialTrickIcon.SetActive(false);
        }

        
        // The illustration is set even when the trick is locked.
        m_IllustrationTrick.mainTexture = Trick.GetTextureFromTrick(item.Trick);

        // Hide each input 
        TrickWidget.HideAllActive();

        // Show the current swipe direction
        TrickWidget.ShowActive(item.Trick.SwipeDirection);
    }
    
    /// <summary>
    /// Deselects every item on screen and clears the displayed trick details
    /// </summary>
    public void DeselectAllDisplayedTricks()
    {
        // Cache contenus
        m_DisplayedTrickName.key = string.Empty;
        m_DisplayedTrickName.Localize();
        
        // panels
        m_UnlockedTrickMessage.SetActive(false);
        m_LockedTrickGameObject.SetActive(false);
		
        
        foreach (TrickItem item in m_DisplayedTrickItems)
        {
            item.ToggleSelected(false);
        }
    }

    /// <summary>
    /// Selected the next trick after the currently selected one
    /// </summary>
    public void SelectNextTrick()
    {
        // if no trick selected, we select the first one displayed
        if (SelectedTrickItem == null)
        {
            // Throws on an empty list. The same holds for SelectPreviousTrick.
            SetSelectedTrickItem(m_DisplayedTrickItems[0]);
        }
        else
        {
            int index = -1;
            
            index = m_DisplayedTrickItems.IndexOf(SelectedTrickItem);

            if (index == -1)
            {
                Debug.LogError("[UIScreenTrick] Can't Find Trick Item in list");
            }
            else if (index == m_DisplayedTrickItems.Count-1)
            {
                // we reached the end of the list, select the first item again
                SetSelectedTrickItem(m_DisplayedTrickItems[0]);
            }
            else
            {
                SetSelectedTrickItem(m_DisplayedTrickItems[index+1]);
            }
        }

    }
    /// <summary>
    /// Selects the previous trick just before the one currently selected
    /// </summary>
    public void SelectPreviousTrick()
    {
        // if no trick selected, we select the last one displayed
        if (SelectedTrickItem == null)
        {
            SetSelectedTrickItem(m_DisplayedTrickItems[m_DisplayedTrickItems.Count - 1]);
        }
        else
        {
            int index = -1;

            index = m_DisplayedTrickItems.IndexOf(SelectedTrickItem);

            if (index == -1)
            {
                Debug.LogError("[UIScreenTrick] Can't Find Trick Item in list");
            }
            else if (index == 0)
            {
                // we reached the start of the list, select the last item again
                SetSelectedTrickItem(m_DisplayedTrickItems[m_DisplayedTrickItems.Count - 1]);
            }
            else
            {
                SetSelectedTrickItem(m_DisplayedTrickItems[index - 1]);
            }
        }
    }
    
}
