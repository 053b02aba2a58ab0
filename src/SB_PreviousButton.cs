/*
 * Moves the camera back: to the previous spot inside a region map, and otherwise to the previous
 * region.
 */
using UnityEngine;

public class SB_PreviousButton : SimpleButton {

	protected override void Action(){
		if(UICameraAnimator.Instance.InRegionMap)
			UICameraAnimator.Instance.GoToPreviousSpot();
		else
			UICameraAnimator.Instance.GoToPreviousRegion();
	}
}
