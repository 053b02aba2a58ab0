/*
 * Step that highlights one world map region, fetched from WorldMap by id on start, and accepts
 * only that region and its pin buttons.
 */
using UnityEngine;

public class TutorialStepWithRegionHighlight : TutorialStep
{
    public Enumerations.RegionID            RegionToHighlight;
    private RegionMap                       Region;


    public override void StartStep()
    {
        base.StartStep();

        // Without a WorldMap the step keeps the base message and OK button state but gets no
        // region highlight.
        if (WorldMap.Instance == null)
        {
            Debug.LogError("[TutorialStepWithRegionHighlight] Can't find the WorldMap instance.");
            return;
        }

        Region = WorldMap.Instance.GetRegionMapFromID(RegionToHighlight);

        Region.Highlight();

        // Overrides the base choice, so no OK button shows alongside a region highlight.
        TutorialGUIManager.Instance.HideOKButton();
    }

    public override void EndStep()
    {
        base.EndStep();

        Region.HideHighlight();
    }

    public override bool IsSimpleButtonActive(SimpleButton button)
    {
        if (Buttons.Contains(button))
        {
            return true;
        }

        return false;
    }

    public override bool IsRegionValid(RegionMap region)
    {
        Debug.LogWarning(" Comparing : " + Region.RegionUniqueID.ToString() + " with : " + region.RegionUniqueID.ToString());
        // Compares by reference with the region fetched in StartStep.
        if (region == Region)
        {
            return true;
        }

        return false;
    }

    public override bool IsWorldMapButtonActive(WorldMapButton button)
    {
        Debug.LogWarning("OVERRIDE");
        if(button == Region.RegionPin.GetPinButtonUnlocked())
        {
            return true;
        }
        // A locked pin also passes, with a warning.
        if (button == Region.RegionPin.GetPinButtonLocked())
        {
            Debug.LogWarning("[TutorialStepWithRegionHighlight] Warning : The region is locked for this User. The tutorial will most likely fail now.");
            return true;
        }

        return false;
    }
}
