/*
 * Opens the skip-bot-wave screen through the UI controller when pressed.
 */
using UnityEngine;

public class SB_ShowSkipBotWaveScreen : SimpleButton {

	protected override void Action(){
		Singleton<UIController>.Instance.ShowSkipBotWaveScreen();
	}

}
