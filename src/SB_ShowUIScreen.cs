/*
 * Pushes the assigned screen when pressed; RemapButton changes the target screen at runtime.
 */
using UnityEngine;

public class SB_ShowUIScreen : SimpleButton {

	public UIScreen m_ScreenToShow;

	public bool m_HideParentScreenOnClick = true;

	private void Start(){

	}
	
	private void Update () {
	
	}

	protected override void Action()
    {
		// Unity's bool conversion is false for null or destroyed objects, so an unset target does
		// nothing.
		if(m_ScreenToShow){
            m_ScreenToShow.PushScreen();
		}
	}

	public void RemapButton(UIScreen screen){
		m_ScreenToShow = screen;
	}
}
