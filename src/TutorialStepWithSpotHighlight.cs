/*
 * Tutorial step that highlights the world-map spot whose ID is SpotIdToHighlight, hides the OK
 * button, and accepts only that spot in IsSpotValid until EndStep removes the highlight.
 */
using UnityEngine;

public class TutorialStepWithSpotHighlight : TutorialStep
{
	public int SpotIdToHighlight;
	private Spot Spot;
	
	public TutorialStepWithSpotHighlight ()
	{
	}
	
	public override void StartStep ()
	{
		base.StartStep();
		
		// Without a WorldMap, Spot stays unset and the OK button stays visible.
		if(WorldMap.Instance == null)
		{
			Debug.LogError("[TutorialStepWithRegionHighlight] Can't find the WorldMap instance.");
			return;	
		}
		
		Spot = WorldMap.Instance.GetSpotFromID(SpotIdToHighlight);
		Spot.Highlight();
		
		TutorialGUIManager.Instance.HideOKButton();
	}
	
	public override void EndStep ()
	{
		base.EndStep();
		Spot.HideHighlight();
	}
	
	override public bool IsSpotValid(Spot spot)
	{
		//test for the current spot, return the value
		if(spot == Spot)
		{
			return true;	
		}
		return false;
	}
}
