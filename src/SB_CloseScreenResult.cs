/*
 * Closes a result screen: it clears gameplay data, pops the screen and shows the region back
 * button, then starts tutorials depending on the region and which spots are unlocked.
 */
using UnityEngine;

public class SB_CloseScreenResult : SimpleButton {

    void Start()
    {
        SetSizeForCurrentDevice ();
    }

    void SetSizeForCurrentDevice()
    {
        if (Application.isWebPlayer || Application.isEditor) {
            transform.localScale = new Vector3 (1f, 1f, 1f);
        }
        else 
        {
            transform.localScale = new Vector3 (2f, 2f, 2f);
        }
    }

    protected override void Action()
    {
        GameManager.Instance.ClearDataFromGameplay ();
        PopScreen ();
        UIController.Instance.ShowRegionBackButton ();

        // region_newspot starts after a successful last spot, and a region-specific tutorial below
        // may start as well.
        if (GameManager.Instance.LastSpotSuccess)
            TutorialManager.StartTutorialSequence ("region_newspot");

        // Each region checks one spot id: 200 for r03_usa_norcal, 115 for r02_caribbean and 14 for
        // r01_usa_eastcoast; other regions start no tutorial here.
        if (GameManager.Instance.CurrentRegionMap.RegionUniqueID == Enumerations.RegionID.r03_usa_norcal) {
            if(GameManager.Instance.UserProfile.IsSpotUnlocked(200))
               TutorialManager.StartTutorialSequence("worldmap_trick");
        }
        else if (GameManager.Instance.CurrentRegionMap.RegionUniqueID == Enumerations.RegionID.r02_caribbean) {
            if (GameManager.Instance.UserProfile.IsSpotUnlocked(115)) {
                TutorialManager.StartTutorialSequence ("region_boss");
            }
        }
        else if (GameManager.Instance.CurrentRegionMap.RegionUniqueID == Enumerations.RegionID.r01_usa_eastcoast) {
            if (GameManager.Instance.UserProfile.IsSpotUnlocked(14)) {
                TutorialManager.StartTutorialSequence ("region_lastspot");
            }
        }

    }
}
