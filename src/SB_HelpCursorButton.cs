/*
 * A help-page cursor button that registers itself in the help screen's list, takes the selected
 * color when its index is the chosen one and opens that page when pressed.
 */
using UnityEngine;

public class SB_HelpCursorButton : SimpleButton {

	public int m_CursorIndex;

	private UISprite m_Sprite;

	private void Awake(){
		m_Sprite = transform.Find("Background").GetComponent<UISprite>();
	}

	private void Start(){
		UIScreenHelp.Instance.m_CursorButtons.Add(this);
	}

	/// <summary>
	/// With selected 2, only the button whose m_CursorIndex is 2 gets the selected color and every
	/// other button gets the plain one.
	/// </summary>
	public void AdjustColor(int selected){
		if(selected == m_CursorIndex){
			SetColorActive();
		}else{
			SetColorInactive();
		}
	}

	public void SetColorActive(){
		m_Sprite.color = ColorSet.Instance.SelectedHelpCursor;
	}

	public void SetColorInactive(){
		m_Sprite.color = ColorSet.Instance.HelpCursor;
	}

    protected override void Action()
    {
        UIScreenHelp.Instance.ShowHelp(m_CursorIndex);
    }
}
