/*
 * Opens the keys screen through the UI controller when pressed.
 */
using UnityEngine;

public class SB_ShowKeys : SimpleButton {

    protected override void Action()
    {
        Singleton<UIController>.Instance.ShowKeys();
    }
}
