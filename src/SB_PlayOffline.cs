/*
 * Starts the game manager's login flow, passing false to DoLogin.
 */
using UnityEngine;

public class SB_PlayOffline : SimpleButton {

    protected override void Action()
    {
		Singleton<GameManager>.Instance.DoLogin(false);
	}
}
