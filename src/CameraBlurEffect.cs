/*
 * Fades the alpha of this object's MeshRenderer material toward 1 or 0, keeping its colour white,
 * over half of the UI controller's screen transition time. DisplayBlur and HideBlur set the
 * direction and restart the timers, and Update recomputes the progress every frame. The static
 * Instance lets other scripts reach the component that woke last. FromZeroToOne starts false, so
 * after Start the material fades toward alpha 0 until DisplayBlur is called.
 */
using UnityEngine;

public class CameraBlurEffect : MonoBehaviour
{
    public static CameraBlurEffect Instance;
    
    private Material m_BackgroundMaterial;
    
    // Screen transition settings
    private float m_StartingTime;
    private float m_EndingTime;
    /// <summary>
    /// Turns elapsed seconds into fade progress: a transition time of 1 s gives a half of 0.5 s and
    /// an inverse of 2.
    /// </summary>
    private float cachedTransitionTimeInverse;
    
    // Activated on Transition mode, meaning it's transitioning to being active or false
    private bool FromZeroToOne;
    private float startingAlpha;
    private float t;
    
    void Awake()
    {
        Instance = this;
    }
    
    // Use this for initialization
    void Start()
    {
        m_BackgroundMaterial = GetComponent<MeshRenderer>().material;
        
        InitTimers();
        
        if (m_BackgroundMaterial == null)
        {
            Debug.LogError("[CameraBlurEffect] Error getting blur effect material");
        }
    }
    
    private void InitTimers()
    {
        m_StartingTime = Time.time;
        m_EndingTime = m_StartingTime + (Singleton<UIController>.Instance.UIScreenTransitionTime / 2.0f);
        gameObject.SetActive(true);
        cachedTransitionTimeInverse = (1.0f/ (Singleton<UIController>.Instance.UIScreenTransitionTime / 2.0f));
        startingAlpha = m_BackgroundMaterial.color.a;
    }
    
    // Update is called once per frame
    void Update()
    {
            // t is not clamped here and keeps growing, but Mathf.Lerp clamps it to 0..1, so once
            // the fade is done the alpha stays at its target.
            t = (Time.time - m_StartingTime) * cachedTransitionTimeInverse;
            
            if (FromZeroToOne)
            {
                m_BackgroundMaterial.color = new Color(1, 1, 1, Mathf.Lerp(startingAlpha, 1, t));
            }
            else
            {
                m_BackgroundMaterial.color = new Color(1, 1, 1, Mathf.Lerp(startingAlpha, 0, t));
            }
    }
    
    public void DisplayBlur()
    {
        FromZeroToOne = true;
        InitTimers();
    }
    
    public void HideBlur()
    {
        FromZeroToOne = false;
        InitTimers();
    }
    
    public void DisplayBlurInstantly()
    {
        DisplayBlur();
        // Moves the start 5 s into the past so the next Update already sees t past 1. With a 1 s
        // transition, t = 5 × 2 = 10, and the alpha lands on 1 at once.
        m_StartingTime -= 5;
    }
}
