/*
 * Button that asks Facebook friends to skip the bot wave. It is enabled only if the player is
 * logged in to Facebook at Start; while disabled it is grayed and presses do nothing.
 */
using UnityEngine;

public class SB_AskFriendForSkipBotWave : SimpleButton {
    
    private UISprite    m_ButtonBackgroundSprite;
    private bool        m_IsActive = true;

    void Awake()
    {
        // Needs a child named Background that has a UISprite.
        m_ButtonBackgroundSprite = transform.Find("Background").GetComponent<UISprite>();
    }

    void Start()
    {
        if(FB.IsLoggedIn)
            EnableButton();
        else
            DisableButton();
    }

    protected override void Action()
    {
        // Login is checked again on every press, not just at Start.
        if (FB.IsLoggedIn && m_IsActive) {
            FacebookFeaturesManager.Instance.AskFriendForSkipBotWave();
        }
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
}
