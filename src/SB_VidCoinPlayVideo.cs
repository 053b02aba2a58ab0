/*
 * Shows one of two backgrounds for a VidCoin rewarded video. Only on Android, and only with a
 * video available for the placement, does the active background show and a press play the ad.
 * Otherwise the inactive background shows and a press opens a no-video popup.
 */
using UnityEngine;

public class SB_VidCoinPlayVideo : OnlineButton {

	private GameObject ActiveButtonBackground;
	private GameObject InactiveButtonBackground;

	private string usedPlacement;

	private const string BodyboardTest = "YOUR_VIDCOIN_BODYBOARD_TEST_PLACEMENT";
	private const string BodyboardProd = "YOUR_VIDCOIN_BODYBOARD_PROD_PLACEMENT";
	private const string SurfTest = "YOUR_VIDCOIN_SURF_TEST_PLACEMENT";
	private const string SurfProd = "YOUR_VIDCOIN_SURF_PROD_PLACEMENT";

	void Start(){
		ActiveButtonBackground = transform.Find("Background").gameObject;
		InactiveButtonBackground = transform.Find("Background - Inactive").gameObject;
		
		CheckVideoPlacementState();

		// Checks availability again whenever VidCoin reports updated campaigns, not only once at
		// Start.
		VidCoin.OnCampaignsUpdate.Add(CheckVideoPlacementState);
	}

	public void CheckVideoPlacementState(){

		// Action reads this field, so it holds a value only after Start has run this method.
		usedPlacement = BodyboardTest;

		// Both backgrounds are hidden first, so exactly one ends up visible.
		ActiveButtonBackground.SetActive(false);
		InactiveButtonBackground.SetActive(false);

		if(Application.platform == RuntimePlatform.Android){
			if(VidCoin.VideoIsAvailableForPlacement(usedPlacement)){
				ActiveButtonBackground.SetActive(true);
			}else{
				InactiveButtonBackground.SetActive(true);
			}
		}else{
			InactiveButtonBackground.SetActive(true);
		}
	}

	protected override void Action(){
		if(Application.platform == RuntimePlatform.Android){
			if(VidCoin.VideoIsAvailableForPlacement(usedPlacement)){
				VidCoin.PlayAdForPlacementCode(usedPlacement);
			}else{
				UIScreenPopup.ShowPopupInformation("common_no_video_title","common_no_video_content","common_main_btn_ok");
			}
		}else{
			UIScreenPopup.ShowPopupInformation("common_no_video_title","common_no_video_content","common_main_btn_ok");
		}
	}
}
