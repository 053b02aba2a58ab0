/*
 * Pressing the plus on the lives widget opens the no-more-lives screen.
 */
using UnityEngine;

public class SB_LivesWidgetPlusButton : OnlineButton {

    protected override void Action()
    {
		Singleton<UIController>.Instance.ShowNoMoreLives();
    }
}
