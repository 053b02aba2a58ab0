/*
 * Each frame copies the alpha of the assigned m_ParentPanel onto the UIPanel on this GameObject.
 * Start only logs a missing reference or panel; it does not stop Update from running.
 */
using UnityEngine;

public class UI_CopyAlphaFromParentPanel : MonoBehaviour
{
    public UIPanel m_ParentPanel;
    private UIPanel m_SelfPanel;

    // Use this for initialization
    void Start()
    {
        if(m_ParentPanel == null)
        {
            Debug.LogError("[UI_CopyAlphaFromParentPanel] Error : No parent panel set in public reference");
        }

        m_SelfPanel = transform.GetComponent<UIPanel>();
        
        if(m_SelfPanel == null)
        {
            Debug.LogError("[UI_CopyAlphaFromParentPanel] Can't find UIPanel component");
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        m_SelfPanel.alpha = m_ParentPanel.alpha;
    }
}
