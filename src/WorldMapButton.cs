using UnityEngine;

/*
    Simple class to handle all the functionality of the world map button and prevent 
    having a lot of repeated code.

    This base class contains the common functionality among buttons: 
        The mini screen will automatically be fetched and the button will automatically
    check if it's parent screen is the current screen, if not, the button will not be active.
    
        You can override 'IsActive();' to change this behaviour and thus create different 
    functionality with each button. Make sure to call this function on all your button 
    events so you don't break the button. (Ex. OnClick, OnDrag, OnHover, OnDoubleClick)
*/
public class WorldMapButton : MonoBehaviour
{
    private float LastClickTime;
    protected int m_ParentScreenID;
    protected UIScreen m_ParentScreen;
    /// <summary>
    /// Shared by all buttons. Each Awake takes the next number, so IDs follow Awake order and are
    /// not reused during a run.
    /// </summary>
    protected static int s_ButtonNumber;
    protected int m_ButtonID;
    private float LastDragEvent;
    public static float DoubleClickDelay = 0.25f;
    public static float DragEventDelay = 0.3f;

    void Awake()
    {
        SetButtonID();
        m_ParentScreen = GetParentScreen();
        m_ParentScreenID = GetParentScreenID();
    }

    private void SetButtonID()
    {
        m_ButtonID = s_ButtonNumber;
        s_ButtonNumber++;
    }

    private int GetParentScreenID()
    {
        UIScreen parentScreen;
        // Uses Unity's bool conversion, so a destroyed screen counts as missing and is looked up
        // again.
        if (m_ParentScreen)
            parentScreen = m_ParentScreen;
        else
            parentScreen = GetParentScreen();

        return parentScreen.ScreenID;
    }

    /// <summary>
    /// Walks up from this transform, itself included, to the nearest UIScreen and caches it. If no
    /// ancestor has one, the transform becomes null and the loop throws.
    /// </summary>
    private UIScreen GetParentScreen()
    {
        if (m_ParentScreen == null)
        {
            Transform parentScreenTransform = transform;
            UIScreen parentScreen = null;
            while (parentScreen == null)
            {
                if (parentScreenTransform.GetComponent<UIScreen>() != null)
                {
                    parentScreen = parentScreenTransform.GetComponent<UIScreen>();
                }
                else
                {
                    parentScreenTransform = parentScreenTransform.parent;
                }
            }

            m_ParentScreen = parentScreen;
        }

        return m_ParentScreen;
    }

    public virtual bool IsActive()
    {
        // During the tutorial, the tutorial alone decides. Its answer overrides the current-screen
        // check.
        if (TutorialManager.InTutorial())
        {
            return TutorialManager.IsWorldMapButtonActive(this);
        }

        if (Singleton<UIController>.Instance == null)
            return true;

        if (Singleton<UIController>.Instance.GetCurrentScreen() == null)
        {
            Debug.Log("[SimpleButton] ACTIVE : No Main Screen");
            return true;
        }

        if (Singleton<UIController>.Instance.GetCurrentScreen().Equals(GetParentScreen()))
        {
            Debug.Log("[SimpleButton] ACTIVE : Current Main Screen is Parent Screen");
            return true;
        }

        Debug.Log("[SimpleButton] INACTIVE : Current Main Screen : " + Singleton<UIController>.Instance.GetCurrentScreen().name + " different  from parent : " + GetParentScreen().name);
        return false;
    }

    protected virtual void OnClick()
    {
        if (IsActive())
        {
            // Gestures with two or more touches never trigger the action.
            if (Input.touchCount == 0 || Input.touchCount == 1)
            {
                // Drops clicks that come within DragEventDelay (0.3 s) of the last drag, such as
                // the release at the end of a drag.
                if (Time.time > LastDragEvent + DragEventDelay)
                {
                    // Delayed by DoubleClickDelay so a double click can cancel it. For example, a
                    // click at t=10.0 fires at 10.25 unless a double click arrives first.
                    Invoke("Action", DoubleClickDelay);
                }
            }
        }
    }

    protected virtual void OnDoubleClick()
    {
        // Cancels every pending Action call on this behaviour.
        CancelInvoke("Action");
    }

    protected virtual void Action()
    {
        Debug.Log("VIRTUAL ACTION ( Did you forget to override this function ? )");
    }
    
    protected virtual void PopScreen()
    {
        m_ParentScreen.PopScreen();
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        // Stamped on every drag event, so the 0.3 s window counts from the last movement.
        LastDragEvent = Time.time;
    }
}
