/*
 * Holds references to the engine parts and provides a singleton, created on first use, for
 * reaching them. Awake caches the input managers, LateUpdate tells the input manager to prepare
 * for the next frame, and the pause, play and reset methods pass their calls on to the engine.
 */
using UnityEngine;

public class YREngineController : MonoBehaviour 
{
	private static YREngineController mInstance;

	public YRLauncher launcher;
	public YRGameEngine engine;
	public YRCameraCtrl cameraCtrl;
	public YRWaveCtrl waveCtrl;
	public YRRiderCtrl riderCtrl;
	public YRGCCaller GCCaller;

	public YRRun run;
	public YRRunLog runLog;

    public InputManager inputManager;
    public StickTouchInputManager touchInputManager;

	public static YREngineController Instance
	{
		get 
		{
			// The getter first looks for an existing component in the scene, then for a GameObject
			// named after the type, and otherwise creates a new GameObject. In the last two cases
			// it adds the component.
			if (mInstance == null)
			{
				mInstance = (YREngineController) FindObjectOfType (typeof(YREngineController));
				if (mInstance == null)
				{
					string goName = typeof(YREngineController).ToString();

					GameObject go = GameObject.Find(goName);
					if (go == null)
					{
						go = new GameObject();
						go.name = goName;
					}

					mInstance = go.AddComponent<YREngineController>();
				}
			}
			return mInstance;
		}
	}

	void OnDestroy()
	{
		Debug.Log ("OnDestroy : " + name);
		if (launcher != null && launcher.gameObject != null) {
			Destroy (launcher.gameObject);
		}

		engine = null;
		System.GC.Collect();
	}

	void Awake () 
    {
        inputManager = InputManager.Instance;
        touchInputManager = StickTouchInputManager.Instance;
		FindGC();
	}

	
	void LateUpdate () 
    {        
        // LateUpdate runs after every Update of the frame, so the input manager is prepared only
        // after all scripts have read the current input.
        inputManager.PrepareForNextLoop();
	}

	public void PauseEngine()
	{
		Debug.Log ("PauseEngine");
		engine.Pause ();
	}

	public void PlayEngine()
	{
		engine.Play ();
	}

	public void PauseEngineWithLowDelta()
	{
		Debug.Log ("PauseEngine");
		engine.PauseEngineTime();
	}

	public void ResetEngine()
	{
		engine.reset ();
	}

	public void FindGC()
	{
		GCCaller = GetComponent<YRGCCaller>();
		if (GCCaller == null)
		{
			GCCaller = gameObject.GetComponent<YRGCCaller>();
		}
	}
}
