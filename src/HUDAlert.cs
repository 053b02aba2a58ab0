/*
 * Shows a pop-up alert by playing a scale tween forward and hides it by playing the same tween in
 * reverse. The title and optional subtitle labels are filled either from localization keys or from
 * raw text. The public Show methods set the labels and colour first and then call the protected
 * ShowAlert, which marks the alert as showing and stamps the time. Update then counts the display
 * time and dismisses the alert once its lasting time plus its fade-in time has passed, and
 * DismissAlert can also be called from outside at any point.
 */
using UnityEngine;

public class HUDAlert : MonoBehaviour
{
    public float m_LastingTime = 2.0f;
    public float m_FadeInDuration = 0.5f;
    
    public float m_FadeOutDuration = 0.5f;
    public bool m_StaysUntilDismissed = false;

    public bool m_IsShowing = false;
    public bool VisibleInCompetition = false;

    float m_ShowTime = 0.0f;
    TweenScale m_FadeIn;
    float displayTime;
    UILabel m_TitleLabel;
    UILabel m_SubTitleLabel;
    UILocalize m_TitleKey;
    UILocalize m_SubTitleKey;

    private void Awake()
    {
        m_FadeIn = transform.GetComponent<TweenScale>();
        // The tween's length comes from m_FadeInDuration, and the tween stays disabled until
        // ShowAlert plays it.
        m_FadeIn.duration =m_FadeInDuration;
        m_FadeIn.enabled = false;

        // Set scale to 0
        transform.localScale = Vector3.zero;

        // Getting child label 
        m_TitleLabel = transform.Find("Labels/Label - Title").GetComponent<UILabel>();
        // The subtitle child is optional; when it is missing, both subtitle fields stay null and
        // every subtitle setter below skips it.
        if(transform.Find("Labels/Label - Subtitle")!=null)
            m_SubTitleLabel = transform.Find("Labels/Label - Subtitle").GetComponent<UILabel>();

        m_TitleKey = transform.Find("Labels/Label - Title").GetComponent<UILocalize>(); ;
        if (transform.Find("Labels/Label - Subtitle") != null)
            m_SubTitleKey = transform.Find("Labels/Label - Subtitle").GetComponent<UILocalize>();
        
        displayTime = 0.0f;
    }

    //-------------------------------------------------------------------

    // Appelé de l'extérieur pour montrer l'alerte
    public void ShowAlert(string titleKey, string subTitleKey, Color color)
    {
        SetTitleKey(titleKey);
        SetSubTitleKey(subTitleKey);
        SetLabelColors(color);

        ShowAlert();
    }

    public void ShowAlertIfPossible(string titleKey, string subTitleKey, Color color)
    {
        // An alert that is showing is replaced only once it has shown for one second. displayTime
        // grows only while an alert is showing and is reset to zero on show and dismiss.
        if (m_IsShowing && displayTime<1.0f)
        {
            return;
        }

        SetTitleKey(titleKey);
        SetSubTitleKey(subTitleKey);
        SetLabelColors(color);
        ShowAlert();
    }

    /// <summary>
    /// Puts the given strings straight into the labels instead of treating them as localization
    /// keys.
    /// </summary>
    public void ShowAlertDirectText(string titleKey, string subTitleKey, Color color)
    {
        SetTitleText(titleKey);
        SetSubTitleText(subTitleKey);
        SetLabelColors(color);

        ShowAlert();
    }

    //-------------------------------------------------------------------

    protected void ShowAlert()
    {
        m_FadeIn.Play(true);
        m_IsShowing = true;
        // Stamp read by Update: with the default 2.0 s lasting time and 0.5 s fade-in, an alert
        // shown at time 10 is dismissed on the first frame after 12.5.
        m_ShowTime = Time.time;
        // Reset so that ShowAlertIfPossible blocks replacement during the first second of this
        // alert.
        displayTime = 0.0f;
    }

    // Appelé de l'extérieur pour cacher l'alerte
    public void DismissAlert()
    {
        m_FadeIn.Play(false);
        m_IsShowing = false;
        displayTime = 0.0f;
    }

    //-------------------------------------------------------------------

    void Update()
    {
        if (m_IsShowing)
        {
            displayTime+=Time.deltaTime;
            // Adding the fade-in time makes the lasting time count from the end of the grow-in
            // tween.
            if (Time.time > m_ShowTime + m_LastingTime + m_FadeInDuration)
            {
                DismissAlert();
            }
        }
    }

    //-------------------------------------------------------------------

    protected void SetTitleKey(string key)
    {
        m_TitleKey.key = key;
        // Localize reads the key again and writes the translated text into the label on the same
        // object.
        m_TitleKey.Localize();
    }

    protected void SetSubTitleKey(string key)
    {
        if (m_SubTitleKey != null)
        {
            m_SubTitleKey.key = key;
            m_SubTitleKey.Localize();
        }
    }

    protected void SetTitleText(string txt)
    {
         m_TitleLabel.text = txt;
    }

    protected void SetSubTitleText(string txt)
    {
        if (m_SubTitleLabel != null)
        {
            m_SubTitleLabel.text = txt;
        }
    }

    protected void SetLabelColors(Color c)
    {
        m_TitleLabel.color = c;
        if (m_SubTitleLabel != null)
        {
            m_SubTitleLabel.color = c;
        }
    }
}
