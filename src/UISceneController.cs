/*
 * Central controller for the trailer editing UI. The Return key toggles the trailer panel, pausing
 * or resuming the engine, and M opens the main screen. For the sun color and six wave shader
 * colors, a Select method closes the current screen and opens the shared color picker. It passes
 * the current value, a setter that applies each preview live, and a callback that reopens the
 * screen on both OK and Cancel. ExportData writes wave, sun and sky settings as an XML fragment to
 * a timestamped file under ./Exported/ and opens that folder.
 */
using UnityEngine;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;

public class UISceneController : MonoBehaviour {
	/// <summary>
	/// Backing field of the lazily found or created instance returned by Instance.
	/// </summary>
	private static UISceneController mInstance;

	public bool showTrailerUI = false;
	public GameObject trailerUI;
	public UITools tools;

	public UITrailerMainScreen mainScreen;
	public UITrailerSkyColorScreen skyScreen;
	public UITrailerWaveScreen waveScreen;
	
	public UITrailerLoadSkyScreen loadSkyScreen;
	public UITrailerLoadWaveScreen loadWaveScreen;

	public UILogScreen logScreen;

	private YREnvironment environment;
	private YRSky sky;
	private YRSun sun;
	private YRWaveShaderPilot wave;

	private string exportedFolderPath = "./Exported/";

	public static UISceneController Instance
	{
		get 
		{
			if (mInstance == null)
			{
				// Lookup order: any existing component in the scene, then a GameObject named after
				// the type, created if missing, which gets a new component added.
				mInstance = (UISceneController) FindObjectOfType(typeof(UISceneController));
				if (mInstance == null)
				{
					string name = typeof(UISceneController).ToString();
					GameObject go = GameObject.Find(name);
					if (go == null) {
						go = new GameObject();
						go.name = name;
					}
					mInstance = go.AddComponent<UISceneController>();
				}
			}
			return mInstance;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Caches the sky, sun and wave shader used by the color and export methods, so those
		// methods depend on Start having run.
		environment = YREnvironment.Instance;
		sky = environment.sky;
		sun = environment.sun;
		wave = environment.waveShader;
	}
	
	// Update is called once per frame
	void Update () {
		// showTrailerUI is the only record of which state is current, so ShowTrailerUI and
		// HideTrailerUI must keep it in step with the panel.
		if (Input.GetKeyDown(KeyCode.Return)) {
			if (!showTrailerUI) {
				ShowTrailerUI();
			} else {
				HideTrailerUI();
			}
		}

		if(Input.GetKeyDown(KeyCode.M)) {
			mainScreen.Open();
		}
	}

	public void ShowTrailerUI () {
		showTrailerUI = true;
		trailerUI.SetActive(true);
		YREngineController.Instance.engine.PauseWithLowDelta ();
	}

	public void HideTrailerUI () {
		showTrailerUI = false;
		trailerUI.SetActive(false);
		YREngineController.Instance.engine.Play();
		// Hiding the panel also hides the sun gizmo.
		YREnvironment.Instance.sun.guizmo.SetActive(false);
	}

	public void OpenSkyScreen () {
		Debug.Log("Open Sky Screen");
		
		skyScreen.Open (environment.sun, environment.sky, mainScreen.Open);
	}

	public void CloseSkyScreen () {
		skyScreen.Close ();
	}

	public void SelectSunColor () {
		CloseSkyScreen ();
		// The sun stores its color as hex text, which is converted for the picker. OpenSkyScreen
		// is both the OK and the Cancel callback, so the sky screen reopens either way. On Cancel
		// the picker has already sent the initial color back through SetSunColor.
		tools.OpenColorPicker (ColorTool.HexToColor(sun.color), SetSunColor, OpenSkyScreen, OpenSkyScreen);
	}

	public void SetSunColor (Color sunColor) {
		sun.SetSunColor (sunColor);
	}

	public void SetSunIntensity (float sunIntensity) {
		sun.SetSunIntensity (sunIntensity);
	}

	public void OpenWaveScreen () {
		Debug.Log ("Open Wave Screen");
		waveScreen.Open(environment.waveShader, mainScreen.Open);
	}

	public void CloseWaveScreen () {
		Debug.Log ("Close Wave Screen");
		waveScreen.Close();
	}

	public void SelectWaveMainColor () {
		CloseWaveScreen();
		// The wave colors follow the same pattern: close the wave screen, preview live through the
		// matching setter, and reopen the wave screen on OK or Cancel.
		tools.OpenColorPicker (wave.GetMainColor(), SetWaveMainColor, OpenWaveScreen, OpenWaveScreen);
	}

	public void SetWaveMainColor (Color mainColor) {
		wave.SetMainColor (mainColor);
	}

	public void SelectWaveReflectColor () {
		CloseWaveScreen();
		tools.OpenColorPicker (wave.GetReflectColor(), SetWaveReflectColor, OpenWaveScreen, OpenWaveScreen);
	}

	public void SetWaveReflectColor (Color reflectColor) {
		wave.SetReflectColor (reflectColor);
	}

	public void SelectWaveSpecColor () {
		CloseWaveScreen();
		tools.OpenColorPicker (wave.GetSpecColor(), SetWaveSpecColor, OpenWaveScreen, OpenWaveScreen);
	}

	public void SetWaveSpecColor (Color specColor) {
		wave.SetSpecColor (specColor);
	}

	public void SelectWaveFlatColor () {
		CloseWaveScreen();
		tools.OpenColorPicker (wave.GetFlatColor(), SetWaveFlatColor, OpenWaveScreen, OpenWaveScreen);
	}

	public void SetWaveFlatColor (Color waveFlatColor) {
		wave.SetFlatColor (waveFlatColor);
	}

	public void SelectWaveBottomColor () {
		CloseWaveScreen();
		tools.OpenColorPicker (wave.GetBottomColor(), SetWaveBottomColor, OpenWaveScreen, OpenWaveScreen);
	}

	public void SetWaveBottomColor (Color waveBottomColor) {
		wave.SetBottomColor (waveBottomColor);
	}

	public void SelectWaveLipColor () {
		CloseWaveScreen();
		tools.OpenColorPicker (wave.GetLipColor(), SetWaveLipColor, OpenWaveScreen, OpenWaveScreen);
	}

	public void SetWaveLipColor (Color waveLipColor) {
		wave.SetLipColor (waveLipColor);
	}

	public void ExportData () {
		Debug.Log ("Export Data");

		StringBuilder sb = new StringBuilder ();

		sb.Append ("<info>Export Standalone tool - " + System.DateTime.Now.ToString("MM-dd-yy") + "</info>\n");
		sb.Append ("<color>\n");
		// Colors are written as lowercase hex strings.
		sb.Append ("\t<param type='color' name='_Color' value='" + ColorTool.ColorToHex(wave.GetMainColor()).ToLower() + "'/>\n");
		sb.Append ("\t<param type='color' name='_SpecColor' value='" + ColorTool.ColorToHex(wave.GetSpecColor()).ToLower() + "'/>\n");
		sb.Append ("\t<param type='color' name='_ReflectColor' value='" + ColorTool.ColorToHex(wave.GetReflectColor()).ToLower() + "'/>\n");
		// The properties _Section1CC, _Section2CC and _Section3CC hold the flat, bottom and lip
		// colors.
		sb.Append ("\t<param type='color' name='_Section1CC' value='" + ColorTool.ColorToHex(wave.GetFlatColor()).ToLower() + "'/>\n");
		sb.Append ("\t<param type='color' name='_Section2CC' value='" + ColorTool.ColorToHex(wave.GetBottomColor()).ToLower() + "'/>\n");
		sb.Append ("\t<param type='color' name='_Section3CC' value='" + ColorTool.ColorToHex(wave.GetLipColor()).ToLower() + "'/>\n");
		// Floats and euler angles are written with invariant culture number formatting.
		sb.Append ("\t<param type='float' name='_Shininess' value='" + wave.GetShininessFactor().ToString(CultureInfo.InvariantCulture) + "'/>\n");
		sb.Append ("\t<param type='float' name='_calmVSchoppy' value='" + wave.GetCalmVsChoppyFactor().ToString(CultureInfo.InvariantCulture) + "'/>\n");
		sb.Append ("</color>\n");
		sb.Append ("<sun ");
		// The sun color is read from its light component, while the intensity comes from the sun's
		// own field.
		sb.Append ("color=\"" + ColorTool.ColorToHex(sun.light.color).ToLower() + "\" ");
		sb.Append ("intensity=\"" + sun.intensity.ToString(CultureInfo.InvariantCulture) + "\" ");
		// Only pitch and yaw are exported, and z is written as a literal 0: eulerAngles (30, 120,
		// 5) is written as (30,120,0).
		sb.Append ("orientation=\"" + "(" + sun.transform.rotation.eulerAngles.x.ToString(CultureInfo.InvariantCulture) + "," + sun.transform.rotation.eulerAngles.y.ToString(CultureInfo.InvariantCulture) + ",0)" + "\" ");
		// The skybox name is cut at its first dot: sky.png becomes sky, and a.b.png becomes a.
		sb.Append ("skybox=\"" + sky.GetTextureName ().Split('.')[0] + "\" ");
		// Only the sky's yaw is exported.
		sb.Append ("skyOrientation=\"" + sky.transform.rotation.eulerAngles.y.ToString(CultureInfo.InvariantCulture) + "\"");
		sb.Append ("/>\n");

		Debug.Log (sb.ToString());

		WriteToFile (sb.ToString ());
		OpenExportedFolder ();
	}

	private void WriteToFile (string xml) {
		Debug.Log("exportedFolderPath : " + exportedFolderPath);
		// This logged name comes from its own ToFileTime call, so it can differ from the name of
		// the file actually created.
		Debug.Log("CreateText : " + exportedFolderPath + "Export_" + System.DateTime.Now.ToFileTime()); 
		
		// Create Export folder if does not exists
		if(!Directory.Exists(Path.GetFullPath(exportedFolderPath))) {
			Directory.CreateDirectory(Path.GetFullPath(exportedFolderPath));
		}
		
		// The name embeds the current time as a file time in 100-nanosecond ticks, so each export
		// normally gets its own file.
		StreamWriter writer = File.CreateText (exportedFolderPath + "Export_" + System.DateTime.Now.ToFileTime () + ".xml");   
		writer.Write(xml);
		writer.Close();
	}

	public void OpenExportedFolder () {
		// Check if Exported folder exists
		if(Directory.Exists(Path.GetFullPath(exportedFolderPath))) {
			Debug.Log ("Exported File Exists");
		} else { // Create Exported folder
			Debug.Log("Create Exported folder : " + Path.GetFullPath(exportedFolderPath));
			Directory.CreateDirectory(Path.GetFullPath(exportedFolderPath));
		}
		
		// Open Exported folder
		OpenFileBrowser.Open(Path.GetFullPath(exportedFolderPath));
	}
}
