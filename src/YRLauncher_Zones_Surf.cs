/*
 * Drives an offline sweep that records wave zone data. Start builds a surf engine with one trick
 * set, full skills and a wave. Update then steps hollow, height and pose through every combination
 * and asks the engine to calculate zones for each one. When the sweep ends, the engine's
 * accumulated buffer is written to the log.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;    

public class YRLauncher_Zones_Surf : MonoBehaviour {
	
	//**************************** ATTRIBUTES ******************************	
	
	 // Engine
    protected YRGameEngineZones_Surf __engine;

	protected float __oldTime;
	protected float __dt;

    /// <summary>
    /// These field defaults are overwritten in Start, which sets height to YRWaveData.HEIGHT_RESOL,
    /// hollow to 0 and pose to 1.
    /// </summary>
    protected float __currentHeight = 2.5f;
    protected float __currentHollow;
    protected float __currentPose = 4;
    /// <summary>
    /// While true, each Update calculates one combination and advances to the next.
    /// </summary>
    protected bool __savingZones = true;

    // Skills
    public Dictionary<string, float> __skills;

    public GameplayManager gameplayManager;

    /// <summary>
    /// AH2-D: Keys mapping system
    /// </summary>
    public YRKeyMapping keyMapping;
	
	//**************************** PUBLIC ******************************	
	
    // Use this for initialization

    void Start()
    {
        __skills = new Dictionary<string, float>();
        __currentHeight = YRWaveData.HEIGHT_RESOL;
        __currentHollow = 0;
        __currentPose = 1;


        __oldTime = Time.realtimeSinceStartup;

        __engine = new YRGameEngineZones_Surf(__currentHollow, __currentHeight, __currentPose, gameplayManager, keyMapping);



        initTricks();


        //Generation de la zone universelle
        __engine.loadWave(YRXMLWaves.getXMLWave(0), string.Empty, 0, 0f, 0, Random.Range(0, 3), 1, 100f);

        __savingZones = true;
        // The wave loaded above takes Random.Range(0, 3), which with int bounds gives 0, 1 or 2.
        // This call applies the first combination before any Update calculates it.
        __engine.updateZones(0, __currentHollow, __currentHeight, __currentPose);

        YRMaxHeightBones.Init();

        __skills["take_off"] = 100;
        __skills["accel"] = 100;
        __skills["projection"] = 100;
        __skills["technique"] = 100;
        __skills["control"] = 100;
        __skills["tube"] = 100;
        __skills["balance"] = 100;
        __engine.setSkills(__skills);


    }
	
    private void Update() {
        float time = Time.realtimeSinceStartup;

        __dt = time - __oldTime;

        __oldTime = time;

        // Order matters: calcZones works on the shape left by the previous frame's updateZones,
        // and the updateZones at the end of this frame applies the combination that the next frame
        // will calculate.
        if (__savingZones) {
            __engine.calcZones(1, __currentHollow, __currentHeight, __currentPose);

            // Height is the innermost loop, then pose from 1 to 5, then hollow from 0 to 5. Once
            // height reaches MAX_HEIGHT, pose goes up by one and height restarts at HEIGHT_RESOL;
            // after pose 5, hollow goes up and pose restarts at 1.
            if (__currentHeight < YRWaveData.MAX_HEIGHT) {
                __currentHeight += YRWaveData.HEIGHT_RESOL;
            } else if (__currentPose < 5) {
                __currentPose += 1;
                __currentHeight = YRWaveData.HEIGHT_RESOL;
            } else if (__currentHollow < 5) {
                __currentHollow += 1;
                __currentPose = 1;
                __currentHeight = YRWaveData.HEIGHT_RESOL;
            } else {
                // Reached only after the last combination, hollow 5 with pose 5 at full height,
                // has already been calculated above.
                __savingZones = false;
                Debug.Log("Finished!");
                Debug.Log(__engine.getBuffer());
            }
        }

        __engine.updateZones(0, __currentHollow, __currentHeight, __currentPose);
        

    }

    void OnGUI() 
    {
		if (GUI.Button (new Rect (Screen.width / 2 - 50, Screen.height - 50, 100, 20), "Pause")) {
            // Each press adds one more zone calculation for the current values.
            __engine.calcZones(1, __currentHollow, __currentHeight, __currentPose);
		}
	}
	
	//**************************** METHODS ******************************	
	

    public void initTricks()
    {

        Dictionary<YRTrickName, YRTrick> tricks = new Dictionary<YRTrickName, YRTrick>();


        Hashtable difficulty = new Hashtable();
        difficulty["balance_loss_0"] = 0.4f;
        difficulty["balance_loss_100"] = 0.6f;
        difficulty["speed_loss_0"] = 0.4f;
        difficulty["speed_loss_100"] = 0.6f;
        difficulty["exec_time_0"] = 0.9f;
        difficulty["exec_time_100"] = 0.7f;
        difficulty["hollow_min_0"] = 0f;
        difficulty["hollow_max_0"] = 4f;
        difficulty["hollow_min_100"] = 0f;
        difficulty["hollow_max_100"] = 5f;
        difficulty["hollow_opti"] = 3f;
        difficulty["hollow_ponderation"] = 1f;
        difficulty["speed_min_0"] = 0.4f;
        difficulty["speed_max_0"] = 0.6f;
        difficulty["speed_min_100"] = 0.2f;
        difficulty["speed_max_100"] = 0.8f;
        difficulty["speed_opti"] = 0.5f;
        difficulty["speed_ponderation"] = 3f;
        difficulty["angle_min_0"] = -30f;
        difficulty["angle_max_0"] = 45f;
        difficulty["angle_min_100"] = -45f;
        difficulty["angle_max_100"] = 45f;
        difficulty["angle_opti"] = 10f;
        difficulty["angle_ponderation"] = 2f;
        difficulty["pose_min_0"] = 0f;
        difficulty["pose_max_0"] = 3f;
        difficulty["pose_min_100"] = 0f;
        difficulty["pose_max_100"] = 4f;
        difficulty["pose_opti"] = 3f;
        difficulty["pose_ponderation"] = 1f;
        difficulty["height_min_0"] = 0f;
        difficulty["height_max_0"] = 1f;
        difficulty["height_min_100"] = 0f;
        difficulty["height_max_100"] = 1f;
        difficulty["height_opti"] = 0.2f;
        difficulty["height_ponderation"] = 1f;

        // The difficulty table is used only by this trick; NONE is registered with zeros and a
        // null table.
        tricks[YRTrickName.FORWARD_SPIN_BODYBOARD] = new YRTrick(YRTrickName.FORWARD_SPIN_BODYBOARD, "Forward Spin", null, "spin", 0.8f, 5000, false, false, false, 100f, true, 0f, difficulty, 0, 1, 1, 0, 1, 250f, string.Empty, 0f, 0f);


        tricks[YRTrickName.NONE] = new YRTrick(YRTrickName.NONE, "nothing", null, "nothing", 0f, 0f, false, false, false, 0f, false, 0f, null, 0f, 0f, 0f, 0f, 0f, 0f, string.Empty, 0f, 0f);

        __engine.setTricks(tricks);

    }
	
}
