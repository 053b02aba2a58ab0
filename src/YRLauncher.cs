/*
 * Starts and drives the wave engine held by engineController. Start picks a wave, loads it, sets
 * the rider skills and resets the engine, and Update advances the engine each frame by the scaled
 * time since the previous frame. Subclasses fill in the virtual hooks for engine loading, key
 * mapping, tricks, keys and rider textures. The debug helpers share appParams: keyboard shortcuts
 * in ProcessInputs, and an immediate-mode GUI for sun rotation, time scale, wave choice and trick
 * results, plus the FPS and chrono labels.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRLauncher : MonoBehaviour
{
	protected string TAG = "[YRLauncher] - ";

	public YREngineController engineController ;

	protected YRGameEngine __engine;
	// deltatime compute
	protected float __oldTime;
	/// <summary>
	/// Seconds between the two latest Update calls, set by UpdateTimeManagment.
	/// </summary>
	protected float __dt;

	protected float __viewX;

	protected int __incr;
	protected float __currentFPS;
	
	/// <summary>
	/// Names shown as buttons by DrawWaveList, where index i loads YRXMLWaves.getXMLWave(i).
	/// InitDebugWaveList fills it with one entry.
	/// </summary>
	public static List<string> WAVES ;
	/// <summary>
	/// These are written into __skills by InitSkills and again on every ResetEngine, so a change to
	/// them takes effect at the next reset.
	/// </summary>
	public static float SKILL_ACCEL = 100.0f;
	public static float SKILL_BALANCE = 100.0f;
	public static float SKILL_CONTROL = 100.0f;
	public static float SKILL_TUBE = 100.0f;
	public static float SKILL_TAKEOFF = 100.0f;
	public static float SKILL_PROJECTION = 100.0f;
	public static float SKILL_TECHNIQUE = 100.0f;
	public static float SKILL_ALL = 100.0f;
	
	/// <summary>
	/// Maps each skill name to its value and is passed to the engine. It stays null until
	/// InitSkills runs, and ResetEngine depends on it.
	/// </summary>
	public Dictionary<string, float> __skills ;

	protected bool __drawGUI = true;
	protected bool __drawConfigGUI;
	protected bool __drawGUIOnlyFPS;
	protected bool __drawControls;

	public string txt;
	public Dictionary<YRTrickName, YRTrick> tricks;
	public GUIStyle style;

    public GameplayManager gameplayManager;
	public YRKeyMapping keyMapping;
	public YRVisualMapping visualKeyMapping;

	public  UILabel DEBUG_FPS_Label;
	public  UILabel DEBUG_CHRONO_Label;

	private AppParams appParams;
	
	private SkillsGlobalConfigs skillsConfigs;
	
	
	void Start ()
	{
		appParams = AppParams.Instance;
		// Falls back to 60 frames per second when no AppParams instance exists.
		Application.targetFrameRate = appParams != null ? appParams.frameRateLimit : 60;

		__oldTime = Time.time;

		__incr = 0;
		__currentFPS = 0;

		// The order matters: configs come before skills, the SetKeyMapping and LoadEngine hooks
		// run before a wave is loaded, and ResetEngine comes last because it writes into __skills,
		// which InitSkills creates.
		InitConfigs();
		InitDebugWaveList ();
		SetKeyMapping();
		LoadEngine ();
        InitGamePlayManager();

        string waveId = appParams.startWaveID;

        // An empty startWaveID means the wave is taken from the spot selected in the gameplay
        // manager.
        if (waveId == string.Empty)
        {
            waveId = gameplayManager.GetWaveIDFromSelectedSpot();
            Debug.Log("Wave ID From Selected Spot (via GamePlayManager) : " + waveId);
        }
		
		// Inline XML from AppParams takes precedence, and waveId is then ignored. The int
		// overloads of Random.Range exclude the upper bound, so they give 0 to 2 and 0 to 1.
		if ( !string.IsNullOrEmpty(appParams.waveXML)) {
			if (appParams.logLauncher) Debug.Log (TAG + "Load DEBUG Wave from AppParams");
			engineController.engine.loadWave(appParams.waveXML, string.Empty , 0, Random.value, 4, Random.Range(0,3), Random.Range(0,2), 100);
		}
		else
		{
			if (appParams.logLauncher)
				Debug.Log	 (TAG + "LoadWave : " + waveId);
            engineController.engine.loadWave (YRXMLWaves.getXMLWaveFromFile (waveId), string.Empty, 0, Random.value, 4, Random.Range (0, 3), Random.Range (0, 2), 100);
		}
		
		engineController.engine.Enable ();
		
		InitSkills();
		InitTricks ();
		LoadRiderTextures();		
		setKeys ();
		
		
		__drawConfigGUI = false;
		__drawGUIOnlyFPS = false;

		if (appParams != null)
		{
			// Without AppParams the debug GUI keeps its field default and stays on.
			__drawGUI = appParams.showGUIonStartup;
		}
		__drawControls = true;
		
		ResetEngine ();
	}

	void InitConfigs()
	{
		skillsConfigs = GlobalConfigs.Instance.skillsConfigs;
	}

    void InitGamePlayManager()
    {
        if (gameplayManager == null)
        {
            gameplayManager = GameplayManager.Instance;
        }
    }

	void Update()
	{
		UpdateTimeManagment();

		// For example, frames at Time.time 10.00 and 10.02 with an engineSpeed of 0.5 advance the
		// engine by 0.01 seconds.
		engineController.engine.update(__dt * appParams.engineSpeed);

		// Debug key handling and the chrono label are active only in engine-only mode.
		if (appParams.engineOnly)
		{
			ProcessInputs();
		}
		
		UpdateGameplayGUI();
        DrawFPSIndicator();

		if (appParams.engineOnly)
		{
			DrawChronoIndicator();
		}
	}

	void UpdateTimeManagment()
	{
		// passage du deltatime
		float time0 = Time.time;
		// Time.time is scaled by Time.timeScale, so the time scale slider also slows down or
		// speeds up the engine.
		__dt = (time0 - __oldTime);
		__oldTime = time0;
	}

	public void ResetEngine ()
	{
		// The indexer is used here, so the keys must already exist from InitSkills. The static
		// values replace whatever the engine had before.
		__skills["take_off"] = SKILL_TAKEOFF;
		__skills["accel"] = SKILL_ACCEL;
		__skills["projection"] = SKILL_PROJECTION;
		__skills["technique"] = SKILL_TECHNIQUE;
		__skills["control"] = SKILL_CONTROL;
		__skills["tube"] = SKILL_TUBE;
		__skills["balance"] = SKILL_BALANCE;
		engineController.engine.setSkills (__skills);
		
		// After the reset, an update with zero delta, Enable and Play get the engine running
		// again, and the key mapping's input values are reset last.
		engineController.engine.reset ();
		engineController.engine.update (0f);
		engineController.engine.Enable ();
		PlayEngine();
		keyMapping.ResetInputValues();
	}

	void PlayEngine()
	{
		engineController.engine.Play ();
	}

	void ProcessInputs()
	{

		// KeyAction checks go through the InputManager mapping, while the raw KeyCode checks below
		// read keys directly.
		if (InputManager.GetKeyActionDown(KeyAction.EnginePlay))
		{	
			engineController.engine.Play();
		}
		
		if (InputManager.GetKeyActionDown(KeyAction.EngineReset))
		{
			ResetEngine ();
		}
		
		// P is also checked at the end of this method, so a single press both updates the engine
		// with zero delta and toggles the config GUI.
		if (Input.GetKeyDown(KeyCode.P)) // ADV
		{
			engineController.engine.update(0f);
		}
		// T resets the engine without restoring the skills or calling Play, then asks the GC
		// caller for a collection.
		if (Input.GetKeyDown(KeyCode.T)) // ADV
		{
			engineController.engine.reset();
			engineController.GCCaller.HugeCollect();
		}
		
		if (InputManager.GetKeyActionDown(KeyAction.EngineStep))
		{
			engineController.engine.step ();
		}
		

		// Keypad 9 and 8 turn the main audio off and on, and keypad 6 and 5 do the same for the
		// voice audio.
		if (Input.GetKeyDown(KeyCode.Keypad9))
		{
			Debug.Log("Disable main audio");
			YRSoundManager.DisableMainAudio();
			
		}
		if (Input.GetKeyDown(KeyCode.Keypad8))
		{
			Debug.Log("Enable main audio");
			YRSoundManager.EnableMainAudio();
		}
		
		if (Input.GetKeyDown(KeyCode.Keypad6))
		{
			Debug.Log("Disable voice audio");
			YRVoiceOverManager.DisableVoiceAudio();
			
		}
		if (Input.GetKeyDown(KeyCode.Keypad5))
		{
			Debug.Log("Enable voice audio");
			YRVoiceOverManager.EnableVoiceAudio();
		}

		if (Input.GetKeyDown(KeyCode.P)) 
		{
			__drawConfigGUI = !__drawConfigGUI;
		}
	}

	void InitDebugWaveList()
	{
		if (appParams.logLauncher)
		{
			Debug.Log (TAG + "Init wave list");
		}
		WAVES = new List<string>();
		WAVES.Add ("Supersuck");// 0
	}
	
	void InitSkills()
	{
		__skills = new Dictionary<string, float>();
		// The config values are added first and then overwritten by the static SKILL_* values, so
		// the engine receives the statics.
		__skills.Add("take_off", skillsConfigs.SKILL_TAKEOFF);
		__skills.Add("accel", skillsConfigs.SKILL_ACCEL);
		__skills.Add("projection", skillsConfigs.SKILL_PROJECTION);
		__skills.Add("technique", skillsConfigs.SKILL_TECHNIQUE);
		__skills.Add("control", skillsConfigs.SKILL_CONTROL);
		__skills.Add("tube", skillsConfigs.SKILL_TUBE);
		__skills.Add("balance", skillsConfigs.SKILL_BALANCE);
		
		__skills["take_off"] = SKILL_TAKEOFF;
		__skills["accel"] = SKILL_ACCEL;
		__skills["projection"] = SKILL_PROJECTION;
		__skills["technique"] = SKILL_TECHNIQUE;
		__skills["control"] = SKILL_CONTROL;
		__skills["tube"] = SKILL_TUBE;
		__skills["balance"] = SKILL_BALANCE;
		
		engineController.engine.setSkills (__skills);
	}
	
	/// <summary>
	/// Each virtual hook here only logs a warning, and a subclass overrides it to do the real work.
	/// </summary>
	virtual public void InitTricks()
	{
		Debug.LogWarning ("VIRTUAL INIT TRICKS NOTHING TO DO !");
	}
	
	virtual public void setKeys()
	{
		Debug.LogWarning ("VIRTUAL SET KEYS NOTHING TO DO !");
	}

	virtual public void SetKeyMapping()
	{
		Debug.LogWarning ("VIRTUAL SET KEY MAPPING NOTHING TO DO !");
	}

	virtual protected void LoadRiderTextures()
	{
		Debug.LogWarning ("VIRTUAL LOAD TEXTURES NOTHING TO DO !");
	}

	virtual protected void LoadEngine()
	{
		Debug.LogWarning ("VIRTUAL LOAD ENGINE NOTHING TO DO !");
	}
	
	public float getFpsValue()
	{
		return __currentFPS;
	}

	void InitGUI()
	{
		style = new GUIStyle();
		style.fontSize = 25;
		style.normal.textColor = Color.white;
	}

	public void ToggleDebugGUI() 
	{
		__drawGUI = !__drawGUI;
	}
	
	public void ToggleConfigGUI()
	{
		__drawConfigGUI = !__drawConfigGUI;
	}
	
	void UpdateGameplayGUI()
	{
        if (gameplayManager == null)
        {
            return;
        }
        
        // Returns early when there is no gameplay manager. Speed is truncated to an int, so 12.9
        // becomes 12.
        gameplayManager.CurrentBalance = engineController.engine.getRiderBalance();
        gameplayManager.CurrentSpeed = (int)engineController.engine.GetRiderXSpeed();
	}

	void OnGUIZ() 
	{
		// Nothing is drawn while the debug GUI is off, and in FPS-only mode only the FPS indicator
		// is updated.
		if (!__drawGUI)
		{
			return;
		}
		
		DrawFPSIndicator();
		
		if (__drawGUIOnlyFPS)
		{
			return;
		}

		// Each unit is one percent of the screen size, and DrawConfigGUI scales it into buttons
		// 10% of the width wide and 15% of the height tall.
		float btnWidth = Screen.width * 0.01f;
		float btnHeight= Screen.height * 0.01f;
		float dpi = Screen.dpi;
		if (dpi == 0.0f)
		{
			dpi = 1.0f;
		}
		
		if (__drawConfigGUI)
		{
			DrawConfigGUI(btnWidth, btnHeight);
		}
		else
		{
			UpdateTimeScale();
		}
	}

	void DrawConfigGUI (float btnWidth, float btnHeight)
	{
		// For example, at 1920x1080 posx is 192 and posy is 162, so ystart is 1080 - 324 - 25 =
		// 731 and the arrow buttons sit near the bottom-left corner.
		float posx = btnWidth * 10;
		float posy = btnHeight * 15;
		
		float xstart = 25;
		float ystart = Screen.height - posy*2 - 25;
		
		// RepeatButton returns true on each GUI pass while it is held, so the sun keeps rotating
		// by these Euler degrees.
		if (GUI.RepeatButton(new Rect(xstart,ystart - posy ,posx, posy), "Left"))
		{
			appParams.sun.Rotate(new Vector3(1f,1f,0f));
		}
		if (GUI.RepeatButton(new Rect(xstart + posx,ystart -2* posy ,posx, posy), "Up"))
		{
			appParams.sun.Rotate(new Vector3(1f,0f,0f));
		}
		if (GUI.RepeatButton(new Rect(xstart+2*posx,ystart -2*posy+posy ,posx, posy), "Right"))
		{
			appParams.sun.Rotate(new Vector3(0f,-1f,0f));
		}
		if (GUI.RepeatButton(new Rect(xstart+posx,ystart -2*posy+posy ,posx, posy), "Down"))
		{
			appParams.sun.Rotate(new Vector3(-1f,0f,0f));
		}
		
		DrawTimeScaleSlider(200);
		DrawWaveList();
		
		YRScoreManager engineScoreManager =  engineController.engine.getScoreManager();
		YRScoreEvent evt = engineScoreManager.popEvent();
		// Drains every pending score event. Only TRICK_DONE events change txt, and all other
		// events are dropped.
		while (evt != null)
		{
			if (evt.GetEventType() == YRScoreEventType.TRICK_DONE)
			{
				int num = (int) evt.getParam("index");
				YRTrickDone td = engineScoreManager.getTrickDone(num);
				// The trick id must be a key in tricks, which a subclass fills in InitTricks, or
				// the lookup throws.
				YRTrick t = tricks[td.idTrick];
				// Timing is truncated to a whole percent, so 0.876 shows as 87%.
				int percent = (int)(td.timing * 100.0f);
				txt = t.getScreenName()+ " : " + percent + "%";
			}
			evt = engineScoreManager.popEvent();
		}
		
		GUI.Label(new Rect(Screen.width*0.5f-200f, Screen.height-100, 400f, 100f), txt, style);
		DrawSkillsinfo();
	}

	void DrawControlGUI (float btnWidth, float btnHeight)
	{
		float posx = btnWidth * 10;
		float posy = btnHeight * 15;
		
		float xstart = 25;
		float ystart = Screen.height - posy*2 - 25;
		
		if (GUI.RepeatButton (new Rect (xstart + posx * 3.5f, ystart + posy, posx, posy), "Brake"))
			engineController.engine.SetBrake (true);
		
		if (GUI.Button (new Rect (xstart + posx * 3.5f, ystart, posx, posy), "Reset"))
			ResetEngine ();
		
		if (GUI.Button (new Rect (xstart + posx * 4.5f, ystart, posx, posy), "Config"))
				__drawConfigGUI = !__drawConfigGUI;
		
		xstart = Screen.width - posx * 2 - 25;
	}

	void DrawFPSIndicator()
	{
		__incr++;
		// FPS is sampled on every 20th call, so a smoothDeltaTime of 0.016 gives 62.5.
		if (__incr % 20 == 0)
		{
			__currentFPS = 1 / Time.smoothDeltaTime;
			DEBUG_FPS_Label.text = __currentFPS.ToString();
		}
	}

	void DrawChronoIndicator()
	{
		DEBUG_CHRONO_Label.text = YREngineController.Instance.engine.getScoreManager().getWaveTime().ToString();
	}

	void DrawTimeScaleSlider(float startTop)
	{
		float parsedScale;
		
		GUI.Label(new Rect(25,startTop,75,50), "Time Scale :");
		if (appParams == null)
		{
			// Without AppParams the slider sets Time.timeScale directly, over the range 0 to 2.
			Time.timeScale = GUI.HorizontalSlider (new Rect (100, startTop + 10, 150, 20), Time.timeScale, 0.0F, 2.0F);
			// The text field allows 3 characters. A parsable entry replaces the slider value, and
			// unparsable text leaves the value as it was.
			if (float.TryParse( GUI.TextField (new Rect (250, startTop, 30, 20), Time.timeScale.ToString (), 3), out parsedScale ))
				Time.timeScale = parsedScale;
		}
		else
		{
			appParams.timeScale = GUI.HorizontalSlider (new Rect (100, startTop + 10, 150, 20), appParams.timeScale, 0.0F, 2.0F);
			if (float.TryParse( GUI.TextField (new Rect (250, startTop, 30, 20), appParams.timeScale.ToString (), 3), out parsedScale ))
				appParams.timeScale = parsedScale;
			
			// With AppParams the value is kept there and copied to Time.timeScale on every call.
			Time.timeScale = appParams.timeScale;
		}
	}

	void UpdateTimeScale()
	{

	}

	void DrawBalanceAndSpeedIndicators()
	{
		GUI.Label(new Rect(25, Screen.height-30,75,50), "BALANCE :");
		// The slider's return value is discarded, so these sliders act as read-only gauges from 0
		// to 1.
		GUI.HorizontalSlider(new Rect(150,Screen.height-25, Screen.width-300,50), engineController.engine.getRiderBalance(), 0.0f, 1.0f);
		
		GUI.Label(new Rect(25, Screen.height-55,75,50), "SPEED :");
		GUI.HorizontalSlider(new Rect(150,Screen.height-50, Screen.width-300,50), engineController.engine.getRiderSpeed(), 0.0f, 1.0f);
	}

	void DrawCamerasSwitcher(float startTop)
	{
		Dictionary <string , YRCameraParams> cameras = engineController.engine.getCamerasList();
		int i = 0;
		foreach (string cameraName in cameras.Keys) {
			// Draws one 20-pixel button per camera, stacked in the dictionary's key order.
			if (GUI.Button (new Rect (25, startTop + i * 20, 150, 20), cameraName)) 
			{
				engineController.engine.SwitchCamera (cameraName);
			}
			++i;
		}
	}

	void DrawWaveList()
	{
		for (int i=0; i< WAVES.Count; i++)
		{
			if (GUI.Button (new Rect (Screen.width-150, 25+i*20, 150, 20), WAVES[i]))
			{
				// Loads wave i and resets right away, so the skills are restored and the engine is
				// playing again.
				engineController.engine.loadWave(YRXMLWaves.getXMLWave(i) , string.Empty, 0, Random.value, 0, Random.Range(0,3), Random.Range(0,2), 100);
				ResetEngine ();
			}
			
		}
	}
	
	void DrawSkillsinfo()
	{
	}
}//public class YRLauncher : MonoBehaviour
