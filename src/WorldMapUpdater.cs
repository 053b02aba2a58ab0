/*
 * Applies remote Swrve resource values to the spots of the world map when online, and loads the
 * map from JSON when offline. The static method checks, in order, for the web player, the map
 * instance, the connection and the resource manager, and returns early if a check fails.
 */
using UnityEngine;

public class WorldMapUpdater : MonoBehaviour
{
    public static void OverrideSpotsFromSwrveResources()
    {
        // No updates on webPlayer
        if (Application.isWebPlayer)
            return;

        if (WorldMap.Instance == null)
        {
            Debug.LogError("[WorldMapUpdater] Error getting Worldmap Instance");
            return;
        }

        WorldMap wtwmAPI = WorldMap.Instance;

        if (ConnexionState.IsOnline)
        {
            // Get Swrve Resource
            Swrve.ResourceManager.SwrveResourceManager srm = SwrveComponent.Instance.SDK.ResourceManager;
            if (srm == null)
            {
                Debug.LogError("[WorldMapUpdater] Error Swrve Resources Manager");
                return;
            }

            // For EACH Spots
            foreach (RegionMap region in WorldMap.Instance.m_Regions)
            {
                foreach (Spot spot in region.m_Spots)
                {
                    // Each spot is looked up by the id that WorldMap builds for it, and spots with
                    // no matching resource keep their current values.
                    Swrve.ResourceManager.SwrveResource swrveResource = srm.GetResource(wtwmAPI.GetSpotCompleteId(spot));

                    if (swrveResource != null)
                    {
                        spot.OverrideBySwrveResource(swrveResource);
                    }
                }
            }

            // This is called once, after the loop, so it sees the overrides of every region and
            // spot together.
            wtwmAPI.ToJson();
        }
        else
        {
            wtwmAPI.LoadWorldMapFromJson();

        }
    }
}
