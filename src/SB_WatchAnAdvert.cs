/*
 * A rewarded-advert button that checks ad availability every half second while enabled and greys
 * its background when no video is ready. On a press it plays a video for the configured reward and
 * placement, or shows a no-video popup.
 */
using UnityEngine;

public class SB_WatchAnAdvert : SimpleButton {

	public Enumerations.AdRewards RewardForAdvert;

	private UISprite m_ButtonBackgroundSprite;

	public PlacementType placementType;
	
	private bool m_IsActive = true;

	private void Awake(){
		m_ButtonBackgroundSprite = transform.Find("Background").GetComponent<UISprite>();
	}
	
	private void Start(){

	}

	void OnEnable () {
		// Checks once at once and then every 0.5 s. OnDisable cancels the checks, so none run
		// while the button is hidden.
		InvokeRepeating("UpdateButtonStatus", 0f, 0.5f);
	}

	void OnDisable() {
		CancelInvoke("UpdateButtonStatus");
	}

	public void UpdateButtonStatus(){
		if(AdManager.Instance.IsVideoAvailable(placementType)) {
			EnableButton();
		} else {
			DisableButton();
		}
	}

    protected override void Action()
    {
		// Checked again here because the polled state can be up to half a second old.
		if(AdManager.Instance.IsVideoAvailable(placementType)) {
			AdManager.Instance.PlayVideoFromAvailableProvider(RewardForAdvert, placementType);
		} else {
			UIScreenPopup.ShowPopupInformation("common_no_video_title","common_no_video_content","common_main_btn_ok");
		}
		
	}

	public void DisableButton(){
		m_IsActive = false;
		m_ButtonBackgroundSprite.color = Color.grey;
		m_ButtonBackgroundSprite.MarkAsChanged();
	}

	public void EnableButton(){
		m_IsActive = true;
		m_ButtonBackgroundSprite.color = Color.white;
		m_ButtonBackgroundSprite.MarkAsChanged();
	}
}
