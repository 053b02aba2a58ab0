using UnityEngine;

public class UIScreenSplashScreen : UIScreen
{

    // Use this for initialization
	void Start () 
	{
	}
}
