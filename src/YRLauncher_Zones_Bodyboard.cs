/*
 * Scene script that steps through combinations of hollow, pose and height, running one zone
 * calculation per frame. When the sweep is finished it logs the collected buffer. Start builds the
 * zone engine, loads the first XML wave and primes the zones. Each Update then calculates the
 * current combination, advances height fastest, pose next and hollow last, and calls updateZones
 * with the new values.
 */
using System;
using UnityEngine;


public class YRLauncher_Zones_Bodyboard : MonoBehaviour
{
	//============================================================================================================================================
	//============================================================================================================================================	
	//------------------------   ATTRIBUTES   ----------------------------------------------------------------------------------------------------
	//============================================================================================================================================
	//============================================================================================================================================

	public GameplayManager gameplayManager = null;
	/// <summary>
	/// Both are passed straight to the zone engine's constructor in Start.
	/// </summary>
	public YRKeyMapping keyMapping = null;

	protected YRGameEngineZones_Bodyboard __engine = null;
	protected float __oldTime = 0f;
	protected float __dt = 0f;
	protected float __currentHeight = 2.5f;
	protected float __currentHollow = 0f;
	protected float __currentPose = 4f;
	/// <summary>
	/// The current sweep position and the running flag; Start overwrites these initial values
	/// before the first frame.
	/// </summary>
	protected bool __savingZones = true;
	
	
	//============================================================================================================================================
	//============================================================================================================================================	
	//------------------------   START  ----------------------------------------------------------------------------------------------------------
	//============================================================================================================================================
	//============================================================================================================================================	

	void Start ()
	{
        // The sweep begins at the first height step, hollow 0 and pose 1.
        __currentHeight = YRWaveData.HEIGHT_RESOL;
		__currentHollow = 0;
        __currentPose = 1f;
		
		__oldTime = Time.realtimeSinceStartup;
		
		__engine = new YRGameEngineZones_Bodyboard(__currentHollow, __currentHeight,__currentPose, gameplayManager, keyMapping);
		// Random.Range with int bounds excludes the maximum, so this argument is 0, 1 or 2.
		__engine.loadWave(YRXMLWaves.getXMLWave(0), string.Empty, 0, 0.0f, 0, UnityEngine.Random.Range(0, 3), 0, 100f);
		
		// Init of the cartridge
		__savingZones = true;
		// Primes the wave at the starting values before the first Update calculates anything.
		__engine.updateZones(0f, __currentHollow, __currentHeight, __currentPose);
        YRMaxHeightBones.Init();
	}
	
	//============================================================================================================================================
	//============================================================================================================================================	
	//------------------------   UPDATE  ---------------------------------------------------------------------------------------------------------
	//============================================================================================================================================
	//============================================================================================================================================	

	void Update()
	{
		// realtimeSinceStartup ignores Time.timeScale, so the frame delta is still measured while
		// the game is paused.
		float __time = Time.realtimeSinceStartup;
		__dt = __time - __oldTime;
		__oldTime = __time;
		
		if (__savingZones)
		{
			// This calculates the current combination, and the branches below then move to the
			// next. For example, with a step of 0.5 and a maximum of 2, pose 1 calculates heights
			// 0.5, 1, 1.5 and 2; then pose becomes 2 and height returns to 0.5. Across poses 1 to
			// 5 and hollows 0 to 5 that is 4 × 5 × 6 = 120 calculations.
			__engine.calcZones(1, __currentHollow, __currentHeight, __currentPose);
			
			if (__currentHeight < YRWaveData.MAX_HEIGHT)
			{
				__currentHeight += YRWaveData.HEIGHT_RESOL;
			}
			else if (__currentPose < 5)
			{
				__currentPose += 1;
				__currentHeight = YRWaveData.HEIGHT_RESOL;
			}
			else if (__currentHollow < 5)
			{
				__currentHollow += 1;
				__currentPose = 1;
				__currentHeight = YRWaveData.HEIGHT_RESOL;
			}
			else
			{
				// Reached only after hollow 5, pose 5 and the top height have been calculated.
				// Clearing the flag stops further calculations, so the buffer is logged only once.
				__savingZones = false;
				Debug.Log("Finished!");
				Debug.Log(__engine.getBuffer());
			}
		}
		
		// Runs every frame, including after the sweep ends, with the latest values and a zero time
		// step.
		__engine.updateZones(0f, __currentHollow, __currentHeight, __currentPose);
	}
	
	//============================================================================================================================================
	//============================================================================================================================================	
	//------------------------   ON GUI  ---------------------------------------------------------------------------------------------------------
	//============================================================================================================================================
	//============================================================================================================================================	
	
	void OnGUI()
	{
		// The button is centred horizontally, 50 pixels above the bottom of the screen. Despite
		// its label, it only runs one extra calculation at the current values; it neither stops
		// nor advances the sweep.
		if (GUI.Button(new Rect(Screen.width / 2 - 50, Screen.height - 50, 100f, 20f), "Pause"))
		{
			__engine.calcZones(1, __currentHollow, __currentHeight, __currentPose);
		}
	}
	
	//============================================================================================================================================
	//============================================================================================================================================	
}
