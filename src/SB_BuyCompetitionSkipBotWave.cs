/*
 * Button that spends in-game currency to skip the competition bot wave time. Its price starts at
 * 50, can be replaced at Start by the defaultPrice attribute of a Swrve resource, and is displayed
 * as a negative number. Pressing disables the button while GameManager handles the purchase, and
 * every outcome re-enables it one second later.
 */
using UnityEngine;

public class SB_BuyCompetitionSkipBotWave : SimpleButton {

    private const string m_SwrveResourceName = "competition_skip_bot_wave";

    public static SB_BuyCompetitionSkipBotWave Instance;
    
    private UISprite    m_ButtonBackgroundSprite;
    private UILabel m_PriceTagLabel;

    private bool        m_IsActive = true;
    /// <summary>
    /// Fallback price, kept when Swrve has no resource or no defaultPrice attribute.
    /// </summary>
    private int         m_SkipWavePrice = 50;

    void Awake()
    {
        Instance = this;

        m_ButtonBackgroundSprite = transform.Find("Sprite - Button").GetComponent<UISprite>();
        m_PriceTagLabel = transform.Find("Price Tag/Label - Total").GetComponent<UILabel>();
    }

    void Start()
    {
        Swrve.ResourceManager.SwrveResourceManager resourceMgr = SwrveComponent.Instance.SDK.ResourceManager;
        // Returning here skips UpdatePriceDisplayed, so the label keeps whatever text it already
        // had.
        if(resourceMgr == null) {
            Debug.LogError("[ProductPriceManager] Error Swrve Resources Manager");
            return;
        }

        Swrve.ResourceManager.SwrveResource resource = resourceMgr.GetResource (m_SwrveResourceName);
        if (resource != null) {
            m_SkipWavePrice = resource.GetAttribute<int> ("defaultPrice", m_SkipWavePrice);            
        }
        else
            Debug.LogWarning ("[SB_CompetitionSkipBotWave] Warning : No resource found with UID : " + m_SwrveResourceName);


        UpdatePriceDisplayed ();
    }
    
    protected override void Action()
    {
        if(m_IsActive) {
            if(GameManager.Instance.CurrentCompetition != null &&
               GameManager.Instance.CurrentCompetition.GetBotPlayedWavesSinceStartTime(10) < 10) {
                // The button is disabled before the call, so further presses are ignored until a
                // callback re-enables it.
                DisableButton();
                GameManager.Instance.BuySkipBossRun(m_SkipWavePrice, SuccessPurchaseSkip, ErrorPurchaseSkip, ErrorPurchaseSkipNotEnoughYRC);
            }
        }
    }
    
    public void ErrorPurchaseSkip()
    {
        UIScreenPopup.ShowPopupInformation("boss_botwave_popup_error_title", "boss_botwave_popup_error_content", "common_main_btn_ok", null);
        Invoke("EnableButton", 1.0f);
    }
    
    public void ErrorPurchaseSkipNotEnoughYRC()
    {
        System.Action confirmation = () => {
            UIController.Instance.ShowBuyYRD();
        };
        // Yes opens the currency purchase screen; no only closes the popup.
        UIScreenPopup.ShowPopupConfirmation("popup_buylives_needcash_title", "popup_buylives_needcash_content", "common_main_btn_no", null, "common_main_btn_yes", confirmation);
        Invoke("EnableButton", 1.0f);
    }
    
    public void SuccessPurchaseSkip()
    {
        UIScreenCompetitionHeat.Instance.SkipBotWaveTime();

        Invoke("EnableButton", 1.0f);
        // A successful skip also closes the screen this button belongs to.
        m_ParentScreen.PopScreen();
    }
    
    public void DisableButton()
    {
        m_IsActive = false;
        m_ButtonBackgroundSprite.color = Color.grey;
        m_ButtonBackgroundSprite.MarkAsChanged();
    }
    
    public void EnableButton()
    {
        m_IsActive = true;
        m_ButtonBackgroundSprite.color = Color.white;
        m_ButtonBackgroundSprite.MarkAsChanged();
    }

    public void UpdatePriceDisplayed()
    {
        // Example: a price of 50 is displayed as -50.
        int displayedNumber =  m_SkipWavePrice * -1;
        m_PriceTagLabel.text = "" + displayedNumber;
        m_PriceTagLabel.MarkAsChanged();
    }
}
