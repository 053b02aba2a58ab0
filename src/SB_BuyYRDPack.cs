/*
 * YRD-pack buttons use the same lock, select and unlock pattern as the lives buttons, with their
 * own static registry and WaitingForUser flag. Start caches the three state children, writes the
 * reward amount into each child's label, registers the button and shows it as active. A click
 * starts the real purchase through IAPManager, locks all pack buttons, selects this one and sends
 * the click to analytics. This class does not unlock the buttons itself; UnlockYRDPackButtons must
 * be called from elsewhere.
 */
using UnityEngine;
using System.Collections.Generic;

public class SB_BuyYRDPack : SimpleButton
{
    public string ProductId;

    private GameObject m_ActiveButton;
    private GameObject m_InactiveButton;
    private GameObject m_SelectedButton;

    public static List<SB_BuyYRDPack> YRDPackButtons = new List<SB_BuyYRDPack>();
    public static bool WaitingForUser = false;

    void Start()
    {
        m_ActiveButton = transform.Find("Active").gameObject;
        m_InactiveButton = transform.Find("Inactive").gameObject;
        m_SelectedButton = transform.Find("Selected").gameObject;

        DisplayYRCNumberFromSoomla();

        YRDPackButtons.Add(this);

        UnlockButton();
    }

    protected override void Action()
    {
        if(WaitingForUser)
            return;

        IAPManager.Instance.TryRealPurchase(ProductId);
        // Lock comes before select, because locking turns every registered button Inactive,
        // including this one.
        LockYRDPackButtons();
        SelectButton();

        AnalyticsManager.NavMoreYRCItemClicked(ProductId);
    }

    public void LockButton()
    {
        m_InactiveButton.SetActive(true);
        m_ActiveButton.SetActive(false);
        m_SelectedButton.SetActive(false);
    }

    public void UnlockButton()
    {
        m_InactiveButton.SetActive(false);
        m_ActiveButton.SetActive(true);
        m_SelectedButton.SetActive(false);
    }

    public void SelectButton()
    {
        m_InactiveButton.SetActive(false);
        m_ActiveButton.SetActive(false);
        m_SelectedButton.SetActive(true);
    }

    public static void LockYRDPackButtons()
    {
        Singleton<UIController>.Instance.ShowLoadingIcon();
        WaitingForUser = true;
        foreach(var button in YRDPackButtons)
        {
            button.LockButton();
        }
    }

    public static void UnlockYRDPackButtons()
    {
        Singleton<UIController>.Instance.HideLoadingIcon();
        WaitingForUser = false;
        foreach(var button in YRDPackButtons)
        {
            button.UnlockButton();
        }
    }

    public void DisplayYRCNumberFromSoomla()
    {
        // A reward of 500 gives "500 YRC". The same text goes to all three state labels, so it
        // does not change when a different state child is shown.
        int YRCGiven = GameConfig.IAPGetReward(ProductId);
        string buttonText = YRCGiven.ToString() + " YRC";

        transform.Find("Active/Label").GetComponent<UILabel>().text = buttonText;
        transform.Find("Inactive/Label").GetComponent<UILabel>().text = buttonText;
        transform.Find("Selected/Label").GetComponent<UILabel>().text = buttonText;
    }
}
