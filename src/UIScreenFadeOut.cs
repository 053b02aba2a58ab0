/*
 * Fades the UIPanel on this GameObject from opaque to transparent over UIController's transition
 * time, then deactivates the object and removes itself. A SelfDestroy call scheduled at twice the
 * transition time removes the component if the fade has not finished by then. OnDisable also
 * removes it whenever the object is turned off.
 */
using UnityEngine;

public class UIScreenFadeOut : MonoBehaviour
{	
	private UIPanel m_UIPanel;
    private float   m_StartingTime;
    private float   m_EndingTime;
    private float   cachedTransitionTimeInverse;

    private UIScreenFadeOut Self;
    private float   t;

    void Start()
    {
        m_UIPanel = GetComponent<UIPanel>();
        if(m_UIPanel == null)
        {
            Debug.LogError("[UIScreenFadeOut] Can't find UIPanel. Skipping Fade Out");
            Skip();
            Destroy(this);
        }

        Self = this;
           
        m_StartingTime = Time.time;
        m_EndingTime = m_StartingTime + UIController.Instance.UIScreenTransitionTime;
        
        gameObject.SetActive(true);  
                
        cachedTransitionTimeInverse = 1.0f / UIController.Instance.UIScreenTransitionTime;      
        
        Invoke("SelfDestroy", UIController.Instance.UIScreenTransitionTime*2);
    }

    void FixedUpdate()
    {
        t = (Time.time - m_StartingTime) * cachedTransitionTimeInverse;
        
        if(m_UIPanel != null)
        {
            m_UIPanel.alpha = Mathf.Lerp(1.0f, 0.0f, t);
        }

        // Lerp clamps t to 1, so alpha reaches exactly 0 once the transition time has passed.
        if(m_UIPanel.alpha == 0.0f)
        {
            gameObject.SetActive(false);
            Destroy(this);
        }
    }

    // Failsafe
    void OnDisable()
    {
        Destroy(this);
    }    
    
    public void SelfDestroy()
    {
        Destroy(Self);
    }

    public void Skip()
    {
        if(m_UIPanel != null)
        {
            m_UIPanel.alpha = 0.0f;
        }
        
        // Deactivating also triggers OnDisable, which destroys the component.
        gameObject.SetActive(false);

        Destroy(this);
    }
}
