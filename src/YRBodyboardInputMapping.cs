/*
 * Turns raw input into the values of the bodyboard's keys. The constructor registers four analog
 * directions and five buttons, and each Update picks an input device and copies that device's
 * state into mapping. When the device is set to Auto, Update resolves it to touch or keyboard once
 * and writes the choice back to AppParams, so later frames use that choice directly.
 */
using UnityEngine;

public class YRBodyboardInputMapping : YRKeyMapping {

	// Use this for initialization
	public YRBodyboardInputMapping () {
		AddAnalogic(YRKey.UP);
		AddAnalogic(YRKey.DOWN);
		AddAnalogic(YRKey.LEFT);
		AddAnalogic(YRKey.RIGHT);
		AddButton(YRKey.ACCEL);
		AddButton(YRKey.NEUTRAL);
		AddButton(YRKey.STALL);
		AddButton(YRKey.CUTBACK);
		AddButton(YRKey.TRICK);
	}
	
	public override void Update () {
		if(AppParams.Instance.inputDevice == YRInputDevice.Auto)
		{
			if(Application.isEditor)
			{
				// In the editor, touch is chosen when the mouse drives the stick or remote is set;
				// otherwise keyboard is chosen.
				if(StickTouchInputManager.Instance.mouseMode == StickTouchInputManager.MouseMode.Stick || AppParams.Instance.remote)
				{
					AppParams.Instance.inputDevice = YRInputDevice.Touch;
				}
				else
				{
					AppParams.Instance.inputDevice = YRInputDevice.Keyboard;
				}
			}
			else
			{
				if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
				{
					AppParams.Instance.inputDevice = YRInputDevice.Touch;
				}
				else
				{
					AppParams.Instance.inputDevice = YRInputDevice.Keyboard;
				}
			}
		}
	
        // Touch reads the on-screen buttons; any other value, including ones without a case here,
        // falls back to the keyboard. UpdateTouch, UpdateTouchArea and UpdateGamePad are not
        // reached from this switch.
        switch(AppParams.Instance.inputDevice)
        {
            case YRInputDevice.Touch:
                UpdateTouchButtons();
                break;
        
            case YRInputDevice.Keyboard: 
				UpdateKeyboard();
                break;
            
            default:
				UpdateKeyboard();
                break;
        }
	}
	
	
	/// <summary>
	/// Sets the four directions to 0 or 1 from the arrow keys and STALL from S; ACCEL, NEUTRAL,
	/// CUTBACK and TRICK are not written, so they keep whatever value they last had.
	/// </summary>
	public void UpdateKeyboard() 
	{
		//up
		if(Input.GetKey(KeyCode.UpArrow))
		{
			mapping[YRKey.UP].value = 1;
		}
		else
		{
			mapping[YRKey.UP].value = 0;
		}
		
		//down
		if(Input.GetKey(KeyCode.DownArrow))
		{
			mapping[YRKey.DOWN].value = 1;
		}
		else
		{
			mapping[YRKey.DOWN].value = 0;
		}
		
		//left
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			mapping[YRKey.LEFT].value = 1;
		}
		else
		{
			mapping[YRKey.LEFT].value = 0;
		}
		
		//right
		if(Input.GetKey(KeyCode.RightArrow))
		{
			mapping[YRKey.RIGHT].value = 1;
		}
		else
		{
			mapping[YRKey.RIGHT].value = 0;
		}
		
		//stall
		mapping[YRKey.STALL].value = (Input.GetKey(KeyCode.S) ? 1 : 0 );

		//touch disabled
		if(Input.touchCount > 0)
		{
			// In keyboard mode, touches are only logged, never read.
			Debug.Log("TOUCH DISABLED - KEYBOARD");
		}
	}
	
	public void UpdateTouch() 
	{
		mapping[YRKey.UP].value = StickTouchInputManager.Instance.GetUpValue();
		mapping[YRKey.DOWN].value = StickTouchInputManager.Instance.GetDownValue();
		mapping[YRKey.LEFT].value = StickTouchInputManager.Instance.GetLeftValue();
		mapping[YRKey.RIGHT].value = StickTouchInputManager.Instance.GetRightValue();
	}
	
	public void UpdateTouchArea() 
	{
		mapping[YRKey.UP].value = AreaTouchInputManager.Instance.GetUpValue();
		mapping[YRKey.DOWN].value = AreaTouchInputManager.Instance.GetDownValue();
		mapping[YRKey.LEFT].value = AreaTouchInputManager.Instance.GetLeftValue();
		mapping[YRKey.RIGHT].value = AreaTouchInputManager.Instance.GetRightValue();
		mapping[YRKey.STALL].value = AreaTouchInputManager.Instance.GetBrakeValue();
		mapping[YRKey.CUTBACK].value = AreaTouchInputManager.Instance.GetCutbackValue();
		mapping[YRKey.TRICK].value = AreaTouchInputManager.Instance.GetTrickValue();
	}
	
	public void UpdateTouchButtons() 
	{
		// ACCEL, STALL and CUTBACK come from InputManager's key-down flags as 0 or 1, while the
		// directions and TRICK come from the button touch manager.
		mapping[YRKey.ACCEL].value = InputManager.Instance.accelKeyIsDown ? 1 : 0;
		mapping[YRKey.UP].value = ButtonsTouchInputManager.Instance.GetUpValue();
		mapping[YRKey.DOWN].value = ButtonsTouchInputManager.Instance.GetDownValue();
		mapping[YRKey.LEFT].value = ButtonsTouchInputManager.Instance.GetLeftValue();
		mapping[YRKey.RIGHT].value = ButtonsTouchInputManager.Instance.GetRightValue();
		mapping[YRKey.STALL].value = InputManager.Instance.stallKeyIsDown ? 1 : 0;
		mapping[YRKey.CUTBACK].value = InputManager.Instance.cutbackKeyIsDown ? 1 : 0;
		mapping[YRKey.TRICK].value = ButtonsTouchInputManager.Instance.GetTrickValue();
	}
	
	public void UpdateGamePad() 
	{
		float v = Input.GetAxis("Vertical");
		float h = Input.GetAxis("Horizontal");
		
		// Each signed axis is split into two non-negative halves: v = -0.6 gives UP 0 and DOWN
		// 0.6, and v = 0.4 gives UP 0.4 and DOWN 0.
		mapping[YRKey.UP].value = Mathf.Max(0,v);
		mapping[YRKey.DOWN].value = Mathf.Abs(Mathf.Min(v,0));
		mapping[YRKey.LEFT].value = Mathf.Abs(Mathf.Min(h,0));
		mapping[YRKey.RIGHT].value = Mathf.Max(0,h);
		mapping[YRKey.STALL].value = Input.GetKey(KeyCode.JoystickButton0) ? 1 : 0 ;
	}
	
	
}
