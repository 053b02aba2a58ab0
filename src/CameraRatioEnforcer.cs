using UnityEngine;

// Keeps a 16:9 (or whatever we define) aspect ratio regardless of window size

public class CameraRatioEnforcer : MonoBehaviour {
	public static float ForcedRatioWidth = 16;
	public static float ForcedRatioHeight = 9;
	/// <summary>
	/// The editor and web player use the fixed 16:9 (about 1.778). On devices the screen's own
	/// aspect is returned, which gives a scale of exactly 1.
	/// </summary>
	public static float ForcedRatio {
		get {
			if(Application.isWebPlayer || Application.isEditor)
				return ForcedRatioWidth / ForcedRatioHeight;
			else
				return (float) Screen.width / (float) Screen.height;
		}
	}
	Camera cachedCam;
	Rect cachedRect;
	
	// Use this for initialization
	void Start () {
		// On devices the component removes itself at start.
		if(!Application.isWebPlayer && !Application.isEditor)
			Destroy(this);
		else
			Init();
	}
	
	void Init () {
		cachedCam = GetComponent<Camera>();
		
		if(cachedCam == null) {
			Debug.Log("[CameraRatioEnforcer] - Unable to find any Camera on gameObject : " + gameObject.name);
			Destroy(this);
		}
	}
	
	// Update is called once per frame
	void Update () {
		EnforceRatio();
	}

	void EnforceRatio() {
		// Letterbox example: a 1280x1024 window has aspect 1.25. Scalewidth is 1.25 / 1.778 ≈
		// 0.703, so the height becomes 0.703 and y becomes 0.148.
		float currentRatio = ForcedRatio;
		float windowaspect = (float) Screen.width / (float) Screen.height;
		float scalewidth = windowaspect / currentRatio;
		
		// if scaled height is less than current height, add letterbox
		if (scalewidth < 1f)
		{		
			cachedRect = cachedCam.rect;
			cachedRect.width = 1f;
			cachedRect.height = scalewidth;
			cachedRect.x = 0;
			cachedRect.y = (1f - scalewidth) / 2f;
			
			cachedCam.rect = cachedRect;
		}
		else if (scalewidth > 1f) // add pillarbox
		{
			// Pillarbox example: 2560x1080 has aspect 2.370. Scalewidth is 1.333, so the width
			// becomes 0.75 and x becomes 0.125.
			float scaleheight = 1f / scalewidth;
			
			cachedRect = cachedCam.rect;
			cachedRect.width = scaleheight;
			cachedRect.height = 1f;
			cachedRect.x = (1f - scaleheight) / 2f;
			cachedRect.y = 0;
			
			camera.rect = cachedRect;
		}
	}
}
