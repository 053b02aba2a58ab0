/*
 * Stores the chosen surf mode in a static flag, then loads the splash scene.
 */
using UnityEngine;
public class GoToSplashScreen : MonoBehaviour {
    public static bool SurfModeSelected = false;
    public bool SurfMode;
    
    void OnClick()
    {
        SurfModeSelected = SurfMode;
        Application.LoadLevel("mainScene_SplashLoading");
    }
}
