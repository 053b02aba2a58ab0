/*
 * Base tutorial step: on start it shows its highlights and message, on end it hides the
 * highlights, and by default it lets through only its listed simple buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialStep : MonoBehaviour
{
    public List<DeepLinkHighlight>          Highlights;
    public List<SimpleButton>               Buttons;
    public string                           TutorialMessageKey;
    public bool                             OnTheLeft;

    public virtual void StartStep()
    {
        foreach(DeepLinkHighlight highlight in Highlights)
        {
            highlight.Show();
        }

        // An empty key hides the message panel instead of showing an empty one.
        if (TutorialMessageKey.Length != 0)
            TutorialGUIManager.Instance.ShowMessage(TutorialMessageKey, OnTheLeft);
        else
            TutorialGUIManager.Instance.HideMessage();

        // The OK button appears only when the step lists no buttons to press.
        if (Buttons.Count == 0)
            TutorialGUIManager.Instance.ShowOKButton(OnTheLeft);
        else
            TutorialGUIManager.Instance.HideOKButton();
    }

    public virtual void EndStep()
    {
        foreach (DeepLinkHighlight highlight in Highlights)
        {
            highlight.Hide();
        }
    }

    /// <summary>
    /// Regions, world map buttons and spots are all refused unless a subclass overrides these
    /// checks.
    /// </summary>
    public virtual bool IsRegionValid(RegionMap region)
    {
        return false;
    }

    public virtual bool IsSimpleButtonActive(SimpleButton button)
    {
        if (Buttons.Contains(button))
        {
            return true;
        }

        return false;
    }

    public virtual bool IsWorldMapButtonActive(WorldMapButton button)
    {
        return false;
    }

    public virtual bool IsSpotValid(Spot spot)
    {
        return false;
    }
}
