/*
 * Runs the quiver shop scene. At Start it loads products from a bundled JSON resource, lets Swrve
 * remote resources override them when online, groups them by type, then pushes the quiver screen
 * with bodyboards listed first. Buying, equipping and taking off go through GameManager, and each
 * result refreshes the quiver screen. The rider model is dressed either from one product or from
 * the user's whole customization. Leaving spans several frames: a flag is consumed in Update, and
 * the world map loads in the background after half the screen transition time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class QuiverManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake to the most recent instance; other scripts reach the manager through it.
    /// </summary>
    public static QuiverManager Instance;

    /// <summary>
    /// A non-null list means products were already loaded, and LoadProducts then returns at once.
    /// </summary>
    protected List<ShopProduct> __products;
    /// <summary>
    /// Maps each product type to its products; it is built once from __products, and
    /// FillStoreWithProductsFromType reads it, so Init must already have run.
    /// </summary>
    protected Dictionary<string, List<ShopProduct>> __productsPerType;

    /// <summary>
    /// Set by ScheduleReturnToWorldMap and cleared in the next Update, so the scene change starts
    /// on a later frame than the UI transition calls.
    /// </summary>
    private bool m_ScheduledReturnToWorldMap = false;

    private UserCustomization m_UserCustomization;

    private GameObject GUI_Root;

    void Awake()
    {
        QuiverManager.Instance = this;
    }

    /// <summary>
    /// Order matters: the Swrve overrides need the loaded list, and grouping reads each product's
    /// Type after those overrides.
    /// </summary>
    protected void Init()
    {
        LoadProducts();
        UpdateProductsFromSWRVE();
        OrganizeProductsPerType();
    }

    protected void LoadProducts()
    {
        if (__products != null)
            return;
        
        Debug.Log("[QuiverManager] Loading Products from JSON");
        // The list exists before loading starts. A missing file leaves it empty, and a parse error
        // leaves whatever products were added so far, so later steps never see null.
        __products = new List<ShopProduct>();
        string jsonPath = "Default_ProductsJSON";
        TextAsset jsonInput = (TextAsset)Resources.Load (jsonPath, typeof(TextAsset));
        
        try {
            if (jsonInput == null) {
                Debug.Log("[QuiverManager] JSON File not found : " + jsonPath);
                return;
            }

            JSONObject jsonData = JSONObject.Create (jsonInput.text);
            // Expects a top-level ShopProducts array; each entry becomes one ShopProduct, in file
            // order.
            List<JSONObject> packs = jsonData.GetField ("ShopProducts").list;
            foreach (JSONObject item in packs) {
                ShopProduct product = new ShopProduct ();
                product.InitFromJson (item);
                __products.Add (product);
            }
        } catch (Exception e) {
            Debug.LogError ("[ShopProduct] GetShopProductsFromJSON : The process failed : " + e.ToString ());
        }
    }

    protected void UpdateProductsFromSWRVE()
    {   // On met à jour les données depuis SWRVE
        // Web player and offline runs keep the JSON values.
        if(GameConfig.IsWebPlayer())
            return;
        if(!GameConfig.IsOnline())
            return;

        Swrve.ResourceManager.SwrveResourceManager resourceMgr = SwrveComponent.Instance.SDK.ResourceManager;
        if(resourceMgr == null)
        {
            Debug.LogError("[QuiverManager] Error: Swrve Resources Manager not found");
            return;
        }
        
        foreach (ShopProduct product in __products) {
            Debug.LogWarning("[QuiverManager] Looking to override product infos: " + product.Id);
            Swrve.ResourceManager.SwrveResource resource = resourceMgr.GetResource (product.Id);
            product.UpdateFromSWRVE (resource);
        }
    }    

    protected void OrganizeProductsPerType()
    {
        if (__productsPerType != null)
            return;

        __productsPerType = new Dictionary<string, List<ShopProduct>>();
        foreach (ShopProduct product in __products) {
            string type = product.Type;

            // Create category if needed
            if (!__productsPerType.ContainsKey(type)) {
                __productsPerType.Add(type, new List<ShopProduct>());
            }

            __productsPerType[type].Add(product);
        }
    }

    // FillItemList
    public void FillStoreWithProductsFromType(string _type, string _categoryName="", List<string> _subtypes=null)
    {
        // An unknown type only logs an error, and the list on screen is not changed.
        if (__productsPerType.ContainsKey (_type)) {
            UIScreenQuiver.Instance.FillItemList (_type, __productsPerType [_type], _categoryName, _subtypes);
            AnalyticsManager.NavQuiverType(_type);
        } else
            Debug.LogError ("[QuiverManager] No product in category : " + _type);
    }

    // Get the product selected in UIScreenQuiver
    public ShopProduct GetSelectedProduct()
    {
        if (UIScreenQuiver.Instance.SelectedShopItem == null)
            return null;
        return UIScreenQuiver.Instance.SelectedShopItem.ShopProduct;
    }

    // We try to buy the product selected
    public void TryBuySelectedProduct()
    {
        ShopProduct product = GetSelectedProduct();
        if (product != null)
        {
            Debug.Log("[QuiverManager] Purchasing product: " + product.Id);
            UIShowLoading();
            // Each of the three callbacks refreshes the quiver screen, which hides the loading
            // icon shown just above. The error callback also shows a popup, and the not-enough
            // callback opens the currency purchase screen.
            GameManager.Instance.BuyQuiverItem (product.Id, product.Price, TryBuySelectedProduct_success, TryBuySelectedProduct_error, TryBuySelectedProduct_notEnough);
        }
        else
            Debug.LogWarning("[QuiverManager] No selected product to buy");
    }

    public void TryBuySelectedProduct_success()
    {
        RefreshQuiverDisplay ();
    }

    public void TryBuySelectedProduct_error()
    {
        RefreshQuiverDisplay();
        UIScreenPopup.ShowPopupInformation("shop_popup_error_title", "shop_popup_error_content", "common_main_btn_ok", null);
    }

    public void TryBuySelectedProduct_notEnough()
    {
        RefreshQuiverDisplay();
        UIShowBuyYRD();
    }

    public void UIShowLoading()
    {
        UIScreenQuiver.Instance.ShowLoadingIcon();
    }

    public void UIHideLoading()
    {
        UIScreenQuiver.Instance.HideLoadingIcon();
    }

    public void UIShowBuyYRD()
    {
        UIController.Instance.SkipFadeInOuts();
        UIController.Instance.ShowBuyYRD();
    }

    void Start()
    {
        // Disable and enable the Tutorial, so we get good init on everythings
        GameObject GUI_Tutorial = GameObject.Find("GUI Tutorial");
        // Turning the tutorial object off and on again reruns its enable logic before the quiver
        // screen is built.
        if(GUI_Tutorial != null)
        {
            GUI_Tutorial.SetActive(false);
            GUI_Tutorial.SetActive(true);
        }

        // Init must come before RefreshDisplay, which reads the grouped products.
        Init();
        m_UserCustomization = GameManager.Instance.GetUserCustomization();
        // Init the GUI
        if(GameObject.Find("GUI Root") != null)
            GUI_Root = GameObject.Find("GUI Root");
        UIController.Instance.ClearScreenStack();
        UIScreenQuiver.Instance.PushScreen();
        RefreshDisplay();

        AnalyticsManager.NavQuiver();
        TutorialManager.StartTutorialSequence("shop_welcome");
    }

    protected void RefreshDisplay()
    {
        FillStoreWithProductsFromType("bodyboard");
        UIHideLoading();
        DisplayUserCustomizationOnRider();
        UIScreenQuiver.Instance.DisplayActionButtonForSelectedItem();
        UIController.Instance.HideTransitionScreen();
    }

    public UserCustomization RiderCustomization 
    { 
        get {
            return m_UserCustomization;
        }
    }
    
    void Update()
    {
        if (m_ScheduledReturnToWorldMap)
        {
            m_ScheduledReturnToWorldMap = false;
            ReturnToWorldMap ();
        }
    }    

    /// <summary>
    /// Pops the quiver screen and shows the transition screen and loading icon right away; the
    /// scene change itself starts in the next Update through the flag.
    /// </summary>
    public void ScheduleReturnToWorldMap()
    {
        UIController.Instance.SkipFadeInOuts();
        UIScreenQuiver.Instance.PopScreen();
        UIController.Instance.ShowTransitionScreen();
        UIController.Instance.ShowLoadingIcon();
        m_ScheduledReturnToWorldMap = true;
    }

    public void DisplayUserCustomizationOnRider()
    {
        DisplayProductOnRider (m_UserCustomization);
    }


    public void ReturnToWorldMap()
    {
        UIController.Instance.TransitionAnimation(false);
        // The second part runs halfway through the transition; for example, a transition time of 1
        // second gives a 0.5 second delay.
        Invoke ("ReturnToWorldMapPart2", 0.5f * UIController.Instance.UIScreenTransitionTime);
    }

    /// <summary>
    /// Re-enables the GUI root found at Start, then clears saved data and pending main-thread
    /// callbacks before the world map scene loads in the background with activation allowed.
    /// </summary>
    public void ReturnToWorldMapPart2()
    {
        ShowGUIRoot();
        DataSaver.Instance.ClearSavedData(); //Deleting previously loaded bot data
        MainThreadCallbackCaller.Instance.CallbackList.Clear();

        BackgroundSceneLoader.Instance.AllowSceneActivation ();
        BackgroundSceneLoader.Instance.LoadLevelInBackground ("Bodyboard_WorldMap", true);
    }

    public void ShowGUIRoot()
    {
        if (GUI_Root != null)
            GUI_Root.SetActive (true);
    }

    #region Display

    /// <summary>
    /// Only the wetsuit, bodyboard and bodyboard_fins types change the rider; any other type is
    /// logged and ignored.
    /// </summary>
    public void DisplayProductOnRider(ShopProduct _product)
    {
        switch (_product.Type) {
        case "wetsuit":
            HandleDisplayWetSuit (_product);
            break;
        case "bodyboard":
            YRRiderConfigs.Instance.outfit.SelectBoard (_product.SubType, _product.TextureId);
            break;
        case "bodyboard_fins":
            YRRiderConfigs.Instance.outfit.SelectFins (_product.SubType, _product.TextureId);
            break;
        default:
            Debug.Log ("[QuiverManager] Can't equip this type of product : " + _product.Type);
            break;
        }
    }

    public void DisplayProductOnRider(UserCustomization _outfit) 
    {
        YRRiderConfigs.Instance.outfit.Equip( _outfit );
    }

    private void HandleDisplayWetSuit(ShopProduct product)
    {
        // All six suit subtypes set the body texture, tshirt and boardshort use their own slots,
        // and unknown subtypes are logged.
        switch (product.SubType) {
        case "fullsuit":
            YRRiderConfigs.Instance.outfit.SelectBody (product.TextureId);
            break;
        case "fullsuit_shortsleeve":
            YRRiderConfigs.Instance.outfit.SelectBody (product.TextureId);
            break;
        case "springsuit":
            YRRiderConfigs.Instance.outfit.SelectBody (product.TextureId);
            break;
        case "springsuit_longsleeve":
            YRRiderConfigs.Instance.outfit.SelectBody (product.TextureId);
            break;
        case "top":
            YRRiderConfigs.Instance.outfit.SelectBody (product.TextureId);
            break;
        case "top_longsleeve":
            YRRiderConfigs.Instance.outfit.SelectBody (product.TextureId);
            break;
        case "tshirt":
            YRRiderConfigs.Instance.outfit.SelectShirt (product.TextureId);
            break;
        case "boardshort":
            YRRiderConfigs.Instance.outfit.SelectBoardshort (product.TextureId);
            break;
        default:
            Debug.Log ("No subtype " + product.SubType + " found ...");
            break;
        }
    }
    #endregion

    // On parle ici avec le parser (GameManager)
    #region Equip
    public void EquipSelectedProduct()
    {
        if (UIScreenQuiver.Instance.SelectedShopItem != null)
        {
            UnityEngine.Debug.Log ("Equipping...");
            GameManager.Instance.EquipQuiverItem (UIScreenQuiver.Instance.SelectedShopItem.ShopProduct);            
            RefreshQuiverDisplay ();
        }
        else
            UnityEngine.Debug.LogWarning("No selected ShopItem to equip");
    }

    public void TakeOffSelectedProduct()
    {
        if (UIScreenQuiver.Instance.SelectedShopItem != null)
        {
            UnityEngine.Debug.Log ("Taking off...");
            GameManager.Instance.TakeOffQuiverItem (UIScreenQuiver.Instance.SelectedShopItem.ShopProduct);
            RefreshQuiverDisplay ();
            // After an item is taken off, the rider is dressed again from m_UserCustomization, the
            // object fetched at Start.
            DisplayUserCustomizationOnRider ();
        }
        else
            UnityEngine.Debug.LogWarning("No selected ShopItem to equip");
    }

    #endregion

    public void RefreshQuiverDisplay()
    {
        // Passing the selected item back to SetSelectedShopItem reapplies the selection after a
        // purchase or an equip change.
        if (UIScreenQuiver.Instance.SelectedShopItem != null) 
                UIScreenQuiver.Instance.SetSelectedShopItem (UIScreenQuiver.Instance.SelectedShopItem);
        UIScreenQuiver.Instance.TrySetPricesOnAllItemsInTable();
        UIScreenQuiver.Instance.HideLoadingIcon();
        SB_QuiverUnlock.Instance.UnlockButton ();
        UIScreenQuiver.Instance.DisplayActionButtonForSelectedItem ();
    }
}
