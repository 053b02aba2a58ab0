using UnityEngine;

/// <summary>
/// Rewarded videos from the ad networks: VidCoin first, then AdColony and Unity Ads. Only VidCoin
/// is linked in this build; AdColony and Unity Ads never have a video.
/// </summary>
public class AdManager : Singleton<AdManager>
{
	/// <summary>
	/// Called at login (with no id) and by UserBalance (with its Parse object id).
	/// </summary>
	public void InitAdvertisers(string _userId)
	{
		Debug.Log("[AdManager] InitAdvertisers for user '" + _userId + "'");
	}
	
	/// <summary>
	/// The VidCoin placement code of each placement type.
	/// </summary>
	protected string GetVidCoinPlacement(PlacementType _placement)
	{
		return "YOUR_VIDCOIN_" + _placement.ToString() + "_PLACEMENT";
	}
	
	public bool IsVideoAvailable(PlacementType _placement)
	{
		return IsVidCoinVideoAvailable(_placement) || IsAdColonyVideoAvailable() || IsUnityAdsVideoAvailable();
	}
	
	/// <summary>
	/// Plays the first network's video for the reward; with no video available it only logs.
	/// </summary>
	public void PlayVideoFromAvailableProvider(Enumerations.AdRewards _reward, PlacementType _placement)
	{
		Debug.Log("[AdManager] Video asked for reward " + _reward + " on placement " + _placement);
		
		if (IsVidCoinVideoAvailable(_placement))
			VidCoin.PlayAdForPlacementCode(GetVidCoinPlacement(_placement));
		else if (IsAdColonyVideoAvailable())
			PlayVideoFromAdColonyIfAvailable();
		else if (IsUnityAdsVideoAvailable())
			PlayVideoFromUnityAdsIfAvailable();
		else
			Debug.Log("[AdManager] No video available from any provider");
	}
	
	// ------------------------------------------------------------------------------
	// VIDCOIN
	// ------------------------------------------------------------------------------
	protected bool IsVidCoinVideoAvailable(PlacementType _placement)
	{
		return VidCoin.VideoIsAvailableForPlacement(GetVidCoinPlacement(_placement));
	}
	
	public void PlayVideoFromVidCoinIfAvailable()
	{
		if (IsVidCoinVideoAvailable(PlacementType.UNDEFINED))
			VidCoin.PlayAdForPlacementCode(GetVidCoinPlacement(PlacementType.UNDEFINED));
		else
			Debug.Log("[AdManager] No VidCoin video available");
	}
	
	// ------------------------------------------------------------------------------
	// ADCOLONY (not linked: never a video)
	// ------------------------------------------------------------------------------
	protected bool IsAdColonyVideoAvailable()
	{
		return false;
	}
	
	public void PlayVideoFromAdColonyIfAvailable()
	{
		Debug.Log("[AdManager] No AdColony video available");
	}
	
	// ------------------------------------------------------------------------------
	// UNITY ADS (not linked: never a video)
	// ------------------------------------------------------------------------------
	protected bool IsUnityAdsVideoAvailable()
	{
		return false;
	}
	
	public void PlayVideoFromUnityAdsIfAvailable()
	{
		Debug.Log("[AdManager] No Unity Ads video available");
	}
}
