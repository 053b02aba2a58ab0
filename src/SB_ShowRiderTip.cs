/*
 * Opens the rider tip screen through the UI controller when pressed.
 */
using UnityEngine;

public class SB_ShowRiderTip : SimpleButton {

    protected override void Action()
    {
        Singleton<UIController>.Instance.ShowRiderTip();
    }
}
