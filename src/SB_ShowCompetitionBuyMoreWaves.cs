/*
 * Defines a SimpleButton subclass with its own override of Action.
 */
using UnityEngine;

public class SB_ShowCompetitionBuyMoreWaves : SimpleButton {

	protected override void Action()
	{
		Debug.LogError("NOT IMPLEMENTED");
	}

}
