/*
 * Pushing shows the region back button, flags the camera animator as in the region map and shows
 * the screen; popping reverses all three.
 */
using UnityEngine;

public class UIScreenRegionMapPanel : UIScreen
{
    public override void PushScreen()
    {
        Debug.LogError("Push region");
        Singleton<UIController>.Instance.ShowRegionBackButton();



        UICameraAnimator.Instance.InRegionMap = true;

        ShowScreen();
    }
    
    public override void PopScreen()
    {
        Debug.LogError("Pop region");
        Singleton<UIController>.Instance.HideRegionBackButton();
        
       

        UICameraAnimator.Instance.InRegionMap = false;
        HideScreen();
    }
}
