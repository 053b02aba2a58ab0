/*
 * Opens the tricks screen through the UI controller when pressed.
 */
using UnityEngine;

public class SB_ShowTrickScreen : SimpleButton {

    protected override void Action()
    {
        Singleton<UIController>.Instance.ShowTricksScreen();
    }
}
