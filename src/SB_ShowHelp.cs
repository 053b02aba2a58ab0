/*
 * Opens the help screen through the UI controller when pressed.
 */
using UnityEngine;

public class SB_ShowHelp : SimpleButton {

    protected override void Action()
    {
        Singleton<UIController>.Instance.ShowHelp();
    }
}
