/*
 * Gives scene code one shared component holding ten tuning sections, each set in the inspector.
 * Instance finds or builds that component on first use and caches it. Awake reports every section
 * left unset. ExportConfigs gathers each section's ToJson into one object keyed by the field name.
 * processLoadedData passes the sub-object under those same keys to each section's InitFromJson, so
 * exported text can be read back section by section. The file-writing, loading and folder-opening
 * methods only log a message.
 */
using UnityEngine;
using System.IO;

public class GlobalConfigs : MonoBehaviour
{
	/// <summary>
	/// Cached result of Instance; stays null until the getter first runs.
	/// </summary>
	private static GlobalConfigs mInstance = null;

	public SkillsGlobalConfigs	skillsConfigs;
	public TakeOffGlobalConfigs	takeOffConfigs;
	public GlisseGlobalConfigs	glisseConfigs;
	public AnimationGlobalConfigs animConfigs;
	public CutbackGlobalConfigs	cutbackConfigs;
	public TricksGlobalConfigs	tricksConfigs;
	public TrickTimingsGlobalConfigs trickTimingsConfigs;
	public RidingScoreGlobalConfigs ridingScoreConfigs;
	public TrickScoreGlobalConfigs trickScoreConfigs;
	public StepTrickScoreGlobalConfigs stepTrickScoreConfigs;

	public string	exportedFolderPath = "./Exported/";

	//--------------------------------------------------
	// CONF CREATION

	public static GlobalConfigs Instance {
		get {
			// Lookup order is the cached reference, then any GlobalConfigs component already in
			// the scene, then a GameObject named after the type, and only if none exists a new
			// GameObject; the component is added to whichever object was found or made.
			if (mInstance == null) {
				mInstance = (GlobalConfigs)FindObjectOfType(typeof(GlobalConfigs));
				if (mInstance == null) {
					// For this type, declared outside any namespace, ToString gives GlobalConfigs,
					// which is both the name searched for and the name given to a new object.
					string sCTRLName = typeof(GlobalConfigs).ToString();
					var oCTRL = GameObject.Find(sCTRLName);

					if(oCTRL == null) {
						oCTRL = new GameObject();
						oCTRL.name = sCTRLName;
					}

					// A component added here has every section reference null, so its Awake logs
					// one error per section, and ExportConfigs or processLoadedData would then
					// throw on the first section they touch.
					mInstance = oCTRL.AddComponent<GlobalConfigs>();
				}
			}

			return mInstance;
		}
	}

	//--------------------------------------------------
	// INITIALIZATION

	public void 			Awake()
	{
		CheckAllConfigs();
	}

	private void 			CheckAllConfigs()
	{
		if (skillsConfigs == null) {
			Debug.LogError("GLOBAL CONFIGS : MISSING SKILLS PARAMS");
		}

		if (takeOffConfigs == null) {
			Debug.LogError("GLOBAL CONFIGS : MISSING TAKE OFF PARAMS");	
		}

		if (glisseConfigs == null) {
			Debug.LogError("GLOBAL CONFIGS : MISSING GLISSE PARAMS");			
		}

		if (animConfigs == null) {
			Debug.LogError("GLOBAL CONFIGS : MISSING ANIMS PARAMS");			
		}

		if (cutbackConfigs == null) {
			Debug.LogError("GLOBAL CONFIGS : MISSING CUTBACK PARAMS");				
		}

		if (tricksConfigs == null) {
			Debug.LogError("GLOBAL CONFIGS : MISSING TRICKS PARAMS");	
		}

		if (trickTimingsConfigs == null) {
			Debug.LogError("GLOBAL CONFIGS : MISSING TRICKS TIMINGS PARAMS");	
		}

		if (ridingScoreConfigs == null) {
			Debug.LogError("GLOBAL CONFIGS : MISSING RIDING SCORES PARAMS");	
		}

		if (trickScoreConfigs == null) {
			Debug.LogError("GLOBAL CONFIGS : MISSING TRICKS SCORES PARAMS");	
		}

		if (stepTrickScoreConfigs == null) {
			Debug.LogError("GLOBAL CONFIGS : MISSING STEP TRICKS SCORES PARAMS");	
		}

	}


	//--------------------------------------------------
	// EXPORTER

	public void            ExportConfigs()
	{
		// A section left null makes its ToJson call throw before WriteToFile is reached, so the
		// errors Awake logs are worth checking first.
		JSONObject json = new JSONObject();

		json.AddField ("skillsConfigs"			, skillsConfigs.ToJson());
		json.AddField ("takeOffConfigs"			, takeOffConfigs.ToJson());
		json.AddField ("glisseConfigs"			, glisseConfigs.ToJson());
		json.AddField ("animConfigs"			, animConfigs.ToJson());
		json.AddField ("cutbackConfigs"			, cutbackConfigs.ToJson());
		json.AddField ("tricksConfigs"			, tricksConfigs.ToJson());
		json.AddField ("trickTimingsConfigs"	, trickTimingsConfigs.ToJson());
		json.AddField ("ridingScoreConfigs"		, ridingScoreConfigs.ToJson());
		json.AddField ("trickScoreConfigs"		, trickScoreConfigs.ToJson());
		json.AddField ("stepTrickScoreConfigs"	, stepTrickScoreConfigs.ToJson());

		// print(true) asks for indented output; WriteToFile and OpenExportedFolder here only log,
		// so no file is produced.
		WriteToFile (json.print(true));
		OpenExportedFolder ();

	}


	//--------------------------------------------------
	// IMPORTER 

	private void			processLoadedData(WWW data)
	{
		Debug.Log ("JSON : " + data.text);

		JSONObject	dataJson = JSONObject.Create(data.text);

		skillsConfigs.InitFromJson		(dataJson.GetField("skillsConfigs"));
		takeOffConfigs.InitFromJson		(dataJson.GetField("takeOffConfigs"));
		glisseConfigs.InitFromJson		(dataJson.GetField("glisseConfigs"));
		animConfigs.InitFromJson		(dataJson.GetField("animConfigs"));
		cutbackConfigs.InitFromJson		(dataJson.GetField("cutbackConfigs"));
		tricksConfigs.InitFromJson		(dataJson.GetField("tricksConfigs"));
		trickTimingsConfigs.InitFromJson(dataJson.GetField("trickTimingsConfigs"));
		ridingScoreConfigs.InitFromJson	(dataJson.GetField("ridingScoreConfigs"));
		trickScoreConfigs.InitFromJson	(dataJson.GetField("trickScoreConfigs"));
		stepTrickScoreConfigs.InitFromJson	(dataJson.GetField("stepTrickScoreConfigs"));
	}

	public void				WriteToFile(string json)
	{
		Debug.Log ("UNAVAILABLE");
	}
		
	public string			LoadConfigsData()
	{
		Debug.Log ("UNAVAILABLE IN WEB PLAYER");
		return string.Empty;
	}
	public void				ImportConfigs()
	{

	}
	public void				OpenExportedFolder()
	{
		Debug.Log ("UNAVAILABLE IN WEB PLAYER");
	}

}
