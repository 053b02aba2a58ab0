/*
 * Moves the camera forward: to the next spot inside a region map, and otherwise to the next
 * region.
 */
using UnityEngine;

public class SB_NextButton : SimpleButton {

	protected override void Action(){

		Debug.Log("UICameraAnimator In Region Map : " + UICameraAnimator.Instance.InRegionMap);

		if(UICameraAnimator.Instance.InRegionMap)
			UICameraAnimator.Instance.GoToNextSpot();
		else
			UICameraAnimator.Instance.GoToNextRegion();
	}
}
