using UnityEngine;

/// <summary>
/// Requires scene objects "rider_light", "falseRider", "socle" and "origine", and "allRailPE" with its
/// ParticleEmitter for emitRecepParticules; the visible rider is rider_light.
/// </summary>
public abstract class YRRiderDisplay : YRObject3DManager
{
	protected	GameObject __rider3DObject ;
	protected Transform	riderTransform;
	
	
	protected	GameObject __riderShort ;
	protected	GameObject __riderLight ;
	protected	GameObject __falseRider ;
	protected	GameObject __mainRiderObject ;


	protected GameObject __socle;


	protected	GameObject __origine ;
	protected	GameObject __allRailPE ;

	protected	bool		__hidden ;

	public RiderAnimController animCtrl; 
	
	public YRRiderDisplay() : base ("rider_light")
	{
		
		__riderLight = GameObject.Find ("rider_light") ;
		__rider3DObject = __riderLight ;
		
		riderTransform = __rider3DObject.transform;
		
		__falseRider = GameObject.Find ("falseRider") ;
		__socle = GameObject.Find ("socle") ;
		
		__origine = GameObject.Find ("origine") ;
		__allRailPE = GameObject.Find ("allRailPE") ;


		__hidden = false;
	
	}
	
	
	public GameObject get3DObject()
	{
		return __rider3DObject ;
	}
	
	
	
	/// <summary>
	/// The wave z coordinate goes into world x and y is scaled from meters; while hidden, calls are
	/// ignored so the rider stays offscreen.
	/// </summary>
	public void setRiderPosition(float _y, float _z)
	{
		if (!__hidden) {
			Vector3 newPos = riderTransform.position;
			newPos.y = _y * YRWaveDisplay.METERS_TO_WORLD;
			newPos.x = _z; 
			riderTransform.position = newPos;
		}
	}
	
	public Vector3 getPosition()
	{
		return riderTransform.position;
	}
	
	
	/// <summary>
	/// Turns a forward speed into world space using the falseRider orientation, which follows the
	/// true heading rather than the animation heading.
	/// </summary>
	public Vector3 projectSpeed(float _v)
	{
		Vector3 speed ;
		speed = new Vector3 (_v, 0, 0) ;
		
		Vector3 transformedSpeed ;
		
		// convert in local space
		transformedSpeed = __falseRider.transform.TransformDirection(speed) ;
		return transformedSpeed ;
	}
	
	
	
	/**
	   both rider and trick node use _rotZ
	   rider rotY : used for animation, adaptation der leur orientation de la vague
	   but for banana projection they need trick.
	   You need to project banana from the direction, because it is generated for Y0.
	 */
	public void setRotations(float _rotX, float _rotY, float _rotZ, float _trueRotY)
	{
		// the rider is aligned with the "downhill line"
		riderTransform.eulerAngles = new Vector3 (0, 0, _rotZ * UnityEngine.Mathf.Abs (UnityEngine.Mathf.Cos(_rotY*Mathf.PI/180)));
		// Roll is scaled by |cos(rotY)|: at 0 degrees the full roll applies, at 90 degrees none,
		// so a rider facing along the slope does not tilt.
		riderTransform.Rotate(0,_rotY,0);
		
		// project in opposite direction. 
		__falseRider.transform.eulerAngles = new Vector3 (0, 0, _rotZ * UnityEngine.Mathf.Abs (UnityEngine.Mathf.Cos(_trueRotY*Mathf.PI/180)));
		__falseRider.transform.Rotate(0,_trueRotY,0);
	}
	
	
	
	/// <summary>
	/// Both objects use _rotForAdapt for roll scaling but keep separate yaw values.
	/// </summary>
	public void setRotationsSlide(float _rotX, float _rotY, float _rotZ, float _trueRotY, float _rotForAdapt)
	{
		// the rider is aligned with the "downhill line"
		riderTransform.eulerAngles = new Vector3 (0, 0, _rotZ * UnityEngine.Mathf.Abs (UnityEngine.Mathf.Cos(_rotForAdapt*Mathf.PI/180)));
		riderTransform.Rotate(0,_rotY,0);
		
		// project in opposite direction. 
		__falseRider.transform.eulerAngles = new Vector3 (0, 0, _rotZ * UnityEngine.Mathf.Abs (UnityEngine.Mathf.Cos(_rotForAdapt*Mathf.PI/180)));
		__falseRider.transform.Rotate(0,_trueRotY,0);
	}
	
	

	/// <summary>
	/// Here the projection yaw is the same as the display yaw.
	/// </summary>
	public void setRotationsPaddling(float _rotX, float _rotY, float _rotZ)
	{
		// utile pour corriger les erreurs de vagues

		float trueRotY = _rotY ;
		// the rider is aligned with the "downhill line"
		riderTransform.eulerAngles = new Vector3 (0, 0, _rotZ * UnityEngine.Mathf.Abs (UnityEngine.Mathf.Cos(_rotY*Mathf.PI/180)));
		riderTransform.Rotate(0,_rotY,0);
		// project in opposite direction. 
		__falseRider.transform.eulerAngles = new Vector3 (0, 0, _rotZ * UnityEngine.Mathf.Abs (UnityEngine.Mathf.Cos(trueRotY*Mathf.PI/180)));
		__falseRider.transform.Rotate(0,trueRotY,0);
		
	}
	
	
	/**
     rotX and rotZ are computed from the rotY of the rider in the air.
	 */
	public void setRotationsAir(float _rotX, float _rotY, float _rotZ)
	{
		// No constraints now, we need accuracy !
		riderTransform.eulerAngles = new Vector3 (_rotX, _rotY, _rotZ);
		__falseRider.transform.eulerAngles = new Vector3 (_rotX, _rotY, _rotZ);
		
		return ;
	}
	
	/// <summary>
	/// Returns 0 when the socle lookup fails.
	/// </summary>
	public float getRotYSocle()
	{
		try{
			Vector3 rot = __socle.transform.localEulerAngles;
			return rot.y;			
		}catch{
			
			Debug.Log ("TODO FIXME");
		}


		return 0;
	}
	

	
	public Vector3 getRotations()
	{
		return __falseRider.transform.eulerAngles ;
	}

	public Quaternion getQuaternion()
	{
		return riderTransform.rotation;
	}

	public void setQuaternion(Quaternion _quat)
	{
		__falseRider.transform.rotation = _quat;
		riderTransform.rotation = _quat;
	}
	
	/// <summary>
	/// Reorders axes into (-z, y, x) for callers expecting the wave frame.
	/// </summary>
	public Vector3 getRealRotations()
	{
		Vector3 rots = riderTransform.eulerAngles ;
		Vector3 newRot = new Vector3(-rots.z, rots.y, rots.x);
		return newRot ; 
	}
	
	/// <summary>
	/// Moving to x = 2000 puts the rider off screen; setRiderPosition then stays blocked until
	/// show.
	/// </summary>
	public void hide()
	{
		Debug.Log ("Hide") ;
		__hidden = true;

		// move outscreen, for speed.
		Vector3 hiddenPos = riderTransform.position;
		hiddenPos.x = 2000;
		riderTransform.position = hiddenPos;
		
	}

	public void show()
	{
		__hidden = false;
	}
	
	
	public bool IsVisible()
	{
		return ! __hidden ;
	}
	
	
	public void HideRiderLight()
	{
		__riderLight.SetActive (false) ;
		__riderLight.transform.position = new Vector3(2000,2000,2000);

		return ; 

	}


	public void ShowRiderLight()
	{
		__riderLight.SetActive (true) ;
		__riderLight.transform.position = new Vector3 (0,0,0) ;
		return ; 
	
	}

	protected virtual void CheckMaterials()
	{
	}

	
	public virtual void setTexturesAndMeshes (int _idMeshBody, int _idMeshBoard, Texture _textBody, Texture _textBoard, int _idMeshFins, Texture _textFins)
	{

	}
	
	public virtual void UpdateColor()
	{

	}
	
	public void emitRecepParticules(float _power)
	{
	
		Debug.Log ("Recep Particles");
		__allRailPE.GetComponent<ParticleEmitter>().Emit(100) ;

	}
	

}
