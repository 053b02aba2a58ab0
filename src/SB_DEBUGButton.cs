/*
 * Logs a message when the C key is pressed, going through the same OnClick method a click would
 * call. CleanLocalizationFiles walks every UILocalize under UIRoot and adds to Results each object
 * whose key has no localized text.
 */
using UnityEngine;
using System.Collections.Generic;

public class SB_DEBUGButton : MonoBehaviour
{

    private int state = 0;
    
    public GameObject UIRoot;
    public OnlineButton button;

    public List<GameObject> Results;

    public string FacebookRequestId;
    public string TutorialKey;

    // Use this for initialization
	void Start () {
	
	}

    void OnClick()
    {
        Debug.Log("DEBUGBTN_CLICK");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            Debug.Log("C PRESSED");
            OnClick();
        }
    }

    void CleanLocalizationFiles()
    {
        if (UIRoot != null)
        {
            // Passing true includes inactive children, so keys on hidden panels are checked too.
            UILocalize[] loc = UIRoot.GetComponentsInChildren<UILocalize>(true);

            foreach(UILocalize local in loc)
            {
                // Missing and empty translations both count as errors. Results must be assigned
                // before this runs, since each failure is appended to it.
                if (string.IsNullOrEmpty(Localization.instance.Get(local.key)))
                {
                    Debug.LogError("Localization error with gameobject : " + local.gameObject.name + " and key : " + local.key);
                    Results.Add(local.gameObject);
                }               
            }
        }
    }

    
}
