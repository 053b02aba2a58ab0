/*
 * Provides a single on-screen log panel, reached through a lazily resolved Instance, that shows
 * text in a label and hides when Space is pressed.
 */
using UnityEngine;


public class UILogScreen : MonoBehaviour {

    private static UILogScreen mInstance;

    public GameObject myGameObject;

    public UILabel logLabel;

    public static UILogScreen Instance
    {
        get
        {
            if (mInstance == null)
            {

                // FindObjectOfType skips inactive objects, and Awake hides this panel, so a hidden
                // panel is usually found through UISceneController's logScreen field instead.
                mInstance = (UILogScreen)FindObjectOfType(typeof(UILogScreen));
                if (mInstance == null)
                {
                    mInstance = UISceneController.Instance.logScreen;
                    if (mInstance == null)
                    {
                        Debug.LogError("[UILogScreen] - NULL, did you miss create me in the heirarchy ? Trailer Mode ?");
                        Debug.LogError("[UILogScreen] - Add a UI log Screen Component and link a Label ");
                    }
                }
            }

            return mInstance;

        }

    }

    void Awake()
    {
        if (myGameObject == null)
        {
            myGameObject = gameObject;
        }
        // The panel starts hidden; Show both activates it and sets the text.
        Hide();
    }

    public void Log(string text)
    {
        if (logLabel == null)
        {
            Debug.Log("LOG NULL");
            return;
        }
        // Replaces the label's text instead of appending to it.
        logLabel.text = text;
    }

    public void Show(string text)
    {
        myGameObject.SetActive(true);
        Log(text);
    }

    public void Hide()
    {
        myGameObject.SetActive(false);
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Hide();
        }
    }
}
