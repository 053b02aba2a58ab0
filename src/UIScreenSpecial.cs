/*
 * Show and hide only toggle the game object's active state. Push and pop just call them, with no
 * other screen bookkeeping.
 */
using UnityEngine;

public class UIScreenSpecial : UIScreen {

    
    // Gameobject methods
    public override void HideScreen()
    {
        gameObject.SetActive(false);
    }
    public override void ShowScreen()
    {
        gameObject.SetActive(true);
    }
    
    // UIScreen methods
    public override void PushScreen()
    {
        
        ShowScreen();
    }
    
    public override void PopScreen()
    {
        
        HideScreen();
    }
}
