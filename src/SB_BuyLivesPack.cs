/*
 * Lives-pack buttons share one static registry and one WaitingForUser flag, so one purchase in
 * progress locks every registered lives button at once. Each button adds itself to the registry in
 * Start and removes itself in OnDestroy. A click sets the lock, shows this button as selected, and
 * passes the pack id to GameManager.BuyLives along with the confirmation and cancellation
 * callbacks. Each callback shows a popup and then unlocks all buttons. A button shows only one of
 * its Active, Inactive and Selected children at a time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SB_BuyLivesPack : SimpleButton
{
    public string packId;
    public int nbLives;

    private GameObject m_ActiveButton;
    private GameObject m_InactiveButton;
    private GameObject m_SelectedButton;

    /// <summary>
    /// Shared by all instances; LockBuyLivesButtons and UnlockBuyLivesButtons walk this list to
    /// change every button together.
    /// </summary>
    public static List<SB_BuyLivesPack> LivesPackButtons = new List<SB_BuyLivesPack>();
    public static bool WaitingForUser = false;

    void Start()
    {
        // Each button needs children named Active, Inactive and Selected; if one is missing, Find
        // returns null and .gameObject throws.
        m_ActiveButton = transform.Find("Active").gameObject;
        m_InactiveButton = transform.Find("Inactive").gameObject;
        m_SelectedButton = transform.Find("Selected").gameObject;
        LivesPackButtons.Add(this);

        UnlockButton();
    }

    void OnDestroy()
    {
        LivesPackButtons.Remove(this);
    }

    protected override void Action()
    {
        // Clicks are ignored while a purchase is pending, so a second BuyLives call cannot start
        // until a callback unlocks the buttons.
        if(WaitingForUser)
            return;

        LockBuyLivesButtons();
        // This must run after the lock, because locking turns every registered button Inactive,
        // including this one.
        SelectButton();

        Singleton<GameManager>.Instance.BuyLives(packId, ShowConfirmationPopUp, ShowCancellationPopUp, null);
    }

    public void ShowConfirmationPopUp()
    {
        UIScreenPopup.ShowPopupInformation("popup_buylives_confirmation_title",
                                           "popup_buylives_confirmation_content",
                                           "common_main_btn_ok",
                                           null);
        UnlockBuyLivesButtons();
    }

    public void ShowCancellationPopUp()
    {
        System.Action actionBuyMoreYRD = Singleton<UIController>.Instance.ShowBuyYRD;

        UIScreenPopup.ShowPopupConfirmation("popup_buylives_needcash_title",
                                             "popup_buylives_needcash_content",
                                             "common_main_btn_no",
                                             null,
                                             "common_main_btn_yes",
                                             actionBuyMoreYRD);
        UnlockBuyLivesButtons();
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

    public static void LockBuyLivesButtons()
    {
        Singleton<UIController>.Instance.ShowLoadingIcon();
        WaitingForUser = true;
        foreach (var button in LivesPackButtons)
        {
            button.LockButton();
        }
    }

    public static void UnlockBuyLivesButtons()
    {
        Singleton<UIController>.Instance.HideLoadingIcon();
        WaitingForUser = false;
        foreach (var button in LivesPackButtons)
        {
            button.UnlockButton();
        }
    }
}
