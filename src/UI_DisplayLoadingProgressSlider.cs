/*
 * While the background loader is loading, maps its 0 to 100 progress onto the slider's 0 to 1
 * value, so 40 gives 0.4.
 */
using UnityEngine;

public class UI_DisplayLoadingProgressSlider : MonoBehaviour
{
    protected UISlider m_ProgressionSlider;

    void Awake()
    {
        m_ProgressionSlider = transform.GetComponent<UISlider>();
    }

    void Update()
    {
        // only update if loading is in progress
        if (BackgroundSceneLoader.Instance.IsLoading())
        {
            m_ProgressionSlider.sliderValue = BackgroundSceneLoader.Instance.GetCurrentLoadingProgress() / 100.0f;
        }
    }
}
