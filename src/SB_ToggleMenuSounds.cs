/*
 * Toggles the menu ambiance and music. The background is white while they are on and grey while
 * they are off.
 */
using UnityEngine;

public class SB_ToggleMenuSounds : SimpleButton {

    // Use this for initialization
    void Start()
    {
        setButtonState();
	}

    void setButtonState()
    {
		// Si les sons sont activées
		if(Singleton<GameManager>.Instance.AmbianceAndMusicActivated){
			transform.Find("Background").GetComponent<UISprite>().color = Color.white;
		}else{
			transform.Find("Background").GetComponent<UISprite>().color = Color.grey;
		}


    }

    protected override void Action()
    {
        Singleton<GameManager>.Instance.ToggleMenuSounds();
		// Re-reads the flag after toggling, so the color matches the new state.
		setButtonState();
    }
}
