/*
 * Handles taps on a world-map pin for an unlocked region. A tap on an unselected region moves the
 * camera to it. A tap on the selected region shows its spots and starts the UI transition, then
 * enters the region map halfway through it: the camera is resized and placed on a spot, and the
 * world pins are hidden. Input is forwarded and the region is found as in the locked pin.
 */
using UnityEngine;

public class RegionPinButtonUnlocked : WorldMapButton
{
	protected Transform m_PinCenter;
	protected RegionMap m_Region;
	public RegionMap Region
	{
		get {
			if(m_Region == null) {
				m_Region = transform.parent.parent.parent.GetComponentInChildren<RegionMap>();
				if(m_Region == null) {
					Debug.LogError("[RegionPinButtonUnlocked] Can't find corresponding region"); 
				}
			}
			return m_Region;
		}
	}
	protected Vector3 m_RegionDefaultPosition; 
	void Awake()
	{
		m_Region = transform.parent.parent.parent.GetComponentInChildren<RegionMap>(); 
		if(m_Region == null) {
			Debug.LogError("[RegionPinButtonUnlocked] Can't find corresponding region"); 
		}
		
		m_PinCenter = transform.parent.parent.Find("PinCenter"); 	
	}

	protected override void Action() 
	{
		SoundManager.Instance.Play(SoundManager.Instance.SimpleButtonDefaultSound); 
		if(Region.IsSelected) {
			foreach(Spot spot in Region.m_Spots) {
				spot.gameObject.SetActive(true); 
			}
			if(TutorialManager.InTutorial()) {
				TutorialManager.TutorialNextStep();
			} 
			// UI Transition 
			Singleton<UIController>.Instance.TransitionAnimation(false);
			float transitionDelay = Singleton<UIController>.Instance.TransitionAnimationDuration * 0.5f; 
			// Invoke finds the method by its name string, so renaming GoToRegionFromPinClick
			// silently breaks this delayed call; the delay is half the transition, e.g. 0.5 s for
			// a 1 s transition.
			Invoke("GoToRegionFromPinClick", transitionDelay);
		}
		else {
			UICameraAnimator.Instance.GoToRegion(Region); 
		}	
	}
	
	public void GoToRegionFromPinClick()
	{
		// Only these three regions go on; any other region shows the coming-soon screen and stops
		// here.
		if(Region.RegionUniqueID != Enumerations.RegionID.r01_usa_eastcoast
			&& Region.RegionUniqueID != Enumerations.RegionID.r02_caribbean
			&& Region.RegionUniqueID != Enumerations.RegionID.r03_usa_norcal
			) {
			Singleton<UIController>.Instance.ShowComingSoon(); 
			return; 
		}
		
		m_Region.UpdateSpotLocks();
		
		SoundManager.Instance.Play(SoundManager.Instance.ScreenTransition); 
		
		// Camera tweens, double-tap zoom and scroll inertia are stopped before the camera is set
		// up, so none of them keeps moving or resizing it afterwards.
		LeanTween.cancel(Camera.main.gameObject);
		UICameraAnimator.Instance.CancelDoubleTapResize();
		WorldMapInputManager.Instance.StopInertia(); 		
		float ratio = CameraRatioEnforcer.ForcedRatio; // horizontal / vertical 
		// The size is the largest that fits both axes. With ratio 1.5 the horizontal limit is
		// 1024/1.5 ≈ 682.7 and wins; with ratio 0.75 it is ≈ 1365.3, so 1024 wins and the 0.1
		// subtraction gives 1023.9.
		float maxCamSizeHorizontal = 1024f / ratio; 
		float maxCamSizeVertical = 1024f;
		float maxCamSize = Mathf.Min(maxCamSizeVertical, maxCamSizeHorizontal); 
		
		Debug.Log("Vertical max : " + maxCamSizeVertical); 
		Debug.Log("Horizontal max : " + maxCamSizeHorizontal); 
		Debug.Log("Max cam size : " + maxCamSize); 
		
		maxCamSize -= 0.1f; 
		Debug.Log("Current cam size : " + maxCamSize);
		
		UICameraAnimator.Instance.SetCameraSizeNoTest(maxCamSize); 
		
		Singleton<GameManager>.Instance.CurrentRegionMap = Region;
		
		Singleton<GameManager>.Instance.WorldMap.HideWorldMapPins(); 
		
		Singleton<UIController>.Instance.ShowRegionBackButton();
		
		UICameraAnimator.Instance.InRegionMap = true;
		
		MoveCameraToRegion();
		
		AnalyticsManager.NavRegionMap(Region.RegionUniqueID.ToString()); 
		
		// At most one of these three checks can match, since each tests a different region. The
		// first two start a welcome sequence while a given spot is still locked; the third starts
		// only once spot 200 is unlocked and no tutorial is running.
		if(Region.RegionUniqueID == Enumerations.RegionID.r01_usa_eastcoast
			&& Singleton<GameManager>.Instance.UserProfile.IsSpotLocked(2)) {
			TutorialManager.StartTutorialSequence("region_welcome"); 
		}
		if(Region.RegionUniqueID == Enumerations.RegionID.r02_caribbean
			&& Singleton<GameManager>.Instance.UserProfile.IsSpotLocked(101)) {
			TutorialManager.StartTutorialSequence("region_welcome2"); 
		}
		if(Singleton<GameManager>.Instance.CurrentRegionMap.RegionUniqueID == Enumerations.RegionID.r03_usa_norcal
			&& Singleton<GameManager>.Instance.UserProfile.IsSpotUnlocked(200)
			&& ! TutorialManager.InTutorial())
		{
			TutorialManager.StartTutorialSequence("worldmap_trick");
		}
	}
	
	public void ActionButton()
	{
		Action(); 
	}
	
	private void MoveCameraToRegion()
	{
		// Prefers the current spot when it belongs to this region, otherwise the region's latest
		// unlocked spot. The camera is snapped to that spot clamped to Region.Bounds, then
		// GoToSpot animates from there.
		Vector3 camPosition;

        Spot spot;
        spot = Singleton<GameManager>.Instance.CurrentSpot;
        if(spot != null && spot.RegionUniqueID == Region.RegionUniqueID)
        {
            spot = Singleton<GameManager>.Instance.CurrentSpot;
        }
        else {
            spot = Region.GetLatestUnlockedSpot();
        }
        camPosition = spot.transform.position;
		camPosition = UICameraAnimator.Instance.ClampVectorToBounds(camPosition, Region.Bounds); 
		UICameraAnimator.Instance.SetCamera2DPosition(camPosition); // Move to spot without animation
			
		UICameraAnimator.Instance.GoToSpot(spot);
	}
	
	
	public override bool IsActive() 
	{
		
		if(TutorialManager.InTutorial() ) {
			return TutorialManager.IsRegionValid(m_Region); 
		}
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
