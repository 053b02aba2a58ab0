/*
 * Moves the tricks screen selection to the next trick.
 */
using UnityEngine;

public class SB_SelectNextTrick : SimpleButton {

    protected override void Action()
    {
        UIScreenTricks.Instance.SelectNextTrick();
    }
}
