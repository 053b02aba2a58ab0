using UnityEngine;

/// <summary>
/// Input hub of the engine: the touch layouts, buttons and swipes write key flags, factors and the
/// active swipe here, and the game engine and the rider read them.
/// - The key flags are held until their Set call clears them (press and release pairs).
/// - The factors (0..1) come from the engine's directions vector each update; SetLeft and SetRight
///   raise one for the next update only, since PrepareForNextLoop clears them after every frame.
/// - The swipe is held until ConsumeSwipe; the bottom take-off until the rider reads it.
/// </summary>
public class InputManager : MonoBehaviour
{
	private static InputManager mInstance;

	public bool upKeyIsDown;
	public bool downKeyIsDown;
	public bool tubeKeyIsDown;
	public bool accelKeyIsDown;
	public bool stallKeyIsDown;
	public bool cutbackKeyIsDown;
	public bool takeOffBottomKeyIsDown { get; set; }

	public float leftFactor;
	public float rightFactor;
	public float upFactor;
	public float downFactor;

	public YRSwipeDirection activeSwipe = YRSwipeDirection.NONE;

	/// <summary>
	/// Set by the layout manager when it wakes or starts a new game.
	/// </summary>
	public YRInputLayoutManager inputLayout;

	/// <summary>
	/// Uses the scene instance if one exists, otherwise adds the component to a GameObject named
	/// after the class, creating that object if needed.
	/// </summary>
	public static InputManager Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(InputManager)) as InputManager;
				if (mInstance == null)
				{
					string className = typeof(InputManager).ToString();

					GameObject obj = GameObject.Find(className);
					if (obj == null)
					{
						obj = new GameObject();
						obj.name = className;
					}

					mInstance = obj.AddComponent<InputManager>();
				}
			}
			return mInstance;
		}
	}

	/// <summary>
	/// Debug keys of the engine launcher, for the actions it asks about: F1 plays, F3 steps and F4
	/// resets (they clash with none of the launcher's own keys P, T, L and the keypad).
	/// </summary>
	public static bool GetKeyActionDown(KeyAction action)
	{
		switch (action)
		{
			case KeyAction.EnginePlay:			return Input.GetKeyDown(KeyCode.F1);
			case KeyAction.EngineStep:			return Input.GetKeyDown(KeyCode.F3);
			case KeyAction.EngineReset:			return Input.GetKeyDown(KeyCode.F4);
		}
		return false;
	}

	// ## Touch buttons and swipes

	public void SetUpArrow(bool isDown)
	{
		upKeyIsDown = isDown;
	}

	public void SetDownArrow(bool isDown)
	{
		downKeyIsDown = isDown;
	}

	public void SetAccelerate(bool isDown)
	{
		accelKeyIsDown = isDown;
	}

	public void SetStall(bool isDown)
	{
		stallKeyIsDown = isDown;
	}

	public void SetCutback(bool isDown)
	{
		cutbackKeyIsDown = isDown;
	}

	public void SetTube(bool isDown)
	{
		tubeKeyIsDown = isDown;
	}

	/// <summary>
	/// The tricks button: nothing in the engine reads it, the tricks come from the key sequences
	/// and the swipes.
	/// </summary>
	public void SetTricks(bool isDown)
	{
	}

	/// <summary>
	/// A take-off press: the engine sees the side as pressed on its next update.
	/// </summary>
	public void SetLeft()
	{
		leftFactor = 1f;
	}

	public void SetRight()
	{
		rightFactor = 1f;
	}

	public void SetBottomTakeOff()
	{
		takeOffBottomKeyIsDown = true;
	}

	public void SetSwipe(YRSwipeDirection swipe)
	{
		activeSwipe = swipe;
	}

	public void ConsumeSwipe()
	{
		activeSwipe = YRSwipeDirection.NONE;
	}

	// ## Engine side

	/// <summary>
	/// x up, y down, z left, w right, each clamped to 0..1.
	/// </summary>
	public void SetDirectionsValues(Vector4 directions)
	{
		upFactor = Mathf.Clamp01(directions.x);
		downFactor = Mathf.Clamp01(directions.y);
		leftFactor = Mathf.Clamp01(directions.z);
		rightFactor = Mathf.Clamp01(directions.w);
	}

	public float GetMaxHorizontalValue()
	{
		return Mathf.Max(leftFactor, rightFactor);
	}

	/// <summary>
	/// The engine clears its own brake and cutback flags after every update, so the held touch
	/// buttons are passed on again before each read.
	/// </summary>
	public void UpdateStall()
	{
		if (stallKeyIsDown)
		{
			YREngineController.Instance.engine.SetBrake(true);
		}
	}

	public void UpdateCutback()
	{
		if (cutbackKeyIsDown)
		{
			YREngineController.Instance.engine.SetCutback(true);
		}
	}

	/// <summary>
	/// Called after every frame: the factors were read during it, and the next update sets them
	/// again.
	/// </summary>
	public void PrepareForNextLoop()
	{
		leftFactor = 0f;
		rightFactor = 0f;
		upFactor = 0f;
		downFactor = 0f;
	}

	/// <summary>
	/// Side 1 is a right take-off, -1 a left one.
	/// </summary>
	public void SetUpDeviceLayout(int side)
	{
		if (inputLayout == null)
		{
			return;
		}
		if (side == 1)
		{
			inputLayout.SetUpRightSide();
		}
		else if (side == -1)
		{
			inputLayout.SetUpLeftSide();
		}
	}

	public void ResetInputLayout(int waveSide)
	{
		if (inputLayout != null)
		{
			inputLayout.InitForNewGame(waveSide);
		}
	}

	public void ResetInputValues()
	{
		upKeyIsDown = false;
		downKeyIsDown = false;
		tubeKeyIsDown = false;
		accelKeyIsDown = false;
		stallKeyIsDown = false;
		cutbackKeyIsDown = false;
		takeOffBottomKeyIsDown = false;
		PrepareForNextLoop();
		ConsumeSwipe();
	}
}
