using UnityEngine;

/// <summary>
/// Button that sends the player back to the splash screen.
/// </summary>
public class SB_GoBackToSplashscreen : SimpleButton {
    
    protected override void Action()
    {
        GameManager.Instance.ReturnToSplashscreen();
    }    
}
