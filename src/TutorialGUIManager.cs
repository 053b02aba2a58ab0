/*
 * Drives the two corner tutorial panels, each holding a localized label and an OK button, through
 * a static Instance that tutorial steps call. Awake looks up every widget by its child path and
 * hides both panels. ShowMessage and ShowOKButton then turn on one side, and they share one flag
 * that records which side was used last, so that a change of side first hides what is showing.
 */
using UnityEngine;

public class TutorialGUIManager : MonoBehaviour
{
    /// <summary>
    /// Shared by ShowMessage and ShowOKButton; false means the right side, which is what the
    /// one-argument overloads pass.
    /// </summary>
    private bool                            m_LastStepOnTheLeft;

    public static TutorialGUIManager        Instance;
    /// <summary>
    /// Any value set in the inspector is replaced in Awake by the child found at the fixed path.
    /// </summary>
    public UILocalize                       MessageLocalizeRight;
    public UILocalize                       MessageLocalizeLeft;
    public GameObject                       OKButtonRight;
    public GameObject                       OKButtonLeft;
    public GameObject                       PanelRight;
    public GameObject                       PanelLeft;



    /*
     * PUBLIC METHODS
     * */
    void Awake()
    {
        // Set in Awake, with the panels found, so that other components can use Instance during their own Start
        // and a tutorial can start from OnLevelWasLoaded, before any Start.
        Instance = this;

        MessageLocalizeRight = transform.Find("TOP RIGHT/Label - Text").GetComponent<UILocalize>();
        if (MessageLocalizeRight == null)
            Debug.LogError("[TutorialGUIManager] Error getting UILocalize component");

        MessageLocalizeLeft = transform.Find("TOP LEFT/Label - Text").GetComponent<UILocalize>();
        if (MessageLocalizeLeft == null)
            Debug.LogError("[TutorialGUIManager] Error getting UILocalize component");

        OKButtonRight = transform.Find("TOP RIGHT/Button - OK").gameObject;
        if (OKButtonRight == null)
            Debug.LogError("[TutorialGUIManager] Error Getting OK Button gameobject");

        OKButtonLeft = transform.Find("TOP LEFT/Button - OK").gameObject;
        if(OKButtonLeft == null)
            Debug.LogError("[TutorialGUIManager] Error Getting OK Button gameobject");


        PanelRight = transform.Find("TOP RIGHT").gameObject;
        PanelLeft = transform.Find("TOP LEFT").gameObject;


        PanelLeft.SetActive(false);
        PanelRight.SetActive(false);
	}

    
    public void ShowMessage(string key)
    {
        ShowMessage(key, false);
    }


    public void ShowMessage(string key, bool onTheLeft)
    {
        // Example: the previous step was on the right and this one is on the left, so both panels
        // are hidden and only the left one is turned back on. The right OK button keeps its own
        // active flag but is not drawn while its parent panel is inactive.
        if (m_LastStepOnTheLeft != onTheLeft)
        {
            HideMessage();
        }
        m_LastStepOnTheLeft = onTheLeft;

        if (onTheLeft)
        {
            PanelLeft.SetActive(true);
        }
        else
        {
            PanelRight.SetActive(true);
        }

        // Both labels get the key, so whichever panel is visible shows the same text.
        MessageLocalizeRight.key = key;
        MessageLocalizeRight.Localize();

        MessageLocalizeLeft.key = key;
        MessageLocalizeLeft.Localize();




    }

    public void HideMessage()
    {
        PanelLeft.SetActive(false);
        PanelRight.SetActive(false);
    }

    public void ShowOKButton()
    {
        ShowOKButton(false);
    }

    public void ShowOKButton(bool onTheLeft)
    {
        if (m_LastStepOnTheLeft != onTheLeft)
        {
            HideOKButton();
        }
        m_LastStepOnTheLeft = onTheLeft;

        if (onTheLeft)
        {
            OKButtonLeft.SetActive(true);
        }
        else
        {
            OKButtonRight.SetActive(true);
        }
    }

    public void HideOKButton()
    {
        OKButtonRight.SetActive(false);
        OKButtonLeft.SetActive(false);
    }
}
