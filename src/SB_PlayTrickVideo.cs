/*
 * Opens the selected trick's video URL with Application.OpenURL and does nothing when no trick is
 * selected.
 */
using UnityEngine;

public class SB_PlayTrickVideo : SimpleButton {

    protected override void Action()
    {
        if (UIScreenTricks.Instance.SelectedTrickItem != null)
        {
			Application.OpenURL(UIScreenTricks.Instance.SelectedTrickItem.Trick.VideoURL);
        }
	}
}
