/*
 * Button that offers another try at a competition wave. It hides the result and asks for
 * confirmation; on yes it turns on retry mode, selects the first selectable booster, pushes the
 * booster selection to GameManager and shows the presentation. It carries its own version of the
 * booster group's setup and selection, working on the inherited tween and booster fields.
 */
using UnityEngine;

public class SB_CompetitionRetryWave : UIBoosterButtonGroup {

    protected override void Action()
    {
        UIScreenCompetitionHeat.Instance.HideResult ();
        UIScreenPopup.ShowPopupConfirmation ("boss_heat_popup_extra_title", "boss_heat_popup_extra_content", "common_main_btn_no", null, "common_main_btn_yes", GoToPresentationWithRetryMode);
    }

    public void GoToPresentationWithRetryMode()
    {
        UIScreenCompetitionHeat.Instance.HideResult ();
        UIScreenCompetitionHeat.Instance.RetryMode = true;
        // Index 0 is the first booster from SelectableBoosterIds, the order used to fill
        // SelectableBoosters in Start.
        SelectBoosterInList (0);
        UIBoosterSelector.Instance.UpdateGameManagerSelectedBoosterList ();
        UIScreenCompetitionHeat.Instance.ShowPresentation ();
    }
    
    #region SimpleBoosterButtonGroup inheritance

    void Awake()
    {
        m_TweenRotation = transform.GetComponent<TweenRotation>();
        m_TweenScale = transform.GetComponent<TweenScale>();
    }

    void Start()
    {
        // Starts with nothing selected, and the booster list is filled from the ids in order.
        m_IndexOfSelectedBooster = -1;
        
        foreach(string boosterId in SelectableBoosterIds)
        {
            SelectableBoosters.Add(BoosterManager.GetBoosterFromId(boosterId));
        }   

        ClearSelectedBooster ();
    }

    private void SelectBoosterInList( int index)
    {
        m_TweenScale.enabled = false;
        m_TweenRotation.enabled = false;

        Debug.LogWarning ("Select Competition Retry index : " + index);
        
        // An index of -1 clears the selection; an index at or beyond the list size changes nothing
        // except stopping both tweens.
        if(index == -1)
        {
            ClearSelectedBooster();
        }
        else if (index < SelectableBoosters.Count)
        { 
            // Sélectionner le booster dans la liste.
            m_IndexOfSelectedBooster = index;
            
            // The scale tween runs only for the last booster; for example, with 3 boosters only
            // index 2 enables it.
            if(m_IndexOfSelectedBooster == SelectableBoosters.Count - 1)
            {
                m_TweenScale.enabled = true;
            }
            
            m_TweenRotation.enabled = true;
            m_SelectedBooster = SelectableBoosters[m_IndexOfSelectedBooster];     
            Debug.LogError("selected booster !");
        }
    }
    
    private void ClearSelectedBooster()
    {
        m_SelectedBooster = null;
        m_IndexOfSelectedBooster = -1;
        
        m_TweenScale.enabled = false;
        
        m_TweenRotation.enabled = false;
    }

    #endregion
}
