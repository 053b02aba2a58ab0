/*
 * Tap handler for an unlocked spot pin. It resolves its Spot and RegionMap as the locked spot
 * button does. A tap centres the camera on the spot, makes it the current spot, opens the location
 * challenge screen and reports the navigation to analytics.
 */
using UnityEngine;

public class SpotButtonUnlocked : SpecialButton {
 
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
			// Without a region the panel input manager stays null and drags are dropped.
			return;
		}else{
			m_CorrespondingPanelInputManager = m_Spot.Region.GetRegionPanelInputManager();
		}
	}

	public void DisplayCurrentCompetition(){
		// Looks up the spot of the game's current competition and makes it the current spot before
		// starting the competition and opening the heat screen.
		FullCompetition c = 
			(FullCompetition) WorldMap.Instance.GetSpotFromID(Singleton<GameManager>.Instance.CurrentCompetition.SpotUniqueId);
		if (c == null)
		{
			Debug.LogError("[] Couldn't retrieve current competition Spot");
			return;
		}
		Singleton<GameManager>.Instance.CurrentSpot = c;
		Singleton<GameManager>.Instance.StartCompetition(c);
		Singleton<UIController>.Instance.ShowCompetitionHeat();
	}
	
	protected override void Action()
	{		
			UICameraAnimator.Instance.GoToSpot(m_Spot);
			Singleton<GameManager>.Instance.CurrentSpot = m_Spot;
			Singleton<UIController>.Instance.ShowLocationChallenge();
			AnalyticsManager.NavChallenge(m_Spot.Region.RegionUniqueID.ToString(), m_Spot.SpotUniqueID); 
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
