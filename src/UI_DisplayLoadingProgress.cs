using UnityEngine;

/// <summary>
/// Writes BackgroundSceneLoader progress into a label while loading runs.
/// </summary>
public class UI_DisplayLoadingProgress : MonoBehaviour 
{
    protected UILabel m_Label;

    // Custom label handling : will override current label if true
    public bool m_OverrideDefaultText = false;
    public string m_TextBeforePercentage;
    public string m_TextAfterPercentage;

    // Use this for initialization
    void Start()
    {
        m_Label = transform.GetComponent<UILabel>();
        if (!m_Label)
        {
            Debug.LogError("[UI_DisplayLoadingProgress] Can't find the label to update");
        }
    }

    // Update is called once per frame
    void Update () 
    {
        // only update if loading is in progress
        if (BackgroundSceneLoader.Instance.IsLoading())
        {
            // Progress is taken as a 0–100 value, cut to an int.
            int percentage = (int)BackgroundSceneLoader.Instance.GetCurrentLoadingProgress();
            if(percentage == 100)
            {
                // At 100 the object is hidden, but this frame's label text is still written.
                gameObject.SetActive(false);
            }
            
            if (m_OverrideDefaultText)
            {
                m_Label.text = m_TextBeforePercentage + percentage + m_TextAfterPercentage;
            }
            else
            {
                // Using a hard-coded string here to circumvent localization dictionnary loading
                m_Label.text = "LOADING..." + percentage + "%";
            }
        }        
    }
}
