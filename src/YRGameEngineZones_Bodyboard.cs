/*
 * Runs the bodyboard wave and rider to calculate zones rather than to play. It puts in a
 * zone-aware wave controller and a bodyboard rider, then passes zone requests on to that wave
 * controller. updateZones moves the camera with the rider, then gives the camera's lowest column
 * to the wave. calcZones runs one calculation, and getBuffer returns the text the wave controller
 * has built up. Every zone call casts __waveCtrl to YRWaveCtrlZones_Bodyboard, so each one needs
 * CreateWave to have stored that type; any other type throws InvalidCastException.
 */
using UnityEngine;

public class YRGameEngineZones_Bodyboard : YRGameEngine
{
    //============================================================================================================================================
    //============================================================================================================================================    
	//------------------------   CONSTRUCTOR  ----------------------------------------------------------------------------------------------------
	//============================================================================================================================================
	//============================================================================================================================================    
	
	public YRGameEngineZones_Bodyboard(float _hollow, float _height, float _pose, GameplayManager gameplayManager, YRKeyMapping keyMapping)
        : base(gameplayManager, keyMapping)
    {
        // Initialisation: the wave, camera and rider come from the base constructor (CreateWave,
        // CreateCamera, CreateRider).
        __scoreManager = new YRScoreManager(gameplayManager);
        // The rider already exists at this point because the base constructor ran CreateRider. It
        // receives the score manager built on the line above, so the two share one instance.
        __riderCtrl.setScoreMgr(__scoreManager);
        Enable();
		
		// input management
		__currentSequence = new KeyCode[2];
		// The sequence buffer holds two keys. ResetKeySequence runs only after the array is
		// allocated, so it works on this new array.
		ResetKeySequence();
    }
    
	protected override void CreateWave()
	{
		__waveCtrl = new YRWaveCtrlZones_Bodyboard();
		// The wave object is looked up by scene name before InitWaveShader runs, so a scene
		// without an object of that name leaves __waveGO null when the shader is set up.
		__waveGO = GameObject.Find("WaveMesh");
		InitWaveShader();
	}

	protected override void CreateRider()
	{
		// Needs __cameraCtrl to be set already: it is passed to the rider, and then given the
		// rider's 3D object, so a null camera would throw here.
		__riderCtrl = new YRRiderCtrlBodyboard(__cameraCtrl);
		__cameraCtrl.set3DObject(__riderCtrl.get3DObject());
	}
	//============================================================================================================================================
	//============================================================================================================================================
	public void updateZones(float _dt, float _hollow, float _height, float _pose)
	{
		// The camera is updated before the wave, so getMinColomn reflects the rider's position
		// from this same call.
		__cameraCtrl.update(__riderCtrl.x, __riderCtrl.getTravelingCoef(), __riderCtrl.isGoingLeft, __riderCtrl.isGoingLeft);
		((YRWaveCtrlZones_Bodyboard)__waveCtrl).updateZones(__cameraCtrl.getMinColomn(), _dt, _hollow, _height, _pose);
	}
	/// <summary>
	/// Runs one zone calculation for the given column and hollow, height and pose values, with no
	/// camera update, unlike updateZones.
	/// </summary>
	public void calcZones(int _numCol, float _hollow, float _height, float _pose)
	{
		((YRWaveCtrlZones_Bodyboard)__waveCtrl).calcZones(_numCol, _hollow, _height, _pose);
	}
	//============================================================================================================================================
	//============================================================================================================================================
	public string getBuffer()
	{
		// Returns whatever text the zone wave controller has collected; the zones launcher logs it
		// once its sweep ends.
		return ((YRWaveCtrlZones_Bodyboard)__waveCtrl).getBuffer();
	}
	//============================================================================================================================================
	//============================================================================================================================================
}
