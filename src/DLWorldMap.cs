/*
 * Handles deep links while the world map is loaded. GoTo knows only the quiver target and shows
 * its highlight. Custom actions arrive as dot-separated strings whose second part picks the
 * action. A regionmap action parses the third part as a region ID, then either highlights that
 * region or highlights the back button when another region is open.
 */
using System;
using UnityEngine;

public class DLWorldMap : DLScene
{
    public override DLSceneType GetSceneType()
    {
        return DLSceneType.WORLDMAP;
    }

    public override void GoTo(DLSceneType target)
    {
        if(target == DLSceneType.QUIVER)
        {
            DeepLinkManager.ShowHighlightsForElement(DeepLinkHighlight.Element.WorldMap_To_Quiver);
        }
        else
        {
            Debug.LogWarning("[DLWorldMap] Can't go from Worldmap to : " + target.ToString());
        }
    }

	public override void OnDLSceneChange()
	{
		CloseModules();
	}

	public override void CloseModules()
	{
	}
	
    /// <summary>
    /// A regionId that is null or not an exact, case-sensitive RegionID name makes Enum.Parse
    /// throw, which is caught and logged. Outside a region map the region is highlighted; inside a
    /// different region the back button is highlighted; inside the same region nothing happens.
    /// </summary>
    public void GoToRegion(string regionId)
    {
		if(WorldMap.Instance == null)
		{
			Debug.LogError("[DLWorldMap] Error getting WorldMap instance");
			return;
		}

		RegionMap regionMap;
		try
		{
			Enumerations.RegionID enumRegion = (Enumerations.RegionID)System.Enum.Parse(typeof(Enumerations.RegionID), regionId);
			regionMap = WorldMap.Instance.GetRegionMapFromID(enumRegion);
		}
		catch(Exception)
		{
			Debug.LogWarning("[DLWorldMap] GoToRegion : The following region has no corresponding enum : " + regionId);
			return;
		}

		if(regionMap == null)
		{
			Debug.LogError("[DLWorldMap] Error getting region from worldmap with id");
			return;
		}

		if(!UICameraAnimator.Instance.InRegionMap)
		{
			regionMap.Highlight();
			return;
		}
		else if(Singleton<GameManager>.Instance.CurrentRegionMap != regionMap)
		{
			Debug.Log("Going back from region !");
            GoBackFromRegion();
		}

    }

    public void GoBackFromRegion()
    {
        DeepLinkManager.ShowHighlightsForElement(DeepLinkHighlight.Element.RegionBackButton);
    }

    public override void CustomAction(string customAction)
    {
		// The action needs at least one '.'; for example "worldmap.regionmap.X" gives base
		// "regionmap" and region string "X". show_tricks is matched case-insensitively, but
		// regionmap accepts only the three listed spellings.
		string[] customArray = customAction.Split('.');
		string baseAction = customArray[1];

		Debug.Log("CUSTOM ACTION WORLD MAP");

		if ("show_tricks".Equals(baseAction, StringComparison.OrdinalIgnoreCase))
		{
			DeepLinkManager.ShowHighlightsForElement(DeepLinkHighlight.Element.Tricks);
		}
		else if(baseAction.Equals("regionmap") || baseAction.Equals("regionMap") || baseAction.Equals("RegionMap"))
		{	
			if(customArray.Length >= 3)
			{
				string regionString = customArray[2];
				GoToRegion(regionString);
			}
			else
			{
				Debug.LogError("[DLWorldMap] regionmap action not recognized : not enough parts in custom action ");
			}
		}

        else if ("show_buy_lives".Equals(baseAction))
        {
        }
        else
        {
            Debug.LogError("[DLWorldMap] Custom Action not recognized : " + customAction);
        }
    }
}
