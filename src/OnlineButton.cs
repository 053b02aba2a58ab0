/*
 * Grays out a button's child sprites while the game is offline and sets them back to white once it
 * is online again, checking the connection every physics step. Presses are checked in IsActive:
 * during the tutorial the tutorial decides; otherwise an offline press shows a popup and is
 * refused, and an online press is allowed only while the button's parent screen is the current
 * one.
 */
using UnityEngine;

public class OnlineButton : SimpleButton {
    UISprite[] m_BackgroundSprites;
    UILabel[] m_Labels;

    /// <summary>
    /// Starts true, so the first check made while offline triggers the gray display; after that,
    /// sprites are repainted only when the state flips.
    /// </summary>
    protected bool OnlineMode = true;

    void Start()
    {
        m_BackgroundSprites = transform.GetComponentsInChildren<UISprite>();
        m_Labels = transform.GetComponentsInChildren<UILabel>();
    }

    void FixedUpdate()
    {
        CheckOnlineState();
    }

    public void CheckOnlineState()
    {
        if (ConnexionState.IsOnline) {
            if (!OnlineMode) {
                OnlineMode = true;
                DisplayButtonAsOnline();
            }
        } else {
            if (OnlineMode) {
                OnlineMode = false;
                DisplayButtonAsOffline();
            }
        }
    }

    /// <summary>
    /// Outside the tutorial, a missing UIController or a missing current screen both count as
    /// active. The offline popup appears on every refused press.
    /// </summary>
    public override bool IsActive()
    {
        if (TutorialManager.InTutorial())
            return TutorialManager.IsSimpleButtonActive(this);
        else {
            if (!ConnexionState.IsOnline) {
                UIScreenPopup.ShowPopupInformation("common_popup_offline_title","common_popup_offline_content","common_main_btn_ok",null);
                return false;
            }
            else if (Singleton<UIController>.Instance == null)
                return true;
            else if (Singleton<UIController>.Instance.GetCurrentScreen() == null)
                return true;
            else if (Singleton<UIController>.Instance.GetCurrentScreen().Equals(GetParentScreen()))
                return true;
            else
                return false;
        }
    }

    public void DisplayButtonAsOffline()
    {
        foreach (UISprite sprite in m_BackgroundSprites) {
            if (sprite != null) {
                sprite.color = Color.gray;
                sprite.MarkAsChanged();
            }
        }

        foreach (UILabel label in m_Labels) {
        }
    }

    public void DisplayButtonAsOnline()
    {
        foreach (UISprite sprite in m_BackgroundSprites) {
            sprite.color = Color.white;
            sprite.MarkAsChanged();
        }

        foreach (UILabel label in m_Labels) {
        }
    }
}
