/*
 * Drives the ocean shaders from rider and wave state pushed in by other code. Start is guarded by
 * __init so its work happens once; it caches the sun, sky, wave shader pilot and clapots from
 * YREnvironment.Instance, finds the rider object, builds the five skyboxes and fills the static
 * reciprocals, and the other shader methods rely on those references. Callers then feed state
 * through the set methods and call updateShader. That method turns the sky, derives the clapots
 * scale from the wave size, selects the caustics frame, accumulates scroll offsets, and passes
 * texture, scale and breaking times to the pilot through UpdateWaveShader.
 */
using UnityEngine;

public class YRWaveShader : MonoBehaviour
{
	public Material clapotsMaterial;
	public Material horizonMaterial;
	public Material foamMaterial;
	public Material waveFoamMaterial;

	public Texture2D[] causticsEvolution;
	public Texture2D[] foamEvolution;

	public Texture2D causticsTexture;
	public Texture2D foamTexture;

	public float FoamFPS = 20.0f;
	public float CausticsFPS = 20.0f;
	public float waveSpeed = 50.0f;
	public float HorizontalSpeed = 0.025f;

	//	CONFIGS

	protected float sizeClapots = 1.0f;
	protected float sizeClapotsDownScaled = 0.25f;

	protected int downScale = 4;

	protected int distortion = 300;
	protected float ReflexionForce = 0.5f;

	protected float decal = 0.0f;
	protected float decalUp = 0.0f;
	protected float decalDownScale = 0.0f;
	protected float decalDownScaleUP = 0.0f;
	protected float decalHorizon = 0.0f;


	protected YRRiderState __riderState;
	protected int __decalTrigger;
	protected float __waveSize;
	protected float __activeCam;
	protected float[] __breakingTime;
	protected float[] __hollows;
	protected float __riderSpeed;

	protected float __rotationY;

	protected float __riderXSpeed;

	protected float __isRiderFalling;

	protected float __isRiderFoam;
	protected float __riderFadeOut;

	protected Vector4 __zoneInfos;

	/// <summary>
	/// Sentinel for "no zone info"; Start and reset put it in __zoneInfos until setZoneInfos
	/// supplies real values.
	/// </summary>
	public static Vector4 NULL = new Vector4(-1, -1, -1, -1);
	public static float SLIDER_1 = 0;
	public static float SLIDER_2 = 0;
	public static float SLIDER_3 = 0;
	public static float SLIDER_4 = 0;
	public static float SLIDER_5 = 1;
	public static float SLIDER_6 = 1;
	public static float SLIDER_7 = 2;
	public static float SLIDER_8 = 25;

	protected GameObject __riderObject;

	protected GameObject __trail;


	protected Camera __cameraObject;

	protected GameObject __waveMaterials;
	protected GameObject __clapotsMaterials;
	protected GameObject __skyMaterials;

	private int nbWeather = 5;

	protected float[] __weatherGrayscaleArray;
	protected Vector4 __weatherGrayscaleColor;

	protected Vector3 __riderScreenPosition;
	protected float __riderRotY;

	private Vector3[] arrTrail;
	private float[] YPos;
	private float[] XPos;
	private float[] ZPos;
	private float[] RotationC;
	private float[] __sunPower;

	protected YRSkybox[] __skyboxes;
	
	private float actualRotY;
	
	private float scaleX;
	private float scaleY;

	private Vector3 riderScreenPosition;

	private LineRenderer lineRenderer;

	/// <summary>
	/// Reciprocals used as multipliers, so that angle * inv_90 equals angle / 90.
	/// </summary>
	public static float inv_90 = 1.0f / 90f;
	public static float inv_2000 = 1.0f / 2000f;
	public static float inv_3000 = 1.0f / 3000f;
	
	/// <summary>
	/// These are static and rewritten by each instance's Start, so all instances share the last
	/// values written; the screen size is sampled only at that moment.
	/// </summary>
	public static float INV_SQRT_CALM_VS_CHOPPY;
	public static float INV_DOWNSCALE;
	public static float INV_SCREEN_WIDTH;
	public static float INV_SCREEN_HEIGHT;
	
	protected bool __init = false;

	protected YRSun __sun;
	protected YRSky __sky;
	protected YRWaveShaderPilot __waveShader;
	protected YRClapots __clapots;

	public Material waveMaterial { get; set; }

	public void Start()
	{
		if(!__init)
		{
			__sun = YREnvironment.Instance.sun;
			__sky = YREnvironment.Instance.sky;

			__waveShader = YREnvironment.Instance.waveShader;
			waveMaterial = __waveShader.waveMaterial;
			__clapots = YREnvironment.Instance.clapots;

			__riderObject = GameObject.Find("rider_light");
			__skyMaterials = GameObject.Find("SkyMaterials");

			//	CONFIGS
			__zoneInfos = NULL;

			//	INIT VARIABLES TO 0
			actualRotY = 0.0f;

			decal = 0.0f;
			decalDownScale	= 0.0f;
			decalHorizon   	= 0.0f;

			//	PICK SKYBOXS COLORS
			__skyboxes		= new YRSkybox[nbWeather];

			// Entry i is built with id i, and changeSkyBox indexes this array directly, so weather
			// ids must be 0 to 4.
			__skyboxes[0] = new YRSkybox(0, 0.25f, 0.33f, 0.5f, -10, new Color(1, 1, 1, 1), new Vector3(45, 90, 0));
			__skyboxes[1] = new YRSkybox(1, 0.4f, 0.33f, 0.8f, -7, new Color(1, 1, 1, 1), new Vector3(45, 90, 0));
			__skyboxes[2] = new YRSkybox(2, 0.5f, 0.33f, 1.0f, 0, new Color(1, 0.66f, 0, 1), new Vector3(10, 270, 0));
			__skyboxes[3] = new YRSkybox(3, 1.0f, 1.0f, 0.75f, -5, new Color(1, 0.75f, 0.5f, 1), new Vector3(45, 90, 0));
			__skyboxes[4] = new YRSkybox(4, 0.75f, 0.2f, 1.0f, 0, new Color(0.75f, 0.825f, 1, 1), new Vector3(45, 90, 0));

			__riderFadeOut = 1.0f;

			__isRiderFoam 				= 0.0f;
			
			__init						= true;
			
			// Read once from the wave material here; later setChoppy calls do not refresh it. A
			// value of 0.25 gives 1 / 0.5 = 2, and a value of 0 gives positive infinity.
			INV_SQRT_CALM_VS_CHOPPY	= 1.0f / Mathf.Sqrt(waveMaterial.GetFloat("_calmVSchoppy"));
			INV_DOWNSCALE			= 1.0f / (float)downScale;
			INV_SCREEN_WIDTH		= 1.0f / (float)Screen.width;
			INV_SCREEN_HEIGHT		= 1.0f / (float)Screen.height;
		}
	}

	private float getRiderYPos()
	{
		return __riderObject.transform.position.y;
	}

	private float getRiderXPos()
	{
		return __riderObject.transform.position.z;
	}

	private float getTrailX()
	{
		return __riderObject.transform.position.x;
	}

	private float getTrailY()
	{
		return __riderObject.transform.position.y;
	}

	private float getTrailZ()
	{
		return __riderObject.transform.position.z;
	}

	private void addSkyYRot(float offsetY)
	{
		__sky.RotateSky(offsetY);
	}

	private void resetSky()
	{
		__sky.ResetSkyOrientation();
	}

	private float getRiderXRot()
	{
		return __riderObject.transform.eulerAngles.x;
	}

	private float getRiderYRot()
	{
		return __riderObject.transform.eulerAngles.y;
	}

	private float getRiderZRot()
	{
		return __riderObject.transform.eulerAngles.z;
	}

	/// <summary>
	/// Zeroes decal, decalDownScale and decalHorizon but leaves decalUp and decalDownScaleUP
	/// unchanged. It also randomizes the pilot's foam start offset, restores the no-zone sentinel
	/// and a fade of 1, and calls the sky's ResetSkyOrientation.
	/// </summary>
	public void reset()
	{
		decalDownScale = 0.0f;
		decalHorizon   = 0.0f;
		decal 		   = 0.0f;
		clapotsMaterial.SetFloat("_Decal", 0.0f);
		YREnvironment.Instance.waveShader.ResetFoam();
		
		__zoneInfos = NULL;

		__riderFadeOut = 1.0f;

		resetSky();
	}
	
	public void updateShader(float _dt)
	{
		// Uses Time.deltaTime rather than _dt, with the sign opposite to the rider's X speed; a
		// speed of 10 over 0.02 s turns the sky by -0.06.
		addSkyYRot(-__riderXSpeed * Time.deltaTime * 0.3f);

		float pi90		  		= Mathf.PI * inv_90;

		float yRotationFloor  	= Mathf.Floor(getRiderYRot() * inv_90);

		float yRotationSign   	= Mathf.Sign(Mathf.Sin(Mathf.PI * getRiderYRot() * inv_90));

		float offsetRotation  	= Mathf.Cos(pi90 * getRiderYRot()) > 0 ? 180 : 0;

		// Folds the Y rotation into 90-degree bands. For 30 degrees the floor is 0 and the sine
		// sign is +1, cos(60 deg) = 0.5 > 0 selects the 180 offset, and actualRotY = 180 + 45 *
		// sin(60 deg) ≈ 218.97.
		actualRotY			  	= offsetRotation + yRotationSign * 45.0f * Mathf.Sin(pi90 * (getRiderYRot() - 90.0f * yRotationFloor));

		__rotationY				= -Mathf.Sin(getRiderYRot() * Mathf.Deg2Rad);

		// A wave size of 2 with INV_SQRT_CALM_VS_CHOPPY of 2 gives sizeClapots 4 and, with
		// downScale 4, a downscaled size of 1.
		sizeClapots 			= __waveSize * INV_SQRT_CALM_VS_CHOPPY;
		sizeClapotsDownScaled	= sizeClapots * INV_DOWNSCALE;

		scaleX				= sizeClapots;
		scaleY				= sizeClapots;
		
		foamMaterial.SetFloat("_isRiderFoam", __isRiderFoam);
		foamMaterial.SetFloat("_riderFadeOut", __riderFadeOut);

		// Cycles frames at CausticsFPS: Time.time 1.23 at 20 FPS gives 24, which wraps to 8 with
		// 16 frames. An empty causticsEvolution makes the integer modulo throw.
		int causticsFrame = ((int)(Time.time * CausticsFPS)) % (causticsEvolution.Length);

		causticsTexture = causticsEvolution[causticsFrame];
		// A nonzero trigger scrolls only decal and freezes the other offsets; trigger 1, size 4
		// and _dt 0.02 subtract 0.025 * 1 * 4 * 0.02 = 0.002.
		if(__decalTrigger != 0)
		{
			decal += -HorizontalSpeed * __decalTrigger * sizeClapots * _dt;
		}
		else
		{
			decal 			+= __riderXSpeed * inv_2000 * sizeClapots * _dt;
			decalUp			+= waveSpeed * inv_2000 * sizeClapots * _dt * 0.2f;

			// These three accumulate once per call without _dt, unlike decal and decalUp.
			decalDownScale 	+= __riderXSpeed * inv_2000  * sizeClapotsDownScaled;
			decalDownScaleUP+= waveSpeed * inv_2000 * sizeClapotsDownScaled;
			decalHorizon 	+= __riderXSpeed * inv_3000 * sizeClapots;
		}

		tmpDecal.Set(decal, decalUp);
		tmpScale.Set(scaleX, scaleY);
		UpdateWaveShader(tmpDecal, tmpScale);
	}

	private Vector2 tmpDecal;
	private Vector2 tmpScale;
	private Vector4 tmpBreakTime;
	/// <summary>
	/// Hands the current caustics frame, the texture scale and four breaking times to the pilot,
	/// which applies the caustic texture on its next Update.
	/// </summary>
	public void UpdateWaveShader(Vector2 decal, Vector2 scale)
	{
		__waveShader.SetCausticTexture(ref causticsTexture);
		__waveShader.SetWaveTexScale(scale);
		// Samples entries 0, 13, 26 and 39, so the array from setBreakingTime must hold at least
		// 40 values. It is kept by reference, so later edits to the caller's array show up here.
		tmpBreakTime.Set(__breakingTime[0], __breakingTime[13], __breakingTime[26], __breakingTime[39]);
		__waveShader.SetWaveBreakingTimes(tmpBreakTime);
	}

	public void InitClapotsShader()
	{
		// scaleX stays 0 until updateShader has run. The colour and calm/choppy value passed here
		// are read back from the wave material.
		__clapots.InitMaterial(scaleX * INV_DOWNSCALE, __waveShader.GetMainColor(), __waveShader.GetCalmVsChoppyFactor(), __activeCam, distortion, ReflexionForce);
	}

	public void UpdateClapotsShader(float decal)
	{
		// Divides the clapots texture scale by downScale and passes the sun's forward direction to
		// the clapots material.
		tmpScale.Set(scaleX * INV_DOWNSCALE, scaleY * INV_DOWNSCALE);
		__clapots.SetClapotsTexScale(tmpScale);
		__clapots.SetCausticTexture(ref causticsTexture);
		clapotsMaterial.SetVector("_Sun", __sun.transform.forward);
	}

	public void setRiderState(YRRiderState _state)
	{
		__riderState = _state;
	}

	public void setDecalTrigger(int _decalTrigger)
	{
		__decalTrigger = _decalTrigger;
	}

	public void setWaveSize(float _waveSize)
	{
		__waveSize = _waveSize;
	}

	public void setActiveCam(int _activeCam)
	{
		__activeCam = _activeCam;
	}

	public void setBreakingTime(float[] _breakingTime)
	{
		__breakingTime = _breakingTime;
	}

	public void setHollows(float[] _hollows)
	{
		__hollows = _hollows;
	}

	public void setRiderSpeed(float _riderSpeed)
	{
		__riderSpeed = _riderSpeed;
	}

	public void setRiderXSpeed(float _riderXSpeed)
	{
		__riderXSpeed = _riderXSpeed;
	}

	public void setRiderFall(bool _riderFall)
	{
		__isRiderFalling = _riderFall ? 1.0f : 0.0f;
	}

	public void setRiderRotY(float _riderRotY)
	{
		__riderRotY = _riderRotY;
	}

	public void setRiderObject(GameObject _obj)
	{
		__riderObject = _obj;
	}

	public void setZoneInfos(Vector4 _infos)
	{
		__zoneInfos = _infos;
	}

	/// <summary>
	/// _idSkyBox must be 0 to 4. __sky.ChangeWeather runs before the array lookup, so an
	/// out-of-range id throws only after that call.
	/// </summary>
	public void changeSkyBox(int _idSkyBox)
	{
		__sky.ChangeWeather(_idSkyBox);

		YRSkybox skyBox = __skyboxes[_idSkyBox];

		float waveSaturation = __skyboxes[_idSkyBox].getWaveSaturation();
		float offsetFoam	 = __skyboxes[_idSkyBox].getOffsetFoam();
	}

	public void setChoppy(float _windCoef)
	{
		// Maps wind to 0.1 + 10 * wind. A wind of 0.05 gives 0.6 for both targets, while 0.2 gives
		// 2.1, which the pilot clamps to 1 but the clapots material receives unchanged.
		float calmVsChoppy = 0.1f + (_windCoef * 10.0f);
		__waveShader.SetCalmChoppyFactor(calmVsChoppy);
		clapotsMaterial.SetFloat("_calmVSchoppy", calmVsChoppy);
	}

	public void setRiderFoam(bool _foam)
	{
		if(_foam)
		{
			__isRiderFoam = 1.0f;
		}
		else
		{
			__isRiderFoam = 0.0f;
		}
	}

	public void setFallCoef(float _coef)
	{
		__riderFadeOut = _coef;
	}

	private float getSunRotationX()
	{
		Debug.LogWarning("JUNKED");
		return 0;
	}

	private float getSunRotationY()
	{
		Debug.LogWarning("JUNKED");
		return 0;
	}

	private float getSunRotationZ()
	{
		Debug.LogWarning("JUNKED");
		return 0;
	}

	public void setShader(int _idShader)
	{
		Debug.LogWarning("JUNKED");
	}

	public bool colorIsWhite(Color _color)
	{
		return (_color == Color.white);
	}

	private void setLipTransparencyColor(Vector4 _color)
	{
		// Replaces the lip colour's RGB and keeps its existing w component.
		Vector4 section3 = waveMaterial.GetVector("_Section3CC");

		waveMaterial.SetVector("_Section3CC", new Vector4(_color.x, _color.y, _color.z, section3.w));
	}

	private void DOUSELESSMATERIALTHINGSHERE()
	{
	}

	public void setRiderScreenPosition(Vector3 _screenPosition)
	{
		__riderScreenPosition = _screenPosition;
	}
}
