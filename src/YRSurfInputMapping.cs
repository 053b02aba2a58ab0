/*
 * Maps device input onto the surf controls: four analogue directions and five buttons, each
 * holding a value from 0 to 1. Update chooses an input device once when AppParams says Auto, then
 * refreshes the values on each call from either the touch buttons or the keyboard. Further methods
 * read a touch stick or gamepad axes into the same keys.
 */
using UnityEngine;

public class YRSurfInputMapping : YRKeyMapping
{
    public YRSurfInputMapping()
    {
        // All nine keys are registered here, because the update methods write mapping[key]
        // directly for each of them.
        this.AddAnalogic(YRKey.UP);
        this.AddAnalogic(YRKey.DOWN);
        this.AddAnalogic(YRKey.LEFT);
        this.AddAnalogic(YRKey.RIGHT);
        this.AddButton(YRKey.ACCEL);
        this.AddButton(YRKey.NEUTRAL);
        this.AddButton(YRKey.STALL);
        this.AddButton(YRKey.CUTBACK);
        this.AddButton(YRKey.TRICK);
    }

    public override void Update()
    {
        //Set the input device if it's not already set
        if (AppParams.Instance.inputDevice == YRInputDevice.Auto)
        {
            if(Application.isEditor)
            {
                //The StickTouchMode CRASH the editor on a Mac, 
                //use this boolean to have a stick with the mouse
                if(StickTouchInputManager.Instance.mouseMode == StickTouchInputManager.MouseMode.Stick || AppParams.Instance.remote)
                {
                    AppParams.Instance.inputDevice = YRInputDevice.Touch;
                }
                else
                {
                    AppParams.Instance.inputDevice = YRInputDevice.Keyboard;
                }
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                AppParams.Instance.inputDevice = YRInputDevice.Touch;
            }
            else //PC or Mac
            {
                AppParams.Instance.inputDevice = YRInputDevice.Keyboard;
            }
        }

        switch (AppParams.Instance.inputDevice)
        {
            case YRInputDevice.Touch:
                UpdateTouchButtons();
                break;
            case YRInputDevice.Keyboard:
                UpdateKeyboard();
                break;
            // Any other device value falls back to keyboard handling.
            default:
                UpdateKeyboard();
                break;
        }
    }

    public void UpdateKeyboard()
    {
        // Keyboard input gives only 0 or 1. ACCEL, NEUTRAL, CUTBACK and TRICK are not written
        // here, so they keep whatever value they last had.
        if (Input.GetKey(KeyCode.UpArrow))
            mapping[YRKey.UP].value = 1f;
        else
            mapping[YRKey.UP].value = 0f;

        if (Input.GetKey(KeyCode.DownArrow))
            mapping[YRKey.DOWN].value = 1f;
        else
            mapping[YRKey.DOWN].value = 0f;

        if (Input.GetKey(KeyCode.LeftArrow))
            mapping[YRKey.LEFT].value = 1f;
        else
            mapping[YRKey.LEFT].value = 0f;

        if (Input.GetKey(KeyCode.RightArrow))
            mapping[YRKey.RIGHT].value = 1f;
        else
            mapping[YRKey.RIGHT].value = 0f;

        mapping[YRKey.STALL].value = Input.GetKey(KeyCode.S) ? 1f : 0f;
    }

    public void UpdateTouch()
    {
        // The stick manager's analogue values are copied straight across. Buttons are not updated
        // by this method.
        mapping[YRKey.UP].value = StickTouchInputManager.Instance.GetUpValue();
        mapping[YRKey.DOWN].value = StickTouchInputManager.Instance.GetDownValue();
        mapping[YRKey.LEFT].value = StickTouchInputManager.Instance.GetLeftValue();
        mapping[YRKey.RIGHT].value = StickTouchInputManager.Instance.GetRightValue();
    }

    public void UpdateTouchButtons()
    {
        bool upIsDown = InputManager.Instance.upKeyIsDown;
        bool downIsDown = InputManager.Instance.downKeyIsDown;

        if (upIsDown)
            mapping[YRKey.UP].value = 1f;
        else
            mapping[YRKey.UP].value = 0f;

        if (downIsDown)
            mapping[YRKey.DOWN].value = 1f;
        else
            mapping[YRKey.DOWN].value = 0f;

        mapping[YRKey.ACCEL].value = InputManager.Instance.accelKeyIsDown ? 1f : 0f;

        // NEUTRAL follows the accel button only while neither up nor down is held. Accel alone
        // gives ACCEL 1 and NEUTRAL 1, while accel with up held gives ACCEL 1 and NEUTRAL 0.
        if(!upIsDown && !downIsDown)
            mapping[YRKey.NEUTRAL].value = InputManager.Instance.accelKeyIsDown ? 1f : 0f;
        else
            mapping[YRKey.NEUTRAL].value = 0f;

        mapping[YRKey.LEFT].value = ButtonsTouchInputManager.Instance.GetLeftValue();
        mapping[YRKey.RIGHT].value = ButtonsTouchInputManager.Instance.GetRightValue();

        mapping[YRKey.STALL].value = InputManager.Instance.stallKeyIsDown ? 1f : 0f;
        mapping[YRKey.CUTBACK].value = InputManager.Instance.cutbackKeyIsDown ? 1f : 0f;
        mapping[YRKey.TRICK].value = ButtonsTouchInputManager.Instance.GetTrickValue();
    }

    public void UpdateGamePad()
    {
        float vertical = Input.GetAxis("Vertical");
        float horizontal = Input.GetAxis("Horizontal");

        // Each axis is split into two non-negative halves. Vertical -0.4 gives UP 0 and DOWN 0.4,
        // and horizontal 0.7 gives LEFT 0 and RIGHT 0.7.
        mapping[YRKey.UP].value = Mathf.Max(0, vertical);
        mapping[YRKey.DOWN].value = Mathf.Abs(Mathf.Min(vertical, 0));

        mapping[YRKey.LEFT].value = Mathf.Abs(Mathf.Min(horizontal, 0));
        mapping[YRKey.RIGHT].value = Mathf.Max(0, horizontal);

        mapping[YRKey.STALL].value = Input.GetKey(KeyCode.JoystickButton0) ? 1f : 0f;
    }
}
