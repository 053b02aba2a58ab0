/*
 * Pressing V asks AdManager to play a VidCoin video if one is available, going through the same
 * OnClick method a click would call. CleanLocalizationFiles walks every UILocalize under UIRoot
 * and records in Results each object whose key has no localized text.
 */
using UnityEngine;
using System.Collections.Generic;

public class SB_DEBUGButton1 : MonoBehaviour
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
        AdManager.Instance.PlayVideoFromVidCoinIfAvailable();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.V))
        {
            Debug.Log("V PRESSED");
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
                // Missing and empty translations both count as errors, and each one is appended to
                // Results, which must already exist.
                if (string.IsNullOrEmpty(Localization.instance.Get(local.key)))
                {
                    Debug.LogError("Localization error with gameobject : " + local.gameObject.name + " and key : " + local.key);
                    Results.Add(local.gameObject);
                }               
            }
        }
    }

    
}
