/*
 * Holds the game's debug and configuration switches on one scene component, reached through a
 * lazily resolved singleton. Other code reads these public fields to choose logging, inputs and
 * wave behaviour. Start picks the wave material from debugShaderWave, and ToggleWaveShader swaps
 * it at runtime. The L key turns log display and the pause between waves on or off together.
 */
using UnityEngine;

public class AppParams : MonoBehaviour {
    
	//private static
	private static AppParams mInstance = null;
	
	public bool engineOnly = true;
	[Header("Configs")]
	public bool remote = false;
	public bool showInputs = false;
	public bool useFakeRider = false;
	public bool ignoreLockedTricks = false;
	public bool lockRandomWave = false;
	
	public bool debugShaderWave = false;
	
	//LOGS
	[Header("Logs")]
	public bool logLauncher = false;
	public bool logWave = false;
	public bool logRider = false;
	public bool logAnims = false;
	public bool logTakeOff = false;
	public bool logAir = false;
	public bool logTricks = false;
	public bool logTube = false;
	public bool logSkills = false;
	public bool logCutback = false;
	public bool logScore = false;
	public bool logChallenges = false;
	public bool logCompetition = false;
	public bool logEnvironment = false;
	public bool logInputs = false;
	public bool logUI = false;
	public bool logSounds = false;
	public bool logCameras = false;
	public bool logOutfit = false;
	
	public bool logGarbageCollector = false;
	public bool logDeprecated = false;
	
	public bool PauseBetweenEachWave = false;
	public bool ShowLog = false;
	
	/// <summary>
	/// Range only limits the Inspector slider; code can still assign values outside 0 to 2.
	/// </summary>
	[Range(0,2)]
	public float timeScale = 1.0f;
	
	public bool surf = false;
	
	public YRInputDevice inputDevice;
	
	[Range(-1,1)]
	public float engineSpeed = 1.0f;
	[Range(0,999)]
	public int frameRateLimit = 0;

	public YRWaveShaderPilot waveShader = null;
	public Material materialWave = null;
	public Material materialWaveDebug = null;
	
	public Transform sun = null;
	
	public string startWaveID = string.Empty;
	
	//-------------
	// ACCESSORS
	//-------------
	public static AppParams Instance {
		get{
			if(mInstance == null) {
				// An existing component in the scene is preferred, so values set in the Inspector
				// are the ones returned.
				mInstance = (AppParams)FindObjectOfType(typeof(AppParams));
				if(mInstance == null) {
					// The type name is "AppParams", so a GameObject with that name is reused when
					// one exists, and is created otherwise.
					string instanceName = typeof(AppParams).ToString();
					GameObject instanceGO = GameObject.Find(instanceName);
					if(instanceGO == null)
						instanceGO = new GameObject(instanceName);
					// A component added here starts with the field defaults: every log flag false,
					// timeScale 1 and no shader or materials assigned.
					mInstance = instanceGO.AddComponent<AppParams>();
				}
			}
			return mInstance;
		}
	}
	public bool showGUIonStartup = false;
	public UIRoot debugGUI = null;

	public string waveXML = string.Empty;
	
	public Camera GOProCam;
	public Camera thirdPersCam;

	//--------------
	// PRVIATE 
	//--------------
	
	// Use this for initialization
	void Awake () {
	}
	
	// Use this for initialization
	void Start () {
		// With no shader pilot assigned, no material is chosen; the selected material is assigned
		// as is, even when it is unset.
		if(waveShader != null) waveShader.waveMaterial = debugShaderWave ? materialWaveDebug : materialWave;
    }

    // Update is called once per frame
	void Update () {
        // Both flags are set from ShowLog alone, so after any press they are equal, even if they
        // started out different.
        if(Input.GetKeyDown(KeyCode.L)) {
            if(ShowLog) {
                ShowLog = false;
                PauseBetweenEachWave = false;
            } else {
                ShowLog = true;
                PauseBetweenEachWave = true;
            }
        }
    }

	/// <summary>
	/// Needs waveShader to be assigned. The flag and the material change together, so
	/// debugShaderWave keeps matching the material that Start would pick.
	/// </summary>
	public void ToggleWaveShader() {
		if(debugShaderWave) {
			waveShader.waveMaterial = materialWave;
			debugShaderWave = false;
		} else {
			waveShader.waveMaterial = materialWaveDebug;
			debugShaderWave = true;
		}
	}

	/// <summary>
	/// Run from the component's context menu in the Inspector. It clears the flags listed below and
	/// leaves logTube and logUI unchanged.
	/// </summary>
	[ContextMenu("Log Nothing")]
	public void LogNothing() {
		logLauncher = false;
		logWave = false;
		logRider = false;
		logAnims = false;
		logTakeOff = false;
		logAir = false;
		logTricks = false;
		logSkills = false;
		logCutback = false;
		logScore = false;
		logChallenges = false;
		logCompetition = false;
		logEnvironment = false;
		logInputs = false;
		logSounds = false;
		logCameras = false;
		logOutfit = false;
		logGarbageCollector = false;
		logDeprecated = false;
	}
}
