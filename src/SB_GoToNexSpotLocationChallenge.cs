/*
 * Closes the current screen, moves the game manager on to the next spot and clears gameplay data,
 * then starts tutorial sequences picked by region and by which spots are unlocked. The space key
 * runs the same action while the button is active.
 */
using UnityEngine;

public class SB_GoToNexSpotLocationChallenge : SimpleButton {

	private void Update(){
		// GetKeyDown is true only on the frame the key goes down, so one press runs Action once.
		if(IsActive() && Input.GetKeyDown(KeyCode.Space)){
			Action();
		}
	}

    protected override void Action()
    {
        PopScreen();
		Singleton<GameManager>.Instance.ShowNextSpot();
		Singleton<GameManager>.Instance.ClearDataFromGameplay();

		if(Singleton<GameManager>.Instance.CurrentRegionMap.RegionUniqueID == Enumerations.RegionID.r03_usa_norcal){
			if(Singleton<GameManager>.Instance.UserProfile.IsSpotUnlocked(200)){
				TutorialManager.StartTutorialSequence("worldmap_trick");
			}
		}else if(Singleton<GameManager>.Instance.CurrentRegionMap.RegionUniqueID == Enumerations.RegionID.r02_caribbean){
			if(Singleton<GameManager>.Instance.UserProfile.IsSpotUnlocked(115)){
				TutorialManager.StartTutorialSequence("region_boss");
			}
		}else if(Singleton<GameManager>.Instance.CurrentRegionMap.RegionUniqueID == Enumerations.RegionID.r01_usa_eastcoast){
			if(Singleton<GameManager>.Instance.UserProfile.IsSpotUnlocked(6)){
				TutorialManager.StartTutorialSequence("region_shop");
			}

			// This check is independent of the spot 6 check, so with both spots unlocked both
			// sequences are started, one after the other.
			if(Singleton<GameManager>.Instance.UserProfile.IsSpotUnlocked(14)){
				TutorialManager.StartTutorialSequence("region_lastspot");
			}
		}

		// This applies in every region and runs after any region tutorial has been started.
		if(LifeManager.Instance.CurrentLives < 20){
			TutorialManager.StartTutorialSequence("region_lives");
		}
	}
}
