/*
 * Fades the UIPanel on this GameObject from transparent to opaque over UIController's transition
 * time, then removes itself. Start destroys any UIScreenFadeOut components on the same object so
 * two fades do not drive alpha at once. Skip jumps straight to full opacity.
 */
using UnityEngine;

public class UIScreenFadeIn : MonoBehaviour
{	
	private UIPanel m_UIPanel;
    private float   m_StartingTime;
    private float   m_EndingTime;
    private float   cachedTransitionTimeInverse;
    private float   t;

    void Start()
    {
        m_UIPanel = GetComponent<UIPanel>();
        if(m_UIPanel == null)
        {
            Debug.LogError("[UIScreenFadeIn] Can't find UIPanel. Aborting Fade In");
            Skip();
            Destroy(this);
        }

        // Remove any FadeOut script attached
        UIScreenFadeOut[] fadeOuts = GetComponents<UIScreenFadeOut>();
        if(fadeOuts.Length > 0)
        {
            foreach(UIScreenFadeOut fadeOut in fadeOuts)
            {
                Destroy(fadeOut);
            }
        }        

        m_StartingTime = Time.time;
        m_EndingTime = m_StartingTime + UIController.Instance.UIScreenTransitionTime;
        
        gameObject.SetActive(true);    
                    
        cachedTransitionTimeInverse = 1.0f / UIController.Instance.UIScreenTransitionTime;  
    }

    void FixedUpdate()
    {
        // Progress is elapsed time times the cached inverse. With a 0.5 second transition, 0.25
        // seconds in gives t = 0.5 and alpha 0.5. Lerp clamps t, so alpha ends at exactly 1.
        t = (Time.time - m_StartingTime) * cachedTransitionTimeInverse;

        m_UIPanel.alpha = Mathf.Lerp(0.0f, 1.0f, t);
        
        if(t >= 1.0f)
        {
            Destroy(this);
        }
    }

    public void Skip()
    {
        m_UIPanel = GetComponent<UIPanel>();
        
        if(m_UIPanel != null)
        {
            m_UIPanel.alpha = 1.0f;
        }
        else
        {
            Debug.LogError("[UIScreenFadeIn] m_UIPanel is null");
        }

        Destroy(this);
    }
}
