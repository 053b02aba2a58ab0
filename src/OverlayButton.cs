/*
 * Clickable overlay on a world-map region. Clicks go to the region's pin, and scroll, drag and
 * double-click are passed to the world-map input manager, so the map can still be panned and
 * zoomed through the overlay. Hovering tints the overlay, and leaving it restores a color based on
 * whether the region is locked and whether it is selected.
 */
using UnityEngine;

public class OverlayButton : WorldMapButton {
    
    protected RegionMap m_Region;
    protected RegionPin m_RegionPin;
    protected UISprite m_OverlaySprite;
    protected Color m_PreviousColor;

    /// <summary>
    /// The overlay must sit under its pin, which must sit under its region, because both references
    /// are found by walking up the parent chain.
    /// </summary>
    void Awake()
    {
        // On récupère la région et la pin liés.
        m_Region = transform.parent.parent.GetComponent<RegionMap>();
        m_RegionPin = transform.parent.GetComponent<RegionPin>();
        m_OverlaySprite = transform.GetComponent<UISprite>();
    }

    protected override void Action()
    {
        m_RegionPin.ClickButton();
    }

    // Zoom
    void OnScroll(float delta)
    {
        WorldMapInputManager.Instance.DelegateScroll(delta);
    }

    // Drag
    protected override void OnDrag(Vector2 delta)
    {
        base.OnDrag(delta);

        WorldMapInputManager.Instance.DelegateDrag(delta);
    }

    protected override void OnDoubleClick()
    {
        base.OnDoubleClick();

        WorldMapInputManager.Instance.DelegateDoubleClick();
    }

    // On hover test
    void OnHover(bool isOver)
    {
        if (isOver)
        {
            // Hovering the region that is already current leaves its color as it is.
            if (UICameraAnimator.Instance.CurrentRegion != m_Region)
                m_OverlaySprite.color = ColorSet.Instance.HoverColor;
        }
        else
        {
            // On hover exit, the current region gets the selected color whether or not it is
            // unlocked; any other region gets the locked or unlocked color.
            if(!GameManager.Instance.UserProfile.IsRegionUnlocked(m_Region))
            {
                if(UICameraAnimator.Instance.CurrentRegion == m_Region)
                    m_OverlaySprite.color = ColorSet.Instance.SelectedRegionColor;
                else
                    m_OverlaySprite.color = ColorSet.Instance.LockedRegionColor;
            }
            else
            {
                if(UICameraAnimator.Instance.CurrentRegion == m_Region)
                    m_OverlaySprite.color = ColorSet.Instance.SelectedRegionColor;
                else
                    m_OverlaySprite.color = ColorSet.Instance.UnlockedRegionColor;
            }            
        }
    }    

    /// <summary>
    /// Outside the tutorial, the overlay responds only while the world map is showing.
    /// </summary>
    public override bool IsActive()
    {
        if (TutorialManager.InTutorial())
            return TutorialManager.IsRegionValid(m_Region);
        else 
            return UIController.Instance.OnWorldMap;
    }
}
