/*
 * Deep-link handler for the login scene: it reports LOGIN as its scene type and, for any target,
 * highlights the way from login to the world map.
 */
using UnityEngine;

public class DLLogin : DLScene
{
    public override DLSceneType GetSceneType()
    {
        return DLSceneType.LOGIN;
    }

    public override void GoTo(DLSceneType target)
    {
        DeepLinkManager.ShowHighlightsForElement(DeepLinkHighlight.Element.Login_To_WorldMap);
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
