/*
 * Handles taps on a world-map region pin whose region is locked. The pin finds its RegionMap by
 * searching under its great-grandparent. If that region is already selected, a tap shows a locked
 * popup; otherwise it moves the camera to the region. Scroll, drag and double-click are forwarded
 * to WorldMapInputManager so the map can still be moved while the pointer is on the pin.
 */
using UnityEngine;

public class RegionPinButtonLocked : WorldMapButton
{

	protected RegionMap m_Region;
	public RegionMap Region
	{
		get {
			if(m_Region == null) {
				m_Region = transform.parent.parent.parent.GetComponentInChildren<RegionMap>();
				if(m_Region == null) {
					Debug.LogError("[RegionPinButtonLocked] Can't find corresponding region"); 
				}
			}
			return m_Region;
		}
	}
	
	void Start() 
	{	 
		m_Region = transform.parent.parent.parent.GetComponentInChildren<RegionMap>();
		if(m_Region == null) {
			Debug.LogError("[RegionPinButtonLocked] Can't find corresponding region"); 
		}
	}

	protected override void Action() 
	{
		if(Region.IsSelected) {
			UIScreenPopup.ShowPopupInformation("worldmap_popup_locked_title", "worldmap_popup_locked_text", "common_main_btn_ok", null); 
		}
		else {
			UICameraAnimator.Instance.GoToRegion(Region);
		}
	}
	

	public void ActionButton()
	{
		Action(); 
	}
	
	/// <summary>
	/// Inside a tutorial the pin is clickable only where the tutorial allows this region; otherwise
	/// only while the world map is showing.
	/// </summary>
	public override bool IsActive()
	{
		if(TutorialManager.InTutorial())
			return TutorialManager.IsRegionValid(Region); 
		return Singleton<UIController>.Instance.OnWorldMap; 
	}


	void OnScroll(float delta)
	{
		WorldMapInputManager.Instance.DelegateScroll(delta);
	}
 	
 	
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
}
