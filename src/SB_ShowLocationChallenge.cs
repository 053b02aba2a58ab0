/*
 * Makes the spot that owns this button the current spot, then opens the location challenge screen.
 */
using UnityEngine;

public class SB_ShowLocationChallenge : SpecialButton {
    
	/// <summary>
	/// Read from the grandparent transform in Start; it is null before that, or if that object has
	/// no Spot.
	/// </summary>
	protected Spot m_Spot;

	private void Start(){
		m_Spot = transform.parent.parent.GetComponent<Spot>();
	}

	protected override void Action()
	{
		Singleton<GameManager>.Instance.CurrentSpot = m_Spot;
		Singleton<UIController>.Instance.ShowLocationChallenge();
	}
}
