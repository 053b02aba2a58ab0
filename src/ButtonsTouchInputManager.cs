/*
 * Each frame, this script checks which NGUI button object is hovered, turns that into up and down
 * arrow states on InputManager, and reads those states back. It sets direction.y to 1, -1 or 0 and
 * resets direction.x to zero. The hover flags and fingerId persist across frames, so a pressed
 * button can stay held while another finger touches elsewhere. When nothing is hovered, all four
 * buttons lose their hover look. Awake fills the UIButton references from the four GameObjects,
 * and ProcessDirection depends on them.
 */
using UnityEngine;

public class ButtonsTouchInputManager : MonoBehaviour, IYRTouchInputManager {
	
	private static ButtonsTouchInputManager mInstance;
	
	public bool tricks;
	public bool cutback;
	public bool brake;
	
	public bool up;
	public bool down;
	
	public UICamera uiInputCamera;
	public GameObject leftUpBtnGO;
	public GameObject leftDownBtnGO;
	public GameObject rightUpBtnGO;
	public GameObject rightDownBtnGO;
	
	public UIButton leftUpBtn;
	public UIButton leftDownBtn;
	public UIButton rightUpBtn;
	public UIButton rightDownBtn;	
	
	private bool upIsHover;
	private bool downIsHover;
	
	private int fingerId;
	
	private Vector2 touchPosition;
	public Vector2 direction;
	
	public UILabel debug1;
	public UILabel debug2;
	public UILabel debug3;
	public static ButtonsTouchInputManager Instance {
		get { 
			if(mInstance == null) {
				mInstance = (ButtonsTouchInputManager)FindObjectOfType(typeof(ButtonsTouchInputManager));
				if (mInstance == null) {
					string instanceName = typeof(ButtonsTouchInputManager).ToString();
					GameObject instanceGO = GameObject.Find(instanceName);
					if (instanceGO == null)
						instanceGO = new GameObject(instanceName);
					// With no buttons to attach, the one made here stays inactive (no Awake nor
					// Update) and its direction stays zero.
					instanceGO.SetActive(false);
					mInstance = instanceGO.AddComponent<ButtonsTouchInputManager>();
				}
			}
			return mInstance;
		}		
	}
	
	/// <summary>
	/// Requires all four button GameObjects to be assigned, since GetComponent is called on each
	/// one.
	/// </summary>
	void Awake()
	{
		up		= false;
		down	= false;
		tricks	= false;
		cutback	= false;
		brake	= false;
		
		AttachTouchButtons();
		
		upIsHover		= false;
		downIsHover	= false;
	}
	
	void Update(){
		ProcessDirection();
	}
	
	/// <summary>
	/// Only the two up buttons are checked, but all four references are fetched again.
	/// </summary>
	void AttachTouchButtonsIfNeeded()
	{
		if (leftUpBtn == null || rightUpBtn == null)
		{
			AttachTouchButtons();
		}
	}
	
	void AttachTouchButtons()
	{
		leftUpBtn		= leftUpBtnGO.GetComponent<UIButton>();
		leftDownBtn		= leftDownBtnGO.GetComponent<UIButton>();
		rightUpBtn		= rightUpBtnGO.GetComponent<UIButton>();
		rightDownBtn	= rightDownBtnGO.GetComponent<UIButton>();
	}
	
	void ProcessDirection()
	{
		direction.x = 0f;
		
		GameObject obj = UICamera.hoveredObject;
		
		if (obj != null)
		{
			AttachTouchButtonsIfNeeded();
			
			bool upDown	  = false;
			bool downDown = false;
			
			// For a different touch than the one that last hit a button, the previous hover states
			// carry over, so a held button stays pressed. For the same touch, the states start
			// false, so moving off a button releases it.
			if (UICamera.currentTouchID != fingerId)
			{
				upDown	 = upIsHover;
				downDown = downIsHover;
			}
			
			if (obj == leftUpBtnGO)
			{
				leftUpBtn.OnHover(true);
				upDown		= true;
				upIsHover	= true;
				fingerId	= UICamera.currentTouchID;
			}
			else if (obj == rightUpBtnGO)
			{
				rightUpBtn.OnHover(true);
				upDown		= true;
				upIsHover	= true;
				fingerId	= UICamera.currentTouchID;
			}
			else if (upIsHover && !InputManager.Instance.upKeyIsDown) 
			{
				leftUpBtn.OnHover(false);
				rightUpBtn.OnHover(false);
				upIsHover = false;
				fingerId = 999;
			}
			
			if (obj == leftDownBtnGO)
			{
				leftDownBtn.OnHover(true);
				downDown	= true;
				downIsHover = true;
				fingerId 	= UICamera.currentTouchID;
			}	
			else if (obj == rightDownBtnGO)
			{
				rightDownBtn.OnHover(true);
				downDown	= true;
				downIsHover = true;
				fingerId 	= UICamera.currentTouchID;
			}
			else if (downIsHover && !InputManager.Instance.downKeyIsDown) 
			{
				leftDownBtn.OnHover(false);
				rightDownBtn.OnHover(false);
				downIsHover = false;
				fingerId = 999;
			}
			
			InputManager.Instance.SetUpArrow(upDown);
			InputManager.Instance.SetDownArrow(downDown);

			// Clearing the hovered object means this branch runs again only if NGUI reports a
			// fresh hover.
			UICamera.hoveredObject = null;
		}
		else
		{
			// With nothing hovered, each arrow is set true only when both buttons of its pair are
			// disabled.
			InputManager.Instance.SetUpArrow(!leftUpBtn.isEnabled && !rightUpBtn.isEnabled);
			InputManager.Instance.SetDownArrow(!leftDownBtn.isEnabled && !rightDownBtn.isEnabled);
			ReinitTouch();
		}
		
		// The direction comes from InputManager's key state, so arrows set elsewhere also drive
		// it. Up takes priority over down: with both down, direction.y is 1.
		up = InputManager.Instance.upKeyIsDown;
		down = InputManager.Instance.downKeyIsDown;

		if (up)
		{
			direction.y = 1;
		}
		else if (down)
		{
			direction.y = -1;
		}
		else 
		{
			direction.y = 0f;
		}
		
		// These run after direction.y has been set, so they affect later reads of InputManager,
		// not this frame's direction.
		if (!leftUpBtn.isEnabled && !rightUpBtn.isEnabled)
		{
			//Reinit mando if btn is pause or claim
			InputManager.Instance.SetUpArrow(false);
		}
		if (!leftDownBtn.isEnabled && !rightDownBtn.isEnabled)
		{
			//Reinit mando if btn is pause or claim
			InputManager.Instance.SetDownArrow(false);
		}
	}
	
	void ReinitTouch(){
		
		rightUpBtn.OnHover(false);
		rightDownBtn.OnHover(false);
		leftUpBtn.OnHover(false);
		leftDownBtn.OnHover(false);
	}

	private void Log()
	{
	}
	
	private void ToScreenRatio(ref Vector2 v)
	{
		v.x = (v.x /Screen.width - 0.5f)*2.0f;
		v.y = (v.y /Screen.height - 0.5f)*2.0f;
	}
	
	public Vector2 GetDirection(){
		return direction;
	}
	
	public float GetDownValue()
	{
		// With direction.y at -1 this returns 1, and with 0 or 1 it returns 0.
		return Mathf.Abs(Mathf.Min(direction.y, 0f));
	}
	public float GetUpValue()
	{
		return Mathf.Max(0f, direction.y);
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
