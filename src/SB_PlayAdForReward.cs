/*
 * Plays a rewarded video for the configured reward and placement. At Start the background turns
 * white if a video is available for that placement and grey otherwise; this is checked once.
 */
using UnityEngine;

public class SB_PlayAdForReward : SimpleButton {

	public Enumerations.AdRewards Reward;

	private UISprite m_ButtonBackgroundSprite;

	public PlacementType placementType;

	/// <summary>
	/// Set by EnableButton and DisableButton together with the background color.
	/// </summary>
	private bool m_IsActive = true;

	private void Awake(){
		m_ButtonBackgroundSprite = transform.Find("Background").GetComponent<UISprite>();
	}

	private void Start(){
		if(AdManager.Instance.IsVideoAvailable(placementType)) {
			EnableButton();
		} else {
			DisableButton();
		}
	}

    protected override void Action()
    {
		AdManager.Instance.PlayVideoFromAvailableProvider(Reward,placementType);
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
