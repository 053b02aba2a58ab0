/*
 * Tutorial step that shows the deep-link highlights on ButtonToHighlight while the step runs and
 * hides them when it ends; IsSimpleButtonActive returns false for every button.
 */
using UnityEngine;

public class TutorialStepWithShopHighlight : TutorialStep
{
	public DeepLinkHighlight.Element ButtonToHighlight;
	
	public TutorialStepWithShopHighlight()
	{
	}
	
	
	public override void StartStep ()
	{
		base.StartStep ();
		DeepLinkManager.ShowHighlightsForElement(ButtonToHighlight);
	}
	
	public override void EndStep ()
	{
		base.EndStep();
		DeepLinkManager.HideHighlightsForElement(ButtonToHighlight);
	}

	virtual public bool IsSimpleButtonActive(SimpleButton button)
	{
		return false;	
	}
}
