/*
 * Base button: on Awake each instance takes a number from a static counter and finds the UIScreen
 * it sits under. A click is honoured only when IsActive allows it and at most one touch is down.
 * It then advances the tutorial if one is running, plays a sound unless Mute is set, and calls
 * Action, which subclasses override. IsActive defers to TutorialManager during a tutorial and
 * otherwise requires the UIController's current screen to be this button's parent screen.
 */
using UnityEngine;

public class SimpleButton : MonoBehaviour 
{
    private float LastClickTime;

	// System Variables
	protected int m_ParentScreenID;
	protected UIScreen m_ParentScreen;
	protected int m_ButtonID;

	// User variables
    public bool Mute = false;
    public AudioClip OverrideDefaultSound;

    // Static Counters :
    protected static int s_ButtonNumber = 0;

    // INITIALIZATION :
    #region INIT
    private void Awake()
    {
        SetButtonID();

        m_ParentScreen = GetParentScreen();
		m_ParentScreenID = GetParentScreenID();
    }

    private void SetButtonID()
    {
        // The counter is static and shared by every SimpleButton and subclass, so IDs follow Awake
        // order: the first button gets 0, the next 1, and so on.
        m_ButtonID = s_ButtonNumber;
        s_ButtonNumber++;
    }

    private int GetParentScreenID()
    {
        UIScreen screen;

        // The bool cast uses Unity's object test, so a destroyed screen counts as absent and a
        // fresh search runs.
        if ((bool)m_ParentScreen)
        {
            screen = m_ParentScreen;
        }
        else
        {
            screen = GetParentScreen();
        }

        return screen.ScreenID;
    }

    protected UIScreen GetParentScreen()
    {
        if (m_ParentScreen == null)
        {
            Transform tmp_Parent = transform;
            UIScreen tmp_ParentScreen = null;

            // The button must sit under a UIScreen. The walk checks this object first, then each
            // parent in turn, and stops only when it finds one.
            while (tmp_ParentScreen == null)
            {
                if (tmp_Parent.GetComponent<UIScreen>() != null)
                {
                    tmp_ParentScreen = tmp_Parent.GetComponent<UIScreen>();
                }
                else
                {
                    tmp_Parent = tmp_Parent.parent;
                }
            }

            m_ParentScreen = tmp_ParentScreen;
        }

        return m_ParentScreen;
    }

    #endregion

    
	
	// FUNCTIONS :
    #region FUNCTIONS
	public virtual bool IsActive()
    {
        if (TutorialManager.InTutorial())
        {
            return TutorialManager.IsSimpleButtonActive(this);
        }
        
        // Failsafe that happens when testing prefabs as standalone scenes (no UIController)

        if (Singleton<UIController>.Instance == null)
        {
            return true;
        }

        // Having no current screen also lets every button act.
        if (Singleton<UIController>.Instance.GetCurrentScreen() == null)
        {
            return true;
        }
        
        // Outside these fallbacks, only buttons belonging to the screen that is currently shown
        // respond.
        if (Singleton<UIController>.Instance.GetCurrentScreen().Equals(GetParentScreen()))
        {
            return true;
        }

        return false;
    }

	protected virtual void OnClick()
	{
		// Click events part of the tutorial should advance on click.
		if (IsActive() && (Input.touchCount==0 || Input.touchCount==1))
		{          
            // The tutorial step advances before the sound plays and before Action runs.
            if( TutorialManager.InTutorial() )
            {
                TutorialManager.TutorialNextStep();
            }
            
            if ( !Mute )
            {
                // OverrideDefaultSound replaces the default sound, while Mute suppresses either
                // one.
                if( OverrideDefaultSound != null )
                {
                    SoundManager.Instance.Play(OverrideDefaultSound);
                }
                else
                {
				    SoundManager.Instance.Play(SoundManager.Instance.SimpleButtonDefaultSound);  
                }
            }

			// ACTION :
			Action();
        }
	}
	
	protected virtual void OnDoubleClick()
    {
        // Cancels any Action scheduled with Invoke on this component; nothing in this class
        // schedules one itself.
        CancelInvoke("Action");
    }
    
    // This action should be triggered after double click timer ends or cancels.
    protected virtual void Action()
    {
        Debug.Log("VIRTUAL ACTION ( Did you forget to override this function ? )");
    }
	
	protected virtual void PopScreen()
	{
		// Relies on m_ParentScreen having been found by Awake or by GetParentScreen.
		m_ParentScreen.PopScreen();
	}

    #endregion


}
