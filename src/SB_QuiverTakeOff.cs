/*
 * Takes off the selected quiver product; unlike equipping, no save follows.
 */
using UnityEngine;

public class SB_QuiverTakeOff : SpecialButton {

	protected override void Action()
	{
		QuiverManager.Instance.TakeOffSelectedProduct();
	}
}
