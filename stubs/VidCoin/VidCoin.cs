// Stand-in for the VidCoin Unity plugin's VidCoin (rewarded video ads): a plain service with no video ever
// available, so no campaign update ever comes and playing does nothing but log.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class VidCoin
{
	// Called when the campaigns change; they never do here, so the callbacks are only kept.
	public static readonly List<Action> OnCampaignsUpdate = new List<Action>();

	public static bool VideoIsAvailableForPlacement(string placementCode)
	{
		return false;
	}

	public static void PlayAdForPlacementCode(string placementCode)
	{
		Debug.Log("[VidCoin] No video available for placement " + placementCode);
	}
}
