/*
 * Moves the tricks screen selection to the previous trick.
 */
using UnityEngine;

public class SB_SelectPreviousTrick : SimpleButton {


	protected override void Action()
	{
		UIScreenTricks.Instance.SelectPreviousTrick();
	}
}
