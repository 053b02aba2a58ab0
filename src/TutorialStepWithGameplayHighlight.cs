/*
 * Step that also highlights one element through DeepLinkManager on start and removes that
 * highlight on end, after handling the base step's own highlights.
 */
using UnityEngine;

public class TutorialStepWithGameplayHighlight : TutorialStep
{
    public DeepLinkHighlight.Element        ButtonToHighlight;


    public override void StartStep()
    {
        base.StartStep();
        DeepLinkManager.ShowHighlightsForElement(ButtonToHighlight);

    }
    public override void EndStep()
    {
        base.EndStep();
        DeepLinkManager.HideHighlightsForElement(ButtonToHighlight);

        
    }



    public virtual bool IsSimpleButtonActive(SimpleButton button)
    {
        return false;
    }

}
