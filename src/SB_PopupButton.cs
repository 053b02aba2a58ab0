/*
 * Forwards a press to the popup, identified by m_ButtonNumber, which defaults to 1.
 */
using UnityEngine;

public class SB_PopupButton : SimpleButton {

	public int m_ButtonNumber = 1;

    protected override void Action()
    {
		UIScreenPopup.Instance.InvokeButtonAction(m_ButtonNumber);
    }
}
