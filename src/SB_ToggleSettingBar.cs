/*
 * Toggles the setting bar of the assigned SettingWidget when pressed.
 */
using UnityEngine;

public class SB_ToggleSettingBar : SimpleButton {

	public SettingWidget widget;

	protected override void Action(){
		widget.ToggleSettingBar();
	}
}
