/*
 * On level load, compares the current screen to itself, but neither outcome acts.
 */
using UnityEngine;

public class UIScreenTransition : UIScreen
{    

    void OnLevelWasLoaded()
    {
        
        if (Singleton<UIController>.Instance.GetCurrentScreen().Equals(this))

        {
        }
    }
}
