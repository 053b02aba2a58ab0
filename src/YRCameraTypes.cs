/*
 * Holds camera presets and ready-made instances of them. YRCameraParams stores one preset:
 * position, Euler rotation, allowed movement, field of view, a likeGoPro flag, a side, and an
 * audio listener offset. Its three constructors differ only in input form, and only the last can
 * set a non-zero listener offset. YRCameraTemplates builds a new preset on every access.
 * YRCameraCtrl stores MainCam and GoPro by key and reads position, rotations, field of view,
 * likeGoPro and the listener offset when switching views.
 */
using UnityEngine;

public class YRCameraParams
{
	public string name;
	public Vector3 position;
	/// <summary>
	/// Euler angles in degrees, assigned directly to a transform's eulerAngles.
	/// </summary>
	public Vector3 rotations;
	public Vector3 allowedMovements;
	public float fieldOfView;
	public bool likeGoPro;
    /// <summary>
    /// Local position given to the active camera's listener child object.
    /// </summary>
    public Vector3 audioListenerOffset;
    public YRCameraSide side;

	/// <summary>
	/// Scalar form; the listener offset stays zero.
	/// </summary>
	public YRCameraParams( string _name,
	                       float _x,
	                       float _y,
	                       float _z,
	                       float _rotX,
	                       float _rotY,
	                       float _rotZ,
                           float _allowedX,
                           float _allowedY,
                           float _allowedZ,
	                       float _fieldOfView,
	                       bool _likeGoPro,
                           YRCameraSide _side) 
	{
		name = _name;
		position = new Vector3(_x, _y, _z);
		rotations = new Vector3(_rotX, _rotY, _rotZ);
		allowedMovements = new Vector3(_allowedX, _allowedY, _allowedZ);
		fieldOfView = _fieldOfView;
		likeGoPro = _likeGoPro;
        side = _side;

        audioListenerOffset = Vector3.zero;
	}

    public YRCameraParams(string _name,
                          Vector3 _position,
                          Vector3 _rotations,
                          Vector3 _allowedMovements,
                          float _fieldOfView,
                          bool _likeGoPro,
                          YRCameraSide _side)
    {
        name = _name;
        position = _position;
        rotations = _rotations;
        allowedMovements = _allowedMovements;
        fieldOfView = _fieldOfView;
        likeGoPro = _likeGoPro;
        side = _side;

        audioListenerOffset = Vector3.zero;
    }

    public YRCameraParams(string _name,
                          Vector3 _position,
                          Vector3 _rotations,
                          Vector3 _allowedMovements,
                          float _fieldOfView,
                          bool _likeGoPro,
                          YRCameraSide _side,
                          Vector3 _audioListenerOffset)
    {
        name = _name;
        position = _position;
        rotations = _rotations;
        allowedMovements = _allowedMovements;
        fieldOfView = _fieldOfView;
        likeGoPro = _likeGoPro;
        side = _side;

        audioListenerOffset = _audioListenerOffset;
    }

    /// <summary>
    /// BOTH matches any side asked for. Asking for BOTH matches only entries that are themselves
    /// BOTH, since LEFT != BOTH.
    /// </summary>
    public bool IsSide (YRCameraSide compareSide)
    {
        return side == compareSide || side == YRCameraSide.BOTH;
    }

    public bool IsLeftCam()
    {
        return side == YRCameraSide.LEFT || side == YRCameraSide.BOTH;
    }

    public bool IsrightCam()
    {
        return side == YRCameraSide.RIGHT || side == YRCameraSide.BOTH;
    }
}

/// <summary>
/// Each property builds a new YRCameraParams per access, so a caller can change its copy without
/// affecting others.
/// </summary>
public class YRCameraTemplates
{
    public static YRCameraParams MainCam
    {
        // The listener sits 26 units along the camera's local z, well ahead of the camera itself.
        get { return new YRCameraParams("Main Cam", new Vector3(-28f, 0.5f, 0f), new Vector3(0, 90, 0), Vector3.one, 10f, false, YRCameraSide.BOTH, new Vector3(0f, 0f, 26f)); }
    } 

    public static YRCameraParams MainCam_Old
    {
        get { return new YRCameraParams("Main Cam OLD", new Vector3(-28f, 0.5f, 0f), new Vector3(0, 90, 0), Vector3.one, 10f, false, YRCameraSide.BOTH, new Vector3(0f, 0f, 26f)); }
    }

    /// <summary>
    /// The left/right close-ups mirror each other on z (1.42 and -1.42) with the same yaw.
    /// </summary>
    public static YRCameraParams MainCam_CloseUp_Left
    {
        get { return new YRCameraParams("Main Cam Close up Left", new Vector3(-17f, 0.65f, 1.42f), new Vector3(0, 90, 0), Vector3.one, 10f, true, YRCameraSide.LEFT); }
    }

    public static YRCameraParams MainCam_CloseUp_Right
    {
        get { return new YRCameraParams("Main Cam Close Up Right", new Vector3(-17f, 0.65f, -1.42f), new Vector3(0, 90, 0), Vector3.one, 10f, true, YRCameraSide.RIGHT); }
    }

    public static YRCameraParams GoPro
    {
        // Only the field of view and the flags matter here; SwitchCamera's mounted branch reads
        // likeGoPro and the zero listener offset, not position or rotation.
        get { return new YRCameraParams("Main Cam Go Pro", Vector3.zero, Vector3.zero, Vector3.one, 110f, true, YRCameraSide.BOTH); }
    }

    /// <summary>
    /// Builds a new LEFT-side preset on each call.
    /// </summary>
    public static YRCameraParams Cam3RdPers(YRCameraSide side)
    {
        return new YRCameraParams("Main Cam 3Rd Pers", new Vector3(-0.3f, 0.85f, 5f), new Vector3(6, 170, 0), Vector3.one, 35, true, YRCameraSide.LEFT);
    }

    public static YRCameraParams Cam3RdPers_Left
    {
        get { return new YRCameraParams("Main Cam 3Rd Pers LEFT", new Vector3(0f, 0.75f, 5f), new Vector3(6, 160, 0), Vector3.one, 35, true, YRCameraSide.LEFT); }
    }

    public static YRCameraParams Cam3RdPers_Right
    {
        get { return new YRCameraParams("Main Cam 3Rd Pers Right", new Vector3(0f, 0.75f, -5f), new Vector3(0, 20, 0), Vector3.one, 35, true, YRCameraSide.RIGHT); }
    }
	
	/// <summary>
	/// The in-water back pair mirrors z (-3.5 and 3.5) and turns yaw 180 degrees between sides.
	/// </summary>
	public static YRCameraParams InWaterBackBottomWave_Right
    {
        get { return new YRCameraParams("In Water Back Bottom Wave Right", new Vector3(0.5f, 0.25f, -3.5f), new Vector3(0, 0, 0), Vector3.one, 60f, true, YRCameraSide.RIGHT); }
    }
	
	public static YRCameraParams InWaterBackBottomWave_Left
    {
        get { return new YRCameraParams("In Water Back Bottom Wave Left", new Vector3(0.5f, 0.25f, 3.5f), new Vector3(0, 180, 0), Vector3.one, 60f, true, YRCameraSide.LEFT); }
    }
	
	public static YRCameraParams InWaterFrontBottomWave_Left
    {
        get { return new YRCameraParams("In Water Front Bottom Wave Left", new Vector3(-3f, 0.5f, 0.17f), new Vector3(0, 73, 0), Vector3.one, 45f, true, YRCameraSide.LEFT); }
    }
	
	/// <summary>
	/// The front pair shares a position, and the yaws 73 and 107 sit 17 degrees either side of 90.
	/// </summary>
	public static YRCameraParams InWaterFrontBottomWave_Right
    {
        get { return new YRCameraParams("In Water Front Bottom Wave Right", new Vector3(-3f, 0.5f, 0.17f), new Vector3(0, 107, 0), Vector3.one, 45f, true, YRCameraSide.RIGHT); }
    }
	
	public static YRCameraParams InWaterFrontBottomWave_CloseUp_Left
    {
        get { return new YRCameraParams("In Water Front Bottom Wave Close Up Left", new Vector3(-0.6f, 0.15f, 0.6f), new Vector3(0, 50, 0), Vector3.one, 40f, true, YRCameraSide.LEFT); }
    }
	
	public static YRCameraParams InWaterFrontBottomWave_CloseUp_Right
    {
        get { return new YRCameraParams("In Water Front Bottom Wave Close Up Right", new Vector3(-0.6f, 0.15f, -0.6f), new Vector3(0, 130, 0), Vector3.one, 40f, true, YRCameraSide.RIGHT); }
    }
	
	public static YRCameraParams CamDrone_Left
    {
        // A positive Euler x pitches the view down; the right drone uses 90, looking straight down
        // from higher up.
        get { return new YRCameraParams("Cam Drone Left", new Vector3(-1.5f, 10f, -0.5f), new Vector3(75, 45, 330), Vector3.one, 30, true, YRCameraSide.LEFT); }
    }
	
	public static YRCameraParams CamDrone_Right
    {
        get { return new YRCameraParams("Cam Drone Right", new Vector3(1.65f, 32f, -0.35f), new Vector3(90, 90, 0), Vector3.one, 30, true, YRCameraSide.RIGHT); }
    }
}
