/*
 * Surf version of the game engine. Rider creation builds a fake rider when AppParams asks for one;
 * otherwise it binds a YRRiderCtrlSurf to the camera controller and registers it with
 * YREngineController. setStance passes the stance through to that rider.
 */
using UnityEngine;

public class YRGameEngineSurf : YRGameEngine
{
    protected string derivedTAG = "YRGameEngineSurf - ";

    public YRGameEngineSurf(GameplayManager gameplayManager, YRKeyMapping keyMapping) :
		base(gameplayManager, keyMapping)
	{
	}

    protected override void CreateRider()
	{
        if (AppParams.Instance.useFakeRider)
		{
			CreateFakeRider();
			return;
		}

		if (AppParams.Instance.logRider)
            Debug.Log(TAG + "Create Surf Rider");

		// With no camera controller no rider is created, and __riderCtrl keeps its previous value.
		if (__cameraCtrl == null)
		{
			Debug.LogWarning(TAG + "unable to create Rider - Camera not found");
			return;
		}
        
        __riderCtrl = new YRRiderCtrlSurf(__cameraCtrl);
        YREngineController.Instance.riderCtrl = __riderCtrl;
    }

    public void setStance(bool _isRegular)
    {
        // Assumes __riderCtrl holds a YRRiderCtrlSurf. Any other type makes the cast throw, and
        // null fails at the call below.
        YRRiderCtrlSurf _ridCtrlSurf = (YRRiderCtrlSurf)__riderCtrl;
        _ridCtrlSurf.setStance(_isRegular);
    }
    
}
