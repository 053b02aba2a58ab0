/*
 * Tap handler for a locked spot pin. It finds its Spot two parents up, and if the Spot has no
 * region it uses the RegionMap two levels above the Spot. A tap centres the camera on the spot and
 * shows the locked popup. Drags go to the region's panel input manager when one was found.
 */
using UnityEngine;

public class SpotButtonLocked : SpecialButton {

	
	protected Spot m_Spot;
	protected RegionPanelInputManager m_CorrespondingPanelInputManager; 
	void Awake()
	{
		m_Spot = transform.parent.parent.GetComponent<Spot>();
	}
	
	void Start()
	{
		if(m_Spot.Region == null) {
			m_Spot.Region = m_Spot.transform.parent.parent.GetComponent<RegionMap>();
		}
		if(m_Spot.Region == null) {
			Debug.LogWarning("Spot " + m_Spot.name + " region's is null"); 
		}
		else {
			m_CorrespondingPanelInputManager = m_Spot.Region.GetRegionPanelInputManager();
		}
	}
	
	protected override void Action()
	{
		UICameraAnimator.Instance.GoToSpot(m_Spot);
		UIScreenPopup.ShowPopupInformation("regionmap_popup_locked_title", "regionmap_popup_locked_text", "common_main_btn_ok", null); 
	}
	
	void OnDrag(Vector2 delta)
	{
		if(m_CorrespondingPanelInputManager != null) {

			m_CorrespondingPanelInputManager.DelegateDrag(delta); 
		}
	}
	
	
	public override bool IsActive()
	{
		
		if(TutorialManager.InTutorial() ) {
			return TutorialManager.IsSpotValid(m_Spot); 
		}
		return Singleton<UIController>.Instance.OnWorldMap; 
	}
}
