/*
 * At Start, each ButtonRemap set in the inspector is applied only when both its button and panel
 * are assigned, and tells that SB_ShowUIScreen button to show the given panel. Incomplete entries
 * are skipped without a log.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonRemap
{
    public SB_ShowUIScreen m_RootButton;
    public UIScreen m_PanelToShow;

    
    public bool isValid()
    {
        // Unity's object-to-bool conversion makes this false when either reference is unassigned
        // or destroyed.
        return (m_RootButton && m_PanelToShow);
    }

    public SB_ShowUIScreen GetRootButton()
    {
        return m_RootButton;
    }

    public UIScreen GetPanelToShow()
    {
        return m_PanelToShow;
    }
}





public class UIRootModifier : MonoBehaviour
{
    public ButtonRemap[] m_ButtonRemaps;


    // Use this for initialization
    void Start()
    {
        ApplyRemaps();
    }

    // Update is called once per frame
    void Update()
    {

    }


    void ApplyRemaps()
    {
        foreach (ButtonRemap remap in m_ButtonRemaps)
        {
            if (remap.isValid())
            {
                remap.GetRootButton().RemapButton(remap.GetPanelToShow());
            }
        }

    }

}
