/*
 * Creates the bodyboard rider when the engine asks for one. It either takes the fake-rider path
 * or, if a camera controller exists, wraps that camera in a bodyboard rider controller. The new
 * controller is then published on the shared engine controller singleton.
 */
using UnityEngine;

public class YRGameEngineBodyboard : YRGameEngine
{
	protected string derivedTAG = "YRGameEngineBodyboard - ";

	/************************ CONSTRUCTORS ********************************/
	public YRGameEngineBodyboard(GameplayManager gameplayManager, YRKeyMapping keyMapping) : base(gameplayManager, keyMapping)
	{
		
	}
	
	/************************ CREATE RIDER ********************************/
	protected override void CreateRider()
	{
		if (AppParams.Instance.useFakeRider)
			CreateFakeRider();
		else {
			if (AppParams.Instance.logRider) {
				Debug.Log(TAG + "Create BodyBoard Rider");
			}
			
			// With no camera the method returns before __riderCtrl is assigned, so no rider
			// controller is created or published.
			if (__cameraCtrl == null) {
				Debug.LogWarning(TAG + "unable to create Rider - Camera not found");
				return;
			}
			
			__riderCtrl = new YRRiderCtrlBodyboard(__cameraCtrl);
			// The engine's own field and the singleton end up holding the same controller
			// instance.
			YREngineController.Instance.riderCtrl = __riderCtrl;
		}
	}
}
