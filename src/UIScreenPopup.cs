/*
 * One shared popup with three button slots. Each static Show method sets the title and message,
 * chooses the visible buttons, sets their label keys and stores their callbacks.
 * InvokeButtonAction pops the screen and then runs the callback of the given slot. The information
 * layout uses only the middle slot 2, and the confirmation layouts use slots 1 and 3. The Show
 * methods go through Instance, so Awake must have run first.
 */
using UnityEngine;

public class UIScreenPopup : UIScreen
{
    public static UIScreenPopup Instance;

    protected UILocalize m_TitleLocalize;
    protected UILocalize m_InfoLocalize;

    protected GameObject m_Button1;
    protected GameObject m_Button2;
    protected GameObject m_Button3;

    /// <summary>
    /// Callbacks stay stored until a later Show call overwrites their slot. For example, an
    /// information popup sets only m_Action2, so m_Action1 keeps its earlier value.
    /// </summary>
    protected System.Action m_Action1;
    protected System.Action m_Action2;
    protected System.Action m_Action3;

    void Awake()
    {
        Instance = this;
        m_InfoLocalize = transform.Find("Label - Pop Up Text").GetComponent<UILocalize>();
        m_TitleLocalize = transform.Find("Label - Pop Up Title").GetComponent<UILocalize>();
        m_Button1 = transform.Find("Buttons/Button - 1").gameObject;
        m_Button2 = transform.Find("Buttons/Button - 2").gameObject;
        m_Button3 = transform.Find("Buttons/Button - 3").gameObject;
    }

    /// <summary>
    /// Any number other than 1 or 2, such as 0 or 5, selects button 3.
    /// </summary>
    private void SetButtonTextKey(int buttonNumber, string text)
    {
        GameObject button;
        if(buttonNumber == 1)
        {
            button = m_Button1;
        }
        else if(buttonNumber == 2)
        {
            button = m_Button2;
        }
        else
        {
            button = m_Button3;
        }

        button.transform.Find("Label").GetComponent<UILocalize>().key = text;
        button.transform.Find("Label").GetComponent<UILocalize>().Localize();
    }

    public static void ShowPopupInformation(string titleKey, string messageKey, string buttonTextKey, System.Action actionButton = null)
    {
        UIController.Instance.ShowPopUp();

        Instance.m_Button1.SetActive(false);
        Instance.m_Button2.SetActive(true);
        Instance.m_Button3.SetActive(false);

        Instance.m_TitleLocalize.key = titleKey;
        Instance.m_TitleLocalize.Localize();
        // Turned back on because the custom message variant turns it off to write raw text.
        Instance.m_InfoLocalize.enabled = true;
        Instance.m_InfoLocalize.key = messageKey;
        Instance.m_InfoLocalize.Localize();

        Instance.SetButtonTextKey(2, buttonTextKey);
        // May be null. InvokeButtonAction checks for null, so the button then only closes the
        // popup.
        Instance.m_Action2 = actionButton;

    }

    public static void ShowPopupConfirmation(string titleKey, string messageKey, string leftText, System.Action leftAction, string rightText, System.Action RightAction)
    {
        UIController.Instance.ShowPopUp();

        Instance.m_Button1.SetActive(true);
        Instance.m_Button2.SetActive(false);
        Instance.m_Button3.SetActive(true);

        Instance.m_TitleLocalize.key = titleKey;
        Instance.m_TitleLocalize.Localize();

        Instance.m_InfoLocalize.enabled = true;
        Instance.m_InfoLocalize.key = messageKey;
        Instance.m_InfoLocalize.Localize();

        Instance.SetButtonTextKey(1, leftText);
        Instance.SetButtonTextKey(3, rightText);


        
        Instance.m_Action1 = leftAction;
        Instance.m_Action3 = RightAction;
    }

    public static void ShowPopupConfirmationCustomMessage(string titleKey, string message, string leftText, System.Action leftAction, string rightText, System.Action RightAction)
    {
        UIController.Instance.ShowPopUp();

        Instance.m_Button1.SetActive(true);
        Instance.m_Button2.SetActive(false);
        Instance.m_Button3.SetActive(true);

        // The message is literal text, not a key, so the localize component is turned off and the
        // label text is set directly.
        Instance.m_InfoLocalize.enabled = false;
        Instance.m_InfoLocalize.transform.GetComponent<UILabel>().text = message;

        Instance.m_TitleLocalize.key = titleKey;
        Instance.m_TitleLocalize.Localize();

        Instance.SetButtonTextKey(1, leftText);
        Instance.SetButtonTextKey(3, rightText);

        Instance.m_Action1 = leftAction;
        Instance.m_Action3 = RightAction;
    }

    /// <summary>
    /// The popup is popped before the callback runs, so a callback that opens another popup reuses
    /// this instance after it has closed. A number outside 1 to 3 only pops.
    /// </summary>
    public void InvokeButtonAction(int buttonNumber)
    {
        PopScreen();

        if(buttonNumber == 1)
        {
            if(m_Action1 != null)
            {
                m_Action1.Invoke();
            }
        }
        else if(buttonNumber == 2)
        {
            if(m_Action2 != null)
            {
                m_Action2.Invoke();
            }
        }
        else if(buttonNumber == 3)
        {
            if(m_Action3 != null)
            {
                m_Action3.Invoke();
            }
        }
    }
}
