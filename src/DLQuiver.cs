/*
 * Deep-link handler for the quiver scene: it reports QUIVER as its scene type and, whatever the
 * target, shows the world-map-to-quiver highlight.
 */
using UnityEngine;

public class DLQuiver : DLScene
{
    public override DLSceneType GetSceneType()
    {
        return DLSceneType.QUIVER;
    }

    public override void GoTo(DLSceneType target)
    {
        DeepLinkManager.ShowHighlightsForElement(DeepLinkHighlight.Element.WorldMap_To_Quiver);
    }

	public override void OnDLSceneChange()
	{
	}

	public override void CloseModules()
	{
	}

    public override void CustomAction(string action)
    {
    }
}
