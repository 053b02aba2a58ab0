/*
 * Runs queued actions on the main thread from Update, plus one delayed action via
 * MonoBehaviour.Invoke; Instance holds whichever instance awoke last.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MainThreadCallbackCaller : MonoBehaviour {
    public static MainThreadCallbackCaller Instance;

    public Queue<Action> CallbackList = new Queue<Action>();
    private Action currentAction;
    private Action m_DelayedAction;

    void Awake() {
        Instance = this;
    }
	
    // Update is called once per frame
    void Update() {
        // Only one action is dequeued per frame, so five queued actions take five frames.
        if (CallbackList.Count != 0) {
            currentAction = CallbackList.Dequeue();
            if ( currentAction != null ) {
                currentAction.Invoke();
            }
        }
    }

    void OnLevelWasLoaded() {
        CallbackList.Clear();
    }

    public void DelayAction(Action action, float delay) {
        // A later call overwrites the stored action, so the first pending Invoke to fire runs the
        // newest action and later ones find null.
        m_DelayedAction = action;
        Invoke("DelayActionDelegate", delay);
    }

    void DelayActionDelegate() {
        if ( m_DelayedAction != null ) {
            m_DelayedAction.Invoke();
            m_DelayedAction = null;
        }
    }
}
