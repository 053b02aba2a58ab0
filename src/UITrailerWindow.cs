/*
 * Serves as a named screen base whose virtual Open and Close toggle its own game object and log
 * the change.
 */
using UnityEngine;

public class UITrailerWindow : MonoBehaviour {
    
    public string windowName;

    private GameObject myGameObject;

    void Awake()
    {
        myGameObject = gameObject;
    }

    public virtual void Open()
    {
        Debug.Log("Open "+ windowName + " screen");

        // Open can run on an object that has never been active, before its Awake has run, so the
        // reference is filled here as well.
        if (myGameObject == null)
        {
            myGameObject = gameObject;
        }
        myGameObject.SetActive(true);
    }

    public virtual void Close()
    {
        Debug.Log("Close " + windowName + " screen");

        if (myGameObject == null)
        {
            myGameObject = gameObject;
        }
        myGameObject.SetActive(false);
    }


	
}
