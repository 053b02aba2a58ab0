/*
 * Pressing it tells the help screen to show the next help page.
 */
using UnityEngine;

public class SB_HelpNextButton : SimpleButton {

    protected override void Action()
    {
        UIScreenHelp.Instance.ShowNextHelp();
    }
}
