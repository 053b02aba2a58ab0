/*
 * Always reports itself active, and pressing it only writes a debug log line.
 */
using UnityEngine;

public class SB_NextTutorialStep : SimpleButton {

    public override bool IsActive()
    {
		return true;
    }

    protected override void Action()
    {
		Debug.Log("Clicked the tutorial button");
	}
}
