/*
 * Close button that pops its parent screen and also responds to the Escape key while active. It
 * uses the close sound when one is set, and is drawn at double scale outside the editor and web
 * player.
 */
using UnityEngine;
using System;

public class SB_CloseScreen : SimpleButton {

    void Start()
    {
        if (SoundManager.Instance.CloseButton != null)
            OverrideDefaultSound = SoundManager.Instance.CloseButton;

        SetSizeForCurrentDevice ();
    }

    void SetSizeForCurrentDevice()
    {
        if (Application.isWebPlayer || Application.isEditor) {
            transform.localScale = new Vector3 (1f, 1f, 1f);
        }
        else 
        {
            transform.localScale = new Vector3 (2f, 2f, 2f);
        }
    }

    void Update()
    {
        // Escape runs the same Action as a click, but only while IsActive allows it.
        if(IsActive() && Input.GetKeyDown(KeyCode.Escape))
            Action ();
    }

    protected override void Action()
    {
        m_ParentScreen.PopScreen ();

        if(UIScreenLeaderboard.Instance != null && UIScreenLeaderboard.Instance.UnderScreen == m_ParentScreen)
            UIScreenLeaderboard.Instance.HideScoreListInstantly();

        // In the quiver scene, closing a screen also schedules the quiver list to reposition.
        if(SceneManager.InQuiver ())
            UIScreenQuiver.Instance.ScheduleReposition();


    }
}
