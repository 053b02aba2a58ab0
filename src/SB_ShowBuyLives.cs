/*
 * Opens the buy-lives screen through the UI controller when pressed.
 */
using UnityEngine;

public class SB_ShowBuyLives : OnlineButton {

	protected override void Action()
	{
		Singleton<UIController>.Instance.ShowBuyLives();
	}
}
