/*
 * Pressing it tells the help screen to show the previous help page.
 */
using UnityEngine;

public class SB_HelpPreviousButton : SimpleButton {

    protected override void Action()
    {
        UIScreenHelp.Instance.ShowPreviousHelp();
    }
}
