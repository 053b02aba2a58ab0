/*
 * Defines a SimpleButton subclass with its own override of Action.
 */
using UnityEngine;

public class SB_ShowCompetitionTimerAccelerator : SimpleButton {

	protected override void Action()
	{
		Debug.LogError("NOT IMPLEMENTED");
	}

}
