using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Screen that displays in-game tutorial
/// </summary>
public class UIScreenTutorial : UIScreen
{
    public static UIScreenTutorial Instance;
    
	/// <summary>
	/// The localization of the text in top
	/// </summary>
    protected UILocalize m_TutorialText;
    
	/// <summary>
	/// The localization of the text within the button bottom
	/// </summary>
    protected UILocalize m_TutorialButton;

	/// <summary>
	/// Current tutorial key this panel should display if we only have in input pop one key
	/// </summary>
    protected string m_CurrentTutorialKey;
    
	/// <summary>
	/// Represent the DIFFERENT KEYS USED For Managing the next button
	/// </summary>
    protected Queue<string> m_RemainingTutorials;
    
	/// <summary>
	/// The action to invoke on the tutorial after display
	/// </summary>
    protected Action m_ButtonAction;
    
    /// <summary>
    /// Is the game paused when a tutorial is displayed
    /// </summary>
    protected bool m_PauseGameplay;


    void Awake()
    {

        Instance = this;

        m_TutorialText = transform.Find("Label - Tutorial Text").GetComponent<UILocalize>();
        
        m_TutorialButton = transform.Find("Button - OK/Label").GetComponent<UILocalize>();

        // The tutorial screen starts hidden. It is shown only by PushScreen when a tutorial that
        // has not been read is displayed.
        gameObject.SetActive(false);
    }
       
     /// <summary>
    /// Displays a specific Tutorial
    /// </summary>
    /// <param name="tutoKey">The Tutorial's localized tutorial key</param>
    public void ShowTutorial(String tutoKey)
    {
        ShowTutorial(false, tutoKey);
    }

    public void ShowTutorial(bool pauseGameplay, String tutoKey)
    {
        // The pause flag is only ever set here, never cleared. An earlier request to pause stays
        // in force until it is reset.
        if (pauseGameplay) m_PauseGameplay = true;

        m_TutorialButton.key = "OK";
        m_CurrentTutorialKey = tutoKey;
        m_TutorialButton.Localize();
        
        // Update the colorTutorial
        m_TutorialText.key = m_CurrentTutorialKey;
        m_TutorialText.Localize();

        
        // Tutorials that were already read, or all of them when HideTutorials is on, are skipped.
        // A pending pause is lifted and nothing is pushed.
        if (GameManager.Instance.UserProfile.IsTutorialRead(tutoKey) || UIController.Instance.HideTutorials)
        {
            if (m_PauseGameplay) YREngineController.Instance.PlayEngine();
            m_PauseGameplay = false;
            return;
        }

        if (m_PauseGameplay) YREngineController.Instance.PauseEngine();
        
        // The tutorial is marked read as soon as it is shown, before the player confirms it.
        MarkAsRead();
        PushScreen();
        
    }

    // Method overload
    public void ShowTutorials(string k1, string k2)
    {
        ShowTutorials(false, k1, k2);
    }

    public void ShowTutorials(bool pauseGameplay, string k1, string k2)
    {
        Queue<string> tutoKeys = new Queue<string>();
        tutoKeys.Enqueue(k1);
        tutoKeys.Enqueue(k2);

        ShowTutorials(pauseGameplay, tutoKeys);
    }

    // Method overload
    public void ShowTutorials(string k1, string k2, string k3)
    {
        ShowTutorials(false, k1, k2, k3);
    }

    public void ShowTutorials(bool pauseGameplay, string k1, string k2, string k3)
    {
        Queue<string> tutoKeys = new Queue<string>();
        tutoKeys.Enqueue(k1);
        tutoKeys.Enqueue(k2);
        tutoKeys.Enqueue(k3);

        ShowTutorials(pauseGameplay, tutoKeys);
    }

    // Method overload
    public void ShowTutorials(string k1, string k2, string k3, string k4)
    {
        ShowTutorials(false, k1, k2, k3, k4);
    }

    public void ShowTutorials(bool pauseGameplay, string k1, string k2, string k3, string k4)
    {
        Queue<string> tutoKeys = new Queue<string>();
        tutoKeys.Enqueue(k1);
        tutoKeys.Enqueue(k2);
        tutoKeys.Enqueue(k3);
        tutoKeys.Enqueue(k4);

        ShowTutorials(pauseGameplay, tutoKeys);
    }


    public void ShowTutorials(Queue<string> tutoKeys)
    {
        ShowTutorials(false, tutoKeys);
    }
    public void ShowTutorials(bool pauseGameplay, Queue<string> tutoKeys)
    {

        if (pauseGameplay) m_PauseGameplay = true;
        

        // The caller's queue is kept and drained in place. An empty queue makes Dequeue throw.
        m_RemainingTutorials = tutoKeys;
        ShowNextTutorial();
    }


    protected void ShowNextTutorial()
    {
        string tutoToDisplay = m_RemainingTutorials.Dequeue();
        
        m_CurrentTutorialKey = tutoToDisplay;
        
        // Here are the localized text showing on the screen
        m_TutorialButton.key = "NEXT";
        m_TutorialText.key = m_CurrentTutorialKey;
        m_TutorialButton.Localize();
        m_TutorialText.Localize();


        // If any tutorial in the chain was already read, the rest of the queue is dropped and the
        // pause set for it is lifted.
        if (GameManager.Instance.UserProfile.IsTutorialRead(m_CurrentTutorialKey) || UIController.Instance.HideTutorials)
        {
            m_RemainingTutorials.Clear();
            PopScreen();
            if (m_PauseGameplay)
            {
                m_PauseGameplay = false;
                YREngineController.Instance.PlayEngine();
            }
            return;
        }


        if (m_PauseGameplay) YREngineController.Instance.PauseEngine();

        MarkAsRead();
        PushScreen();
    }

    public void InvokeAction()
    {
        
        // Hide current tutorial
        PopScreen();
        
        // Check if there are tutorials remaining to be displayed
        if (m_RemainingTutorials == null || m_RemainingTutorials.Count == 0)
        {
            Debug.Log("Last Tutorial clicked");
            
            if (m_PauseGameplay)
            {
                m_PauseGameplay = false;

                YREngineController.Instance.PlayEngine();
            }
        }
        else if (m_RemainingTutorials.Count == 1)
        {
            Debug.Log("One tutorial remaining");
            
            // display the last element of the queue

            ShowTutorial(m_RemainingTutorials.Dequeue());
        }
        else
        {
            Debug.Log("Multiple Tutorials remaining");
            ShowNextTutorial();
        }
    }

    public void MarkAsRead()
    {
        GameManager.Instance.UserProfile.FinishTutorial(m_CurrentTutorialKey);
    }

    public override bool IsPopUp()
    {
        return true;
    }

}
