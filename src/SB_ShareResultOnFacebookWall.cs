using UnityEngine;

/// <summary>
/// Posts the last spot score and the localized spot name to the news feed. The button deactivates
/// itself in Awake when not logged in to Facebook.
/// </summary>
public class SB_ShareResultOnFacebookWall : OnlineButton {

	void Awake(){
		if(!FB.IsLoggedIn){
			gameObject.SetActive(false);
		}
	}

	protected override void Action()
	{
		FacebookFeaturesManager.Instance.BragOnNewsFeed(Singleton<GameManager>.Instance.LastSpotResult.Score, Localization.instance.Get(Singleton<GameManager>.Instance.CurrentSpot.m_SpotNameKey));
	}
}
