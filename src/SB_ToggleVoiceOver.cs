/*
 * Toggles voice-over through the game manager. The background color follows SoundEffectsActivated:
 * white when it is true, grey when it is false.
 */
using UnityEngine;

public class SB_ToggleVoiceOver : SimpleButton
{

    // Use this for initialization
    void Start()
    {
        setButtonState();
    }

    void setButtonState()
    {
        // Si les sons sont activées
        if (Singleton<GameManager>.Instance.SoundEffectsActivated)
        {
            transform.Find("Background").GetComponent<UISprite>().color = Color.white;
        }
        else
        {
            transform.Find("Background").GetComponent<UISprite>().color = Color.grey;
        }
    }

    protected override void Action()
    {
        Singleton<GameManager>.Instance.ToggleVoiceOver();
        // Refreshed after the toggle so the color shows the flag's value afterward.
        setButtonState();
    }
}
