/*
 * Shows a store price on a UILabel by polling the Android purchase manager every three seconds.
 * Once the inventory has loaded, it writes the price of ProductId and stops polling.
 */
using UnityEngine;

public class YRCPackPriceTag : MonoBehaviour 
{

    public string ProductId;

    UILabel m_Text;
    
    // Use this for initialization
    void Awake () 
    {
        m_Text = this.transform.GetComponent<UILabel>();

        if(m_Text == null)
            Debug.LogError("[YRCPackPriceTag] Can't retrieve UILabel");
    }

    void Start()
    {
        InvokeRepeating("UpdatePriceToDisplay",0,3);
    }

    private void UpdatePriceToDisplay()
    {        
        if(SA_Singleton<AndroidInAppPurchaseManager>.instance.IsInventoryLoaded)
        {
            m_Text.text = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(ProductId).price;
            // Cancelling here means the label is written only once, from the first poll that finds
            // the inventory loaded.
            CancelInvoke("UpdatePriceToDisplay");
        }
    }
}
