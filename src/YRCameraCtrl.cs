/*
 * Builds a fixed main camera, a rider-mounted camera and a sky camera under a "CamerasRoot"
 * object, each of the first two with its own audio listener child, and switches which one renders.
 * The constructor runs in a set order: find or create the root, set up the cameras and presets,
 * attach the listeners, find the sky dome, then show "CamFace". loadWave sets the column bounds
 * from the wave width and resolution. update then turns the rider's x into a focus column, clamps
 * it, slides the main camera and rider along z, places the mounted camera beside the rider, and
 * passes the offset and column jump count to YREnvironment. The static NB_COL_DECAL is shared
 * state: update sets it, and loadWave, EndWave and getColDecal clear it.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRCameraCtrl
{
    // RIDERS Z Constantes
    public static float COEF_RESOL = 1.4f; 
    public static float RIDER_THIRD_Z = 1.07759f * COEF_RESOL; 			// Repere qui permet de tourner vers la gauche
	public static float RIDER_TWO_THIRDS_Z = -1.07759f * COEF_RESOL;	// Repere qui permet de tourner vers la droite
	public static float RIDER_QUART_Z = 1.7780235f * COEF_RESOL;		// Repere qui permet de tourner d'avantage vers la gauche.
    public static float RIDER_THREE_QUARTS_Z = -1.7780235f * COEF_RESOL;// Repere qui permet de tourner d'avantage vers la droite.
    /// <summary>
    /// Column fractions of YRWaveData.NB_COLUMNS. update uses HALF minus QUART, a quarter of the
    /// columns: with 40 columns that is 20 - 10 = 10 columns of look-ahead.
    /// </summary>
    public static float HALF_COLOMNS = ((float)YRWaveData.NB_COLUMNS)/2.0f;
	public static float THIRD_COLOMNS = ((float)YRWaveData.NB_COLUMNS)/3.0f;
	public static float QUART_COLOMNS = ((float)YRWaveData.NB_COLUMNS)/4.0f;
	
	// CLASS REFERENCES
	protected Transform camerasRoot;
	
	// CAM MAIN
	protected GameObject __camMainGO;
	protected Camera __camMain;
    protected AudioListener __audioMain;
	
	// CAM GOPRO
	protected GameObject __camGoProGO;
	protected Camera __camGoPro;
    protected AudioListener __audioGoPro;
	protected Vector3 __deltaGoProLeft;
	protected Vector3 __deltaGoProRight;
	
	// CAM SKY DOME
	protected GameObject skyCamGO;
	protected Transform skyCamTr;
	protected Camera skyCam;
	
	// RIDER REFERENCES
	protected GameObject __rider;
	protected Transform __riderTransform;
    
    // EXISTING SCENE REFERENCES
    protected GameObject __skyDome;
    protected GameObject __horizon;
    
    /// <summary>
    /// Presets keyed by the names SwitchCamera receives; after InitCameraConfigs it holds only
    /// "CamFace" and "GoPro".
    /// </summary>
    protected Dictionary<string, YRCameraParams> __allCameras;
    
    /// <summary>
    /// Base position of the main camera. It is zero until SwitchCamera copies a preset position in,
    /// and update places the camera at this value minus its z offset.
    /// </summary>
    protected Vector3 __positionCamMain;
	protected bool __isMainCamLikeGoPro;
	protected float __zoom;
	protected YRCameraType __activeCam;
	
	// COEFFS
	public static int NB_COL_DECAL;
	public float screenOptimalRatio;
	public Color CAMERA_BACKGROUND_COLOR = new Color(0.5f, 0.6f, 0.7f, 1.0f);
	
	/// <summary>
	/// Column range that update clamps the minimum visible column to; set by loadWave.
	/// </summary>
	protected float __boundXMin;
	protected int __boundColMin;					   	
    protected float __boundXMax;
    protected int __boundColMax;
    protected float __focusX;
    protected int __minColomn;
	protected float __resol;
    
    /// <summary>
    /// Written only when update's focus is inside the bounds, so it keeps its last value while the
    /// focus is clamped.
    /// </summary>
    public float zOffset { get; set; }
	
	/// <summary>
	/// The order matters: InitCamSound parents listeners under the camera objects InitCameras
	/// found, and SwitchCamera needs the preset dictionary and both listeners. Setting UNDEFINED
	/// first stops ToCamFace from returning early.
	/// </summary>
	public YRCameraCtrl ()
	{
		FindCamerasRoot ();

        if (camerasRoot == null)
        {
            Debug.LogError("[YRCameraCtrl] - unable to find Cameras Root");
        }

		InitCameras ();

        InitCamSound();

		InitSceneReferences ();
		
		__camGoPro.enabled = false;
		__camMain.enabled = false;
		__activeCam = YRCameraType.UNDEFINED;
        SwitchCamera("CamFace");
	}
	
	protected void FindCamerasRoot()
	{
		GameObject camerasRootGO = GameObject.Find ("CamerasRoot");
	    
        if (camerasRootGO == null)
        {
            // A root created here holds bare camera objects, which the camera lookups that follow
            // complete with their components.
            camerasRootGO = CreateCamerasRoot();
        }
        
        // With no "Game" object to build under, camerasRoot stays null.
        if (camerasRootGO== null)
		{	
			Debug.LogError("[YRCameraCtrl] - unable to find \"CamerasRoot\" GameObject");
			return;
		}
		
		camerasRoot = camerasRootGO.transform;
    }

    /// <summary>
    /// Makes the root under "Game" with three empty children, named exactly as InitMainCam,
    /// InitGoProCam and InitSkyDomeCam look them up; returns null when "Game" is absent.
    /// </summary>
    protected GameObject CreateCamerasRoot()
    {
        GameObject gameGO = GameObject.Find("Game");
        if (gameGO == null)
        {
            Debug.LogError("[YRCameraCtrl] - unable to find \"Game\" GameObject");
            return null;
        }

        
        GameObject camerasRootGO = new GameObject("CamerasRoot");
        camerasRootGO.transform.parent = gameGO.transform;
        new GameObject("cam_main").transform.parent = camerasRootGO.transform;
        new GameObject("cam_goPro").transform.parent = camerasRootGO.transform;
        new GameObject("cam_sky").transform.parent = camerasRootGO.transform;

        return camerasRootGO;
    }
	
	protected void InitCameras()
	{
        __allCameras = new Dictionary<string, YRCameraParams>();

        InitMainCam();
		InitGoProCam();
		InitSkyDomeCam();
        
        InitCameraConfigs();
	}

	protected void InitMainCam()
	{
		string camName = "cam_main";
		
		if (AppParams.Instance.logCameras)
		{
			Debug.Log("[YRCameraCtrl] - Initializing " + camName);
		}
        
        // FindChild only searches direct children of the root.
        Transform cam_main_tr = camerasRoot.FindChild(camName);
        if (cam_main_tr == null)
		{
			Debug.LogError("[YRCameraCtrl] - Unable to find " + camName);
            return;
		}

		__camMainGO = cam_main_tr.gameObject;
        if (__camMainGO == null)
		{
			__camMainGO = new GameObject(camName);
		}
        
        // Uses the Camera already on the object, or adds one.
        __camMain = __camMainGO.camera;
        if (__camMain == null)
		{
			__camMain = __camMainGO.AddComponent<Camera>();
		}
		
        if (cam_main_tr.parent != camerasRoot)
        {
            Debug.Log("Changing cam main parent");
            cam_main_tr.parent = camerasRoot;
        }
        
		// On construction __positionCamMain is still zero here, because SwitchCamera has not yet
		// run.
		cam_main_tr.position = __positionCamMain;
		__camMain.nearClipPlane = 0.1f;
		__camMain.farClipPlane = 2000.0f;
		__camMain.backgroundColor = CAMERA_BACKGROUND_COLOR;
		__camMain.clearFlags = CameraClearFlags.SolidColor;
		// Renders everything except layer 8 (256 is 1 << 8) and the SkyDome layer.
		__camMain.cullingMask = ~(256 + (1 << LayerMask.NameToLayer("SkyDome")));
		__camMain.depth = 1.0f;
		__camMain.clearFlags = CameraClearFlags.SolidColor;
	}
	
	protected void InitGoProCam()
	{
		string camName = "cam_goPro";
		Transform cam_goPro_tr = camerasRoot.FindChild (camName);
		if (cam_goPro_tr == null)
		{
            Debug.LogError("[YRCameraCtrl] - Unable to find " + camName);
            return;
		}
		
		__camGoProGO = cam_goPro_tr.gameObject;
        if (__camGoProGO == null)
		{
			__camGoProGO = new GameObject(camName);
		}
		
		__camGoPro = __camGoProGO.camera;
        if (__camGoPro == null)		
		{
			__camGoPro = __camGoProGO.AddComponent<Camera>();	
		}
		
		if (cam_goPro_tr.parent != camerasRoot)
        {
            Debug.Log("Change cam main parent");
            cam_goPro_tr.parent = camerasRoot;
        }
        
		cam_goPro_tr.position = new Vector3(1.1f, 0.41f, 2.25f);
		cam_goPro_tr.eulerAngles = new Vector3(0,180,0);
		__camGoPro.fieldOfView = 110;
		__camGoPro.nearClipPlane = 0.01f;
		__camGoPro.farClipPlane = 2000.0f;
		__camGoPro.backgroundColor = CAMERA_BACKGROUND_COLOR;
		__camGoPro.clearFlags = CameraClearFlags.SolidColor;
		// Same mask as the main camera, plus the Rider layer, so the rider-mounted view does not
		// draw the rider.
		__camGoPro.cullingMask = ~(256 + (1 << LayerMask.NameToLayer("SkyDome")) + (1 << LayerMask.NameToLayer("Rider")));
		// Offsets added to the rider's local position in update; they differ only in the sign of
		// z, one per facing.
		__deltaGoProLeft = new Vector3(-0.15f, 0.05f, -0.1f);
		__deltaGoProRight = new Vector3(-0.15f, 0.05f, 0.1f);
		__camGoPro.depth = 1.0f;
		__camGoPro.clearFlags = CameraClearFlags.SolidColor;
	}

    void InitSkyDomeCam()
    {
        string camName = "cam_sky";
        // Looks up the sky camera object among the root's direct children.
        skyCamTr = camerasRoot.FindChild(camName);
        if (skyCamTr == null)
        {
            Debug.LogError("[YRCameraCtrl] - Unable to find " + camName);
            return;
        }

        skyCamGO = skyCamTr.gameObject;
        if (skyCamGO == null)
        {
            skyCamGO = new GameObject(camName);
        }

        skyCam = __camGoProGO.camera;
        if (skyCam == null)
        {
            skyCam = skyCamGO.AddComponent<Camera>();
        }
    }
	
	void InitCameraConfigs ()
    {
		// Each template getter returns a fresh instance, so stored presets are not shared with
		// other callers.
		__allCameras.Clear();
        
		AddCamera("CamFace", YRCameraTemplates.MainCam);
		AddCamera("GoPro", YRCameraTemplates.GoPro);
	}
	
	void AddCamera (string name, YRCameraParams camParams)
    {
		// The indexer replaces an existing entry with the same name instead of throwing.
		__allCameras [name] = camParams;
	}

    void AddCamera(string name, Vector3 position, Vector3 rotation, float fieldOfView, bool likeGoPro, YRCameraSide cameraSide, Vector3 allowedMovements, Vector3 audioOffset)
    {
        // Builds a preset from loose values, including the audio listener offset.
        __allCameras [name] = new YRCameraParams(name, position, rotation, allowedMovements, fieldOfView, likeGoPro, cameraSide, audioOffset);
	}
    
    /// <summary>
    /// Each listener sits on its own child object so SwitchCamera can move it by localPosition.
    /// Both start disabled, and toGoPro or ToCamFace enables one.
    /// </summary>
    void InitCamSound()
    {
        GameObject audioMainCamGO = new GameObject("audioMainCam");
        audioMainCamGO.transform.parent = __camMainGO.transform;
        audioMainCamGO.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        __audioMain = audioMainCamGO.AddComponent<AudioListener>();
        __audioMain.enabled = false;

        GameObject audioGoProGO = new GameObject("audioGoPro");
        audioGoProGO.transform.parent = __camGoProGO.transform;
        audioGoProGO.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        __audioGoPro = audioGoProGO.AddComponent<AudioListener>();
        __audioGoPro.enabled = false;
    }

    protected void InitSceneReferences()
    {
        // Path lookup; only logs if the sky dome is not found.
        __skyDome = GameObject.Find("Engine/Environment/Sky/SkyDome");
        if (__skyDome == null)
        {
            Debug.Log("Unable to find SkyDome");
        }
    }
	
	/************************************************/
	/*	-	-	-	-	PUBLIC METHODS	-	-	-	-	*/
	/************************************************/
	public void set3DObject (GameObject _obj)
	{
		__rider = _obj;
		__riderTransform = __rider.transform;
	}
	
	public void setSkyColor (Color _skyColor)
	{	
		__camMain.backgroundColor = CAMERA_BACKGROUND_COLOR;
		__camGoPro.backgroundColor = CAMERA_BACKGROUND_COLOR;
	}
	
	/// <summary>
	/// Example: _resol 0.5, _waveWidth 50, 40 columns gives __boundColMax = 2 * 100 - 20 * 2 = 160.
	/// A _xDeb of 10 gives a focus of 20 and a minimum column of 0.
	/// </summary>
	public void loadWave (float _resol, float _waveWidth, float _maxHeight, float _xDeb)
	{
		__resol = _resol;
		__boundColMin = 0;
		__boundXMin = 0;
		__boundXMax = _waveWidth;
		
		// HALF_COLOMNS is truncated to int before doubling, so an odd column count loses one
		// column here.
		__boundColMax = 2 * (int)(__boundXMax/__resol) - (int)(HALF_COLOMNS) * 2;
		
		__focusX = _xDeb/__resol;
		
		__minColomn = (int)__focusX - (int)HALF_COLOMNS;
		
		NB_COL_DECAL = 0;
	}

    public void update(float _xRider, float _coefTravel, bool _goingLeft, bool _goingLeftGoPro)
    {
        float _focusX = _xRider;
		float _focusRiderZ = 0;
		// Pushes the focus ahead of the rider in the travel direction by _coefTravel times a
		// quarter of the columns, in x units. With _coefTravel 1, 40 columns and resol 0.5 that is
		// 10 * 0.5 = 5.
		if (_goingLeft)
		{
			_focusX += _coefTravel * (HALF_COLOMNS-QUART_COLOMNS) * __resol;
			_focusRiderZ = _coefTravel * (HALF_COLOMNS-QUART_COLOMNS) * __resol;
		} else {
			_focusX -= _coefTravel * (HALF_COLOMNS-QUART_COLOMNS) * __resol;
			_focusRiderZ = _coefTravel * (HALF_COLOMNS-QUART_COLOMNS) * __resol * (-1);
		}
		
        // Converts the focus from x units to column units.
        __focusX = _focusX/__resol;
		
		// Keeps the previous minimum column so the jump count can be taken once the new one is
		// known.
		int nextMinColomn = __minColomn;
		__minColomn = (int)__focusX - (int)HALF_COLOMNS;
		// Fractional part of the focus column. Example: focus 25.3 with HALF 20 gives min column 5
		// and delta 0.3.
		float _delta = __focusX - (int)HALF_COLOMNS - __minColomn;
		
		Vector3 deltaPosition;

		// When clamped, delta is measured from the bound and can exceed 1, but the camera, zOffset
		// and NB_COL_DECAL are left unchanged.
		if (__minColomn < __boundColMin)
		{
			__minColomn = __boundColMin;
			_delta = __focusX - (int)HALF_COLOMNS - __minColomn;
			deltaPosition =  new Vector3(0, 0, _delta * 0.0320513f * 6 * COEF_RESOL);
		}
		else if (__minColomn > __boundColMax)
		{
			__minColomn = __boundColMax;
			_delta = __focusX - (int)HALF_COLOMNS - __minColomn;
			deltaPosition =  new Vector3(0, 0, _delta * 0.0320513f * 6 * COEF_RESOL);
		}
		else
		{
			// Example: delta 0.3 gives z = 0.3 * 0.0320513 * 6 * 1.4 ≈ 0.0808.
			deltaPosition =  new Vector3(0, 0, _delta * 0.0320513f * 6 * COEF_RESOL);
            this.zOffset = deltaPosition.z;
            Vector3 cam_main_goPosition = __positionCamMain;
			float riderPosX = __riderTransform.localPosition.x;
			// Slides the main camera against the fractional column offset, so its view moves
			// smoothly between whole-column jumps.
			__camMainGO.transform.localPosition = cam_main_goPosition - deltaPosition;
			
			// Positive when the minimum column went down. A move from column 5 to 6 gives -1.
			NB_COL_DECAL = nextMinColomn - __minColomn;
			if (__activeCam == YRCameraType.CAM_GOPRO)
			{
				// Puts the sky dome back at identity rotation while the mounted view is active.
				__skyDome.transform.rotation = Quaternion.Euler(Vector3.zero);
			}
        }
		// The rider's z is its direction mark scaled by _coefTravel, minus the camera's z offset,
		// so the rider stays aligned with the shifted camera. In the clamped branches this uses
		// the recomputed, unapplied offset.
		if (_goingLeft)
		{
			var localPosition = new Vector3(__riderTransform.localPosition.x,
			                                    __riderTransform.localPosition.y,
			                                    RIDER_QUART_Z *_coefTravel - deltaPosition.z);
			__riderTransform.localPosition = localPosition;
			_focusRiderZ = RIDER_QUART_Z *_coefTravel - deltaPosition.z;
		}
		else
		{
			var localPosition = new Vector3(__riderTransform.localPosition.x,
			                                    __riderTransform.localPosition.y,
			                                    RIDER_THREE_QUARTS_Z *_coefTravel - deltaPosition.z);
			__riderTransform.localPosition = localPosition;
			_focusRiderZ = RIDER_THREE_QUARTS_Z *_coefTravel - deltaPosition.z;
		}
		
		// A separate flag from _goingLeft. The camera faces yaw 180 with the left offset, or yaw 0
		// with the right offset.
		if (_goingLeftGoPro)
		{
			__camGoProGO.transform.eulerAngles = new Vector3 (0.0f, 180.0f, 0.0f);
			__camGoProGO.transform.localPosition = __riderTransform.localPosition + __deltaGoProLeft;
		}
		else
		{
			__camGoProGO.transform.eulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);
			__camGoProGO.transform.localPosition = __riderTransform.localPosition + __deltaGoProRight;
		}
		
		// Passes the negated offset and the current jump count on; getNbColsDecal does not reset
		// the count.
		YREnvironment.Instance.SetLateralOffset(-this.zOffset);
		YREnvironment.Instance.SetJumps(getNbColsDecal());
    }
	
	public void SwitchCamera(string _camName)
	{
		// These two names select the mounted view, and any other name selects the main view, even
		// a name with no preset.
		if(_camName == "GoPro" || _camName == "3RdPers" )
		{
			toGoPro();
		}
		else
		{
			ToCamFace();
		}
		
		YRCameraParams tmpCam;
		// Only "CamFace" and "GoPro" are keys after InitCameraConfigs, so "3RdPers" switches the
		// view but then takes the log branch below.
		__allCameras.TryGetValue(_camName, out tmpCam);
		
		if (tmpCam != null)
        {
			__isMainCamLikeGoPro = tmpCam.likeGoPro; 

			if (_camName == "GoPro" || _camName == "3RdPers" )
			{
               if (__audioGoPro != null)
               {
                   __audioGoPro.transform.localPosition = tmpCam.audioListenerOffset;

               }
               else
               {
                   Debug.LogError("AUDIO GO PRO NOT FOUND");
               }

                // The sky camera copies the rotation of whichever view is now active.
                skyCamTr.rotation = __camGoProGO.transform.rotation;
            }
			else
			{
				// Set main cam position, rotation and field of view
				__positionCamMain = tmpCam.position;
                // The position is only stored above; update is what applies it to the camera.
                __camMainGO.transform.eulerAngles = tmpCam.rotations;
				__camMain.fieldOfView = tmpCam.fieldOfView;

                if (__audioMain != null)
                {
                    __audioMain.transform.localPosition = tmpCam.audioListenerOffset;

                }
                else
                {
                    Debug.LogError("AUDIO MAIN NOT FOUND");
                }

                skyCamTr.rotation = __camMainGO.transform.rotation;
            }
        }
		else
		{
			Debug.Log("Pas de camera : "+_camName);
		}
	}
	
	/// <summary>
	/// Setting UNDEFINED lets the next toGoPro or ToCamFace run past its early return.
	/// </summary>
	public void DisableCams()
	{
		__camGoPro.enabled = false;
		__camMain.enabled = false;
		__activeCam = YRCameraType.UNDEFINED;
	}
	
	public void EndWave()
	{
		NB_COL_DECAL = 0;
	}
	
	public void Reset()
	{
		SwitchCamera("CamFace");
	}

    /// <summary>
    /// Returns early if the mounted view is already marked active. Passing true to
    /// GetComponentsInChildren also collects cameras on inactive children.
    /// </summary>
    public void toGoPro()
    {
        if (__activeCam == YRCameraType.CAM_GOPRO)
            return;

        __camMain.enabled = false;
        __audioMain.enabled = false;
        __camGoProGO.camera.enabled = true;
        __audioGoPro.enabled = true;

        Camera[] cams = __camGoProGO.transform.GetComponentsInChildren<Camera>(true);
        foreach (Camera aCam in cams)
        {
            aCam.enabled = true;
        }

        __activeCam = YRCameraType.CAM_GOPRO;
    }

    /// <summary>
    /// Turns off every camera under the main object and turns on every camera under the mounted
    /// one, leaving both audio listeners as they were. It marks the mounted view active.
    /// </summary>
    public void to3RdPers()
    {
        if (__activeCam == YRCameraType.CAM_GOPRO)
            return;

        __camMainGO.camera.enabled = false;

        Camera[] camsMain = __camMainGO.transform.GetComponentsInChildren<Camera>(true);
        foreach (Camera aCam in camsMain)
        {
            aCam.enabled = false;
        }

        __camGoProGO.camera.enabled = true;

        Camera[] camsGoPro = __camGoProGO.transform.GetComponentsInChildren<Camera>(true);
        foreach (Camera aCam in camsGoPro)
        {
            aCam.enabled = true;
        }

        __activeCam = YRCameraType.CAM_GOPRO;
    }
	
	/// <summary>
	/// Mirror of toGoPro: disables the mounted camera, its listener and its child cameras, then
	/// enables the main ones.
	/// </summary>
	public void ToCamFace()
	{
		if (__activeCam == YRCameraType.CAM_MAIN)
			return;
		
		__camGoProGO.camera.enabled = false;
		__audioGoPro.enabled = false;
		
		Camera[] camsGoPro = __camGoProGO.transform.GetComponentsInChildren<Camera>(true);
        foreach (Camera aCam in camsGoPro)
		{
            aCam.enabled = false;
        }
		
		__camMainGO.camera.enabled = true;
		__audioMain.enabled = true;
		

        Camera[] camsMain = __camMainGO.transform.GetComponentsInChildren<Camera>(true);
        foreach (Camera aCam in camsMain)
		{
            aCam.enabled = true;
        }

        __activeCam = YRCameraType.CAM_MAIN;
	}

    /// <summary>
    /// Returns the live dictionary, so changes a caller makes affect later SwitchCamera lookups.
    /// </summary>
    public Dictionary<string, YRCameraParams> GetAllCameras()
    {
        return __allCameras;
    }

    /// <summary>
    /// Entries marked BOTH match either side. Add cannot collide because the keys come from a
    /// dictionary.
    /// </summary>
    public Dictionary<string, YRCameraParams> GetAllCameras(YRCameraSide side)
    {
        Dictionary<string, YRCameraParams> cameraList = new Dictionary<string, YRCameraParams>();

        foreach (KeyValuePair<string, YRCameraParams> entry in __allCameras)
        {
            if (entry.Value.IsSide(side))
            {
                cameraList.Add(entry.Key, entry.Value);
                Debug.Log("Add Cam : " + entry.Value.name);
            }
        }

        return cameraList;
    }
	
	// GETTERS
	public GameObject GetCurrentCamGameObject()
	{
		// The UNDEFINED state falls through to the main camera object.
		if (__activeCam == YRCameraType.CAM_GOPRO)
			return __camGoProGO;
		
		return __camMainGO;
	}

	public GameObject getCurrentListenerObject()
	{
		if (__activeCam == YRCameraType.CAM_GOPRO){
			return __audioGoPro.gameObject;
		}
		
		return __audioMain.gameObject;
	}

	public float getFocus ()
	{
		return __focusX;
	}

	public int getMinColomn ()
	{
		return __minColomn;
	}

    /// <summary>
    /// Reads and clears the shared count, so a second call returns 0 until update sets it again.
    /// </summary>
    public static int getColDecal()
    {
		int nbColDecal = NB_COL_DECAL;
        NB_COL_DECAL = 0;
		return nbColDecal;
    }

    public int getActiveCam ()
	{
		return (int) __activeCam;
	}

    public int getNbColsDecal()
    {
        return NB_COL_DECAL;
    }

	public Vector3 getRiderScreenPosition()
	{
		// Always projects through the main camera, even when the mounted view is active.
		Vector3 posR = __camMain.WorldToScreenPoint(__riderTransform.position);
		
		return posR;
	}

    private void InitCameraConfigs_DEPREC()
    {
    }
	
	void OLD_skyDomeCamInit() 
	{
	}
}
