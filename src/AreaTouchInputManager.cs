/*
 * Each frame, this script converts a target's world position and the first touch into screen
 * coordinates scaled to run from -1 to 1. It then stores the touch's offset from the target's
 * height as a direction vector. The getters split that vector into non-negative up, down, left and
 * right amounts. Update runs the three steps in order, because ProcessDirection reads the
 * positions that the first two steps refresh. When there is no touch, both the touch position and
 * the direction reset to zero.
 */
using UnityEngine;

public class AreaTouchInputManager : MonoBehaviour, IYRTouchInputManager {
	
	private static AreaTouchInputManager mInstance;
	
	public Transform target;
	public Camera cam;
	
	public bool tricks;
	public bool cutback;
	public bool brake;
	
	
	private Vector2 targetPosition;
	private Vector2 touchPosition;
	
	private Vector2 direction;
	
	public UILabel debug1;
	public UILabel debug2;
	public UILabel debug3;
	
	/// <summary>
	/// Finds an existing component in the scene first. Failing that, it reuses or creates a
	/// GameObject named after the type, adds the component, and caches the result in mInstance.
	/// </summary>
	public static AreaTouchInputManager Instance {
		get { 
			if(mInstance == null) {
				mInstance = (AreaTouchInputManager)FindObjectOfType(typeof(AreaTouchInputManager));
				if (mInstance == null) {
					string instanceName = typeof(AreaTouchInputManager).ToString();
					GameObject instanceGO = GameObject.Find(instanceName);
					if (instanceGO == null)
						instanceGO = new GameObject(instanceName);
					mInstance = instanceGO.AddComponent<AreaTouchInputManager>();
				}
			}
			return mInstance;
		}		
	}
	
	void Awake()
	{
		targetPosition = Vector2.zero;
		touchPosition = Vector2.zero;
		
		
		tricks = false;
		cutback= false;
		brake= false;
	}
	
	void Update(){
		GetTargetScreenPosition();
		GetTouchPosition();
		ProcessDirection();
	}
	
	public void GetTargetScreenPosition()
	{
		if(cam != null && target != null){
			targetPosition = cam.WorldToScreenPoint(target.position);
			
			ToScreenRatio(ref targetPosition);
		}
	}
	
	public void GetTouchPosition()
	{
		if(Input.touchCount > 0)
		{
			touchPosition = Input.GetTouch(0).position;
			
			ToScreenRatio(ref touchPosition);
		}
		else
		{
			touchPosition = Vector2.zero;
		}
	}

	/// <summary>
	/// Maps pixels so that the screen centre is 0 and the edges are ±1. For example, x = 1440 on a
	/// 1920-wide screen gives (0.75 - 0.5) * 2 = 0.5.
	/// </summary>
	private void ToScreenRatio(ref Vector2 v)
	{
		v.x = (v.x /Screen.width - 0.5f)*2.0f;
		v.y = (v.y /Screen.height - 0.5f)*2.0f;
	}
	
	private void ProcessDirection()
	{
		if(Input.touchCount > 0)
		{
			// Only the target's y is used and t.x stays 0, so the horizontal part is measured from
			// the screen centre. For example, target y -0.2 and touch (0.4, 0.3) give direction
			// (0.4, 0.5).
			Vector2 t = Vector2.zero;
			t.y = targetPosition.y;
			
			direction = touchPosition - t;
		}
		else
		{
			direction = Vector2.zero;
		}
	}
	
	private void Log()
	{
		debug1.text = "Tgt : " + targetPosition;
		debug2.text = "Pos : " + touchPosition;
		debug3.text = "Dir : " + direction;
	}
	
	public Vector2 GetDirection(){
		return direction;
	}
	
	public float GetDownValue()
	{
		// The vertical values are doubled, so y = -0.3 gives a down value of 0.6. A positive y
		// gives 0.
		return Mathf.Abs(Mathf.Min(direction.y, 0f))*2f;
	}
	public float GetUpValue()
	{
		return Mathf.Max(0f, direction.y)*2f;
	}
	public float GetLeftValue()
	{
		return Mathf.Abs(Mathf.Min(direction.x, 0f));
	}
	public float GetRightValue()
	{
		return Mathf.Max(0f, direction.x);
	}
	
	public float GetBrakeValue()
	{
		return brake ? 1f : 0f;
	}
	public float GetCutbackValue()
	{
		return brake ? 1f : 0f;
	}
	
	public float GetTrickValue()
	{
		return 0f;
	}
}
