using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Represent the refactored shop
/// </summary>
public class UIScreenQuiver : UIScreen
{
    /// <summary>
    /// This instance
    /// </summary>
    public static UIScreenQuiver Instance;
    
    /// <summary>
    /// Reference to NGUI's Table, that contains the list of Shop Items
    /// </summary>
    private UITable m_Table;
	
	
	private UIPanel m_SubPanel;
	
	private UIDraggablePanel m_SubPanelDraggableComponent;
    
    /// <summary>
    /// The title at the top, displaying the current selected shop tab
    /// </summary>
    private UILocalize m_ShopTabTitle;
    /// <summary>
    /// the underlined number of displayed items
    /// </summary>
    private UILabel m_ShopTabItemCount;
    
    /// <summary>
    /// those are the gameobject that will be displayed differently depending on what kind of screen we want
    /// </summary>
    private GameObject m_RightAnchor;
    private GameObject m_TopRightAnchor;
    private GameObject m_BottomRightAnchor;
    
    /// <summary>
    /// the different price container to switch between when viewing items
    /// </summary>
    /// EQUIP
    private GameObject m_EquipButton;
    /// REMOVE
    private GameObject m_UnequipButton;
    /// BUY
    private GameObject m_UnlockButton;
    /// EQUIPPED
    private GameObject m_EquippedText;
    /// LOCKED
    private GameObject m_LockedText;
    /// OFFLINE
    private GameObject m_OfflineText;
    
    /// <summary>
    /// The Loading Icon NGUI gameobject reference
    /// </summary>
    private GameObject m_LoadingIcon;
	
	public Vector3 m_SubPanelDefaultPosition;
	
	private Vector4 m_SubPanelDefaultClipRange;
	
    /// <summary>
    /// The label containing the amount of money the player as
    /// </summary>
    private UILabel m_MoneyCount;
    
    /// <summary>
    /// The label containing the title of the category seen at the top
    /// </summary>
    private UILocalize m_CategoryTitle;
  

    /// <summary>
    /// A Reference to the last item that was selected for buying
    /// </summary>
    private ShopItem m_SelectedShopItem;
    
    /// <summary>
    /// Getter on the reference to the last item that was selected for buying
    /// </summary>
    public ShopItem SelectedShopItem
    {
        get
        {
            return m_SelectedShopItem;
        }
    }
    
    /// <summary>
    /// A list of Reference on the Item Slot to be displayed in the shop (ignore those that are locked or hidden)
    /// </summary>
    private List<ShopItem> m_DisplayedShopItems = new List<ShopItem>();
	

	
    /// <summary>
    /// The duration of the animation playing when switching screen and items, the scheduled repositioning will happen after this duration
    /// </summary>
    public float m_AnimationDuration = 0.25f;
    
    private bool m_ScheduledReposition { get; set; }
    
    void Awake( ) {
        Instance = this;
        
        // Recupération des INFOS
        // Squelette
        m_Table = transform.Find("STORE TAB GROUP/RIGHT SIDE/STORE TAB/SUBPANEL/Table").GetComponent<UITable>();
        
        if (m_Table == null)
        { 
            Debug.LogError("Error Getting Componenent"); }
		
		m_SubPanel = transform.Find("STORE TAB GROUP/RIGHT SIDE/STORE TAB/SUBPANEL").GetComponent<UIPanel>();
		if (m_SubPanel == null)
        { Debug.LogError("Error Getting Componenent"); }
		
		// RECUP DRAGGABLE COMPONENT
		m_SubPanelDraggableComponent = m_SubPanel.GetComponent<UIDraggablePanel>();
		if (m_SubPanelDraggableComponent == null)
        { Debug.LogError("Error Getting Componenent"); }
		
         
        // Anchors
        m_TopRightAnchor = transform.Find("STORE TAB GROUP/TOP RIGHT").gameObject;
        if (m_TopRightAnchor == null)
        { Debug.LogError("Error Getting Componenent"); }

        m_RightAnchor = transform.Find("STORE TAB GROUP/RIGHT SIDE").gameObject;
        if (m_RightAnchor == null)
        { Debug.LogError("Error Getting Componenent"); }

        m_BottomRightAnchor = transform.Find("STORE TAB GROUP/BOTTOM RIGHT").gameObject;
        if (m_BottomRightAnchor == null)
        { Debug.LogError("Error Getting Componenent"); }
        
        // Others
        m_MoneyCount = transform.Find("TOP LEFT/MONEY WIDGET/Label - Money Counter").GetComponent<UILabel>();
        if (m_MoneyCount == null)
        { Debug.LogError("Error Getting Componenent"); }
        
        // WIDGETS
        m_EquipButton = transform.Find("BOTTOM LEFT/Button - Equip").gameObject;
        if (m_EquipButton == null)
        { Debug.LogError("Error Getting Component"); }
            
        m_UnlockButton = transform.Find("BOTTOM LEFT/Button - Unlock").gameObject;
        
        m_UnequipButton = transform.Find("BOTTOM LEFT/Button - Unequip").gameObject;
        if (m_UnequipButton == null)
        { Debug.LogError("Error Getting Component"); }
            
        m_UnlockButton = transform.Find("BOTTOM LEFT/Button - Unlock").gameObject;
        if (m_UnlockButton == null)
        { Debug.LogError("Error Getting Component"); }

        m_EquippedText = transform.Find("BOTTOM LEFT/EQUIPPED").gameObject;
        if (m_EquippedText == null)
        { Debug.LogError("Error Getting Component"); }

        m_LockedText = transform.Find("BOTTOM LEFT/LOCKED").gameObject;
        if (m_LockedText == null)
        { Debug.LogError("Error Getting Component"); }

        m_OfflineText = transform.Find("BOTTOM LEFT/OFFLINE").gameObject;
        if (m_OfflineText == null)
        { Debug.LogError("Error Getting Component"); }

        m_ShopTabTitle = transform.Find("STORE TAB GROUP/TOP RIGHT/Label - Top Title").GetComponent<UILocalize>();
        if (m_ShopTabTitle == null)
        { Debug.LogError("Error Getting Component"); }
        
        m_ShopTabItemCount = transform.Find("STORE TAB GROUP/TOP RIGHT/Label - Item Count").GetComponent<UILabel>();

              



        // display Price Tag containers
        m_EquippedText.SetActive(false);
        m_LockedText.SetActive(false);
        m_UnlockButton.SetActive(false);
        m_EquipButton.SetActive(false);
        m_UnequipButton.SetActive(false);
        m_OfflineText.SetActive(false);
        
        m_MoneyCount.gameObject.SetActive(false);
        
       

        
        // Only the X and Z of the scroll panel's starting offset are kept. The Y is forced to 0,
        // so every reset scrolls the list back to its top.
        m_SubPanelDefaultPosition = m_SubPanel.transform.localPosition;
		m_SubPanelDefaultPosition = new Vector3(m_SubPanelDefaultPosition.x, 0f, m_SubPanelDefaultPosition.z);
        // The clip range is captured once in Awake, so later resets restore the layout the screen
        // started with.
        m_SubPanelDefaultClipRange = m_SubPanel.clipRange;
        
      
       
        // Loading Icon
        m_LoadingIcon = transform.Find("STORE TAB GROUP/TOP RIGHT/Loading Icon").gameObject;
        if (m_LoadingIcon == null)
        { Debug.LogError("Error Getting Component"); }
    }
    
    void Update()
    {
        // The flag is only cleared here and in RepositionTable, and nothing in this class sets it
        // to true. This block therefore runs only if some other code raises the flag.
        if (m_ScheduledReposition)
        {
            // On replace le panel subscroll
			m_SubPanel.transform.localPosition = m_SubPanelDefaultPosition;
            // On replace le clip range
            m_SubPanel.clipRange = m_SubPanelDefaultClipRange;
           
            // On replace temporaire le flag
            m_ScheduledReposition = false;
			
			m_Table.Reposition();
			
            
        }

    }
    
    /// <summary>
    /// Fill the widget with the item product of the right products
    /// </summary>
    /// <param name="_shopTitleKey">The type of items to display</param>
    /// <param name="_products">The products to display</param>
    /// <param name="_categoryName">the title we want to display on screen</param>
    /// <param name="_subtypes">the subtypes we want to display, if it stays empty, it would mean no subtype is required</param>
    public void FillItemList(string _shopTitleKey, List<ShopProduct> _products, string _categoryName = "", List<string> _subtypes = null)
    {
        // The products list is sorted in place below. The caller's list comes back reordered by
        // Weight.
        Debug.Log("[UIScreenQuiver] Filling list with items of type: " + _shopTitleKey);

        if (_subtypes == null)
        {
            _subtypes = new List<string>();
        }

        
        // An empty category name falls back to a key built from the tab key. For example, "boards"
        // becomes "shop_category_boards".
        if (_categoryName == string.Empty)
        {
            _categoryName = "shop_category_" + _shopTitleKey;  // Default Translation key for category
        }

        
        // Set info about the category we display
        m_ShopTabTitle.key = _categoryName;
        m_ShopTabTitle.Localize();
        
        
        // Disable Draggable for time being
        m_SubPanel.GetComponent<UIDraggablePanel>().DisableSpring();
        m_SubPanel.GetComponent<UIDraggablePanel>().currentMomentum = Vector3.zero;
        
        
        // cache the table from view
        m_Table.gameObject.SetActive(false);
        
        // ClearItemTable also schedules a reposition. Together with the one scheduled after
        // filling, each fill queues two resets.
        ClearItemTable();
        
        // Sort the item list
        List<ShopProduct> orderedList = _products;
        // Items with a lower Weight come first. List.Sort is unstable, so products with equal
        // weights may swap order between fills.
        orderedList.Sort(delegate(ShopProduct x, ShopProduct y)
        {
            return x.Weight.CompareTo(y.Weight);
        });
        
        // A delimiter goes before the first item and after each shown item. N items give N+1
        // delimiters.
        AddDelimiterToTable();
        
        // Iterate through every product, storing the ShopItem Widget component as a reference for future change of selection
        ShopItem itemCreated = null;
        
        foreach (ShopProduct product in orderedList)
        {
            // An empty subtype list means no filter. Otherwise only products whose SubType is in
            // the list are kept.
            if (_subtypes.Count > 0 && !_subtypes.Contains(product.SubType))
            {
                continue;
            }
           
            // A product with Weight -99 is never shown and is not counted.
            if (product.Weight != -99)
            {
                // AddNewShopItemToTable returns null when the prefab has no ShopItem. The call on
                // the next line would then throw.
                itemCreated = AddNewShopItemToTable(product);
                itemCreated.ResumeMeshRotation();
                m_DisplayedShopItems.Add(itemCreated);
                AddDelimiterToTable();
            }    
               
        }

        // Update Count
        m_ShopTabItemCount.text = m_DisplayedShopItems.Count.ToString();
        
        // Repositionne la list (avec un peu de retard, histoire de laisser un peu de temps à NGUI pour se mettre à jour
        ScheduleReposition();
        
        // Deselect previous item if nedded
        DeselectAllDisplayedItems();
        
        // Affiche le bouton adequate selon l'état du joueur
        DisplayActionButtonForSelectedItem();

    }

    /// <summary>
    /// Deselect the items that were displayed in the previous menu level
    /// </summary>
    public void DeselectAllDisplayedItems()
    {
        // The reference is cleared before the loop so DisplayActionButtonForSelectedItem sees no
        // selection until a new one is set.
        m_SelectedShopItem = null;
        
        foreach (ShopItem item in m_DisplayedShopItems)
        {
            item.ToggleSelected(false);
        }
    }
    
    /// <summary>
    /// Stores a reference to the ShopProduct object selected, and change warning text displayed on order accordingly, toggle selected visual on item, removing visual cue on others
    /// </summary>
    /// <param name="item"></param>
    public void SetSelectedShopItem(ShopItem item)
	{
        // we deselect all items that were selected during the React-shop Exploration
        DeselectAllDisplayedItems();
        
        // item.ToggleSelected -- Integrated to DisplayActionButtonForSelectedItem()

        // we keep the reference to the selected item
        m_SelectedShopItem = item;

        // Display Model on Rider
        QuiverManager.Instance.DisplayProductOnRider(m_SelectedShopItem.ShopProduct);
        
        // we display the correct display  
        DisplayActionButtonForSelectedItem();
        
        // Analytics
        AnalyticsManager.NavQuiverItem(m_SelectedShopItem.ShopProduct.Id);
    }

    /// <summary>
    /// Displays the proper buy/equip/unequip button on the small square bottom left widget
    /// </summary>
    public void DisplayActionButtonForSelectedItem()
	{
        // Every state widget is hidden first, so at most one of equip, remove, buy and equipped
        // shows afterwards.
        m_EquippedText.SetActive(false);
        m_LockedText.SetActive(false);
        m_UnlockButton.SetActive(false);
        m_EquipButton.SetActive(false);
        m_OfflineText.SetActive(false);
        m_UnequipButton.SetActive(false);

        if (m_SelectedShopItem == null)
        {
            Debug.Log("[UIScreenQuiver] DisplayActionButtonForSelectedItem : No selected item");
            return;
        }
        
        // toggle the item as selected just now
        m_SelectedShopItem.ToggleSelected(true);
        
        // affiche le truc souhaité en fonction
        Debug.Log("Etat de l'item du shop:" + m_SelectedShopItem.ShopProduct.Id);
        
        // si l'item est possedée
        if (GameManager.Instance.IsUserOwnsQuiverItem(m_SelectedShopItem.ShopProduct.Id))
        {
            // si l'item est equipé
            if (GameManager.Instance.IsUserUsesQuiverItem(m_SelectedShopItem.ShopProduct.Id))
            {
                // on affiche texte equipée ou déshabillé
                Debug.Log("Equipped");
                
                // si l'item est de type top, on peut le retirer
                if (m_SelectedShopItem.ShopProduct.SubType == "top" || m_SelectedShopItem.ShopProduct.SubType == "tshirt")
                {
                    Debug.Log("Can Take off");
                    m_UnequipButton.SetActive(true);
                }
                // sinon non
                else
                {
                    Debug.Log("Equipped OK");
                    m_EquippedText.SetActive(true);
                }
            }
            
            // sinon -> possible d'équiper
            else
            {
                Debug.Log("Can Equip");
                m_EquipButton.SetActive(true);
            }
        }
        
        // sinon, possible d'acheter
        else
        {
            Debug.Log("Can Buy");
            m_UnlockButton.SetActive(true);

        }
    }
    
    /// <summary>
    /// Stops the drag motion, resets the table after one frame, and shows the store tab after
    /// m_AnimationDuration (0.25 s by default).
    /// </summary>
    public void ScheduleReposition()
    {
        m_SubPanelDraggableComponent.DisableSpring();
        m_SubPanelDraggableComponent.currentMomentum = Vector3.zero;

        // programme une repositionnement de la table (histoire d'être sûr que ça repasse aprdt) - marche moyen
        
        Invoke("RepositionTable", Time.deltaTime);
        
        // programme une nouvelle apparition du store (pour ne pas la cacher)
        Invoke("ShowStoreTab", m_AnimationDuration);
    }
    /// <summary>
    /// Puts the scroll panel back to its default offset and clip, lays out the table, and shows the
    /// table again.
    /// </summary>
    private void RepositionTable()
    {
        
        
        
        // On replace le clip range
        m_SubPanel.transform.localPosition = m_SubPanelDefaultPosition;
        m_SubPanel.clipRange = m_SubPanelDefaultClipRange;
        m_ScheduledReposition = false;

        // On replace le conteneur des items
        m_Table.Reposition();
        
        // On affiche le conteneur des items (qui est caché le temps du placement)
        m_Table.gameObject.SetActive(true);
    }
       
    /// <summary>
    /// Destroy every item ShopTableContainer contains, allowing it to be filled up again
    /// </summary>
    protected void ClearItemTable()
    {
        // The list is cleared before the children are destroyed. Destroy is deferred until the end
        // of the frame, so the old objects stay children until then.
        m_DisplayedShopItems.Clear();

        foreach (Transform sopTableContainerPrefabContainer in m_Table.transform)
        {
            Destroy(sopTableContainerPrefabContainer.gameObject);
        }
        
        // Repositionne la list (avec un peu de retard, histoire de laisser un peu de temps à NGUI pour se mettre à jour
        ScheduleReposition();
    }
    
    /// <summary>
    /// Returns null if the prefab has no ShopItem. The new object stays in the table even in that
    /// case.
    /// </summary>
    public ShopItem AddNewShopItemToTable(ShopProduct productToDisplay)
    {
        
        
        GameObject _cacheAddedGameObject;

        // instantiate the shop item prefab
        
        _cacheAddedGameObject = NGUITools.AddChild(m_Table.gameObject, (GameObject)Resources.Load("Shop Item Prefab"));
                
            
        // Get the Script Behaviour
        ShopItem sib = _cacheAddedGameObject.GetComponent<ShopItem>();
        
        if (sib == null)
        {
            Debug.LogError("Problem getting Shop Item script of instantiated prefab");
            return null;
        }
        
        // Init the values based on Shop Product Provided
        sib.SetShopProductToDisplay(productToDisplay);

        return sib;
    }
    
    /// <summary>
    /// This adds a delimiter for visual separation purpose
    /// </summary>
    protected void AddDelimiterToTable()
    {
        NGUITools.AddChild(m_Table.gameObject, (GameObject)Resources.Load("Shop Delimiter"));    
    }

    /// <summary>
    /// Try to set the prices of each item displayed, after the items were displayed, probably after the Store fetched the prices
    /// </summary>
    public void TrySetPricesOnAllItemsInTable()
    {
        foreach (ShopItem item in m_DisplayedShopItems)
        {
            item.TrySetPriceToDisplay();
        }
    }
    
    public void HideLoadingIcon()
	{
		// ShowLoadingIcon has no such check, so calling it without the icon present throws.
		if (m_LoadingIcon != null)
		{
	        m_LoadingIcon.SetActive(false);
		}
	}

    public void ShowLoadingIcon()
    {
        m_LoadingIcon.SetActive(true);
    }
}
