/*
 * Runs the tutorial screen's current action on a press, or when space goes down while the button
 * is active.
 */
using UnityEngine;

public class SB_TutorialButton : SimpleButton {

	void Update(){
		if(IsActive() && Input.GetKeyDown(KeyCode.Space)){
			Action();
		}
	}

    protected override void Action()
    {
		UIScreenTutorial.Instance.InvokeAction();
	}
}
