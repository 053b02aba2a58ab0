/*
 * Drives a sky object's position, yaw and texture. Setters and public methods only store a target
 * value and raise a flag. Update applies flagged changes to the transform once per frame and then
 * clears the flag. In the editor, Update also compares the public fields against the baseline
 * recorded by InitParams, so inspector edits get applied, and it runs InitSky when
 * initSkyRequested is set. Textures are swapped on skyMaterial's mainTexture and loaded by name
 * from a Resources folder.
 */
using UnityEngine;

public class YRSky : MonoBehaviour {

	#region Editor
	
	public bool runInEditMode = false;
	/// <summary>
	/// Editor trigger: when set, the next editor Update calls InitSky, which clears it again.
	/// </summary>
	public bool initSkyRequested = false;
	#endregion
	
	public Transform skyTransform;
	
	private Material _skyMaterial;
	/// <summary>
	/// Assigning also pushes the material onto the renderer through UpdateSkyMaterial.
	/// </summary>
	public Material skyMaterial {
		get { return _skyMaterial; }
		set {
			_skyMaterial = value;
			UpdateSkyMaterial();
		}
	}
	
	public const string TexturesPath = "SkyBoxesTextures";
	
	// Position
	private Vector3 initialPosition;
	public Vector3 skyPosition;
	private Vector3 lastSkyPosition;
	private bool skyPositionNeedsUpdate = false;
	
	// Rotation
	private float initialSkyRotation;
	[Range(0, 360)]
	private float _skyOrientation;
	public float skyOrientation {
		get { return _skyOrientation; }
		set { _skyOrientation = value; }
	}
	
	private float lastSkyOrientation;
	private bool skyOrientationNeedsUpdate = false;
	
	
	/*                    */
	/* MonoBehaviour Part */
	/*                    */
	
	// Use this for initialization
	void Awake () {
		skyTransform = transform;
		// Goes through the property setter, so the renderer's material is reassigned here as well.
		skyMaterial = renderer.sharedMaterial;
		if(skyMaterial == null){
			Debug.LogWarning("No material on sky O_O");
		}
		
		// World position at startup; InitSky restores skyPosition to this value.
		initialPosition = skyTransform.position;
		
		// Baseline for editor change detection, taken before any edits.
		InitParams();
	}
	
	void Update () {
		if(Application.isEditor)
		{
			// Editor only: CheckParams raises the flags for values edited in the inspector. It
			// compares against the InitParams baseline, which applying does not refresh, so a
			// differing value is reapplied on each editor frame.
			CheckParams();
			if(initSkyRequested)
			{
				InitSky();
			}
		}
		// Flags are consumed here, so several setter calls in one frame cost a single transform
		// write with the last value.
		if(skyPositionNeedsUpdate)
		{
			UpdateSkyPosition();
		}
		if(skyOrientationNeedsUpdate)
		{
			UpdateSkyOrientation();
		}
	}

	
	/*                   */
	/* Update Functions  */
	/*                   */
	
	private void UpdateSkyPosition()
	{
		skyTransform.localPosition = skyPosition;
		skyPositionNeedsUpdate = false;
	}
	
	private void UpdateSkyOrientation()
	{
		// Yaw only, around world up; for example, skyOrientation 90 gives Euler(0, 90, 0).
		// Rotation is written in world space, while position uses localPosition.
		Quaternion skyRotation = Quaternion.Euler(Vector3.up * skyOrientation);
		skyTransform.rotation = skyRotation;
		skyOrientationNeedsUpdate = false;
	}
	
	/*                    */
	/* Initialize Methods */
	/*                    */
	
	public void InitSky()
	{
		skyPosition = initialPosition;
		// Resets to 0, not to the angle stored by SetInitialSkyOrientation; ResetSkyOrientation is
		// the way back to that angle.
		skyOrientation = 0f;
		// Re-baselines after the reset so CheckParams does not immediately see a difference.
		InitParams();
		skyPositionNeedsUpdate = true;
		skyOrientationNeedsUpdate = true;
		initSkyRequested = false;
	}
	
	private void InitParams()
	{
		lastSkyPosition = skyPosition;
		lastSkyOrientation = skyOrientation;
	}
	
	private void CheckParams()
	{
		if(lastSkyPosition != skyPosition)
		{
			skyPositionNeedsUpdate = true;
		}
		if(lastSkyOrientation != skyOrientation)
		{
			skyOrientationNeedsUpdate = true;
		}
	}
	
	/*                    */
	/* Transform  Methods */
	/*                    */
	
	public void SetSkyPosition(Vector3 position)
	{
		skyPosition = position;
		skyPositionNeedsUpdate = true;
	}
	
	public void SetInitialSkyOrientation(float angle)
	{
		// Kept so ResetSkyOrientation can return to this angle later.
		initialSkyRotation = angle;
		SetSkyOrientation(angle);
	}
	
	public void SetSkyOrientation(float angle)
	{
		skyOrientation = angle;
		skyOrientationNeedsUpdate = true;
	}
	
	public void RotateSky(float angle)
	{
		skyOrientation += angle;
		// C# remainder keeps the sign: 350 + 20 gives 10, but -30 stays -30, so the value lies in
		// (-360, 360).
		skyOrientation %= 360;
		skyOrientationNeedsUpdate = true;
	}
	
	
	/*                    */
	/* General Methods    */
	/*                    */
	
	public void UpdateSkyMaterial()
	{
		renderer.material = skyMaterial;
	}
	
	
	public void ChangeWeather(int idSky){

		Debug.LogError("[YRSky] ChangeWeather(int idSky) is not correctly implemented.");
	}
	
	public void ChangeWeather(Texture2D _newSky) {
	
		if (AppParams.Instance.logEnvironment) {
			Debug.Log("[YRSky] - New Weather : " + _newSky.name);
		}
		
		skyMaterial.mainTexture = _newSky;
	}
	
	public void ChangeWeather(string _newSkyboxName) {
	
		if (AppParams.Instance.logEnvironment) {
			Debug.Log("[YRSky] - New Weather : " + _newSkyboxName);
		}
		
		// Drops everything from the first dot, since Resources.Load takes names without an
		// extension; 'dusk.png' becomes 'dusk' and 'a.b.c' becomes 'a'.
		if (_newSkyboxName.Contains("."))
		{
			_newSkyboxName = _newSkyboxName.Split('.')[0];
		}
		// A failed load returns null, and that null is assigned too, leaving the material without
		// a main texture.
		skyMaterial.mainTexture = GetTextureFromSkyboxName(_newSkyboxName);
	}
	
	public void ResetSkyOrientation()
	{
		SetSkyOrientation(initialSkyRotation);
	}
	
	public string GetTextureName(){
		return skyMaterial.mainTexture.name;
	}
	
	public static Texture GetTextureFromSkyboxName(string textureID){
	
		// The path is relative to a Resources folder; for example, 'dusk' loads
		// 'SkyBoxesTextures/dusk'.
		Texture2D retval = Resources.Load<Texture2D>(TexturesPath + "/" + textureID);
		if (retval == null){
			Debug.LogError("[YRSky] Error Loading Skybox Texture with name : "+textureID);
			return null;
		}
		
		return retval;
	}
}
