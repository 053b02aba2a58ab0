/*
 * Ends the running gameplay session, passing EXIT_BY_USER as the reason.
 */
using UnityEngine;

public class SB_GoToWorldMap : SimpleButton {

    protected override void Action()
    {
		GameplayManager.Instance.StopGameplay("EXIT_BY_USER");
	}
}
