// Stand-in for UnityEngine.Input: key, axis, mouse and touch state that the host sets before a frame;
// GetKeyDown and GetKeyUp hold for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadEnter = 271,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		Mouse0 = 323, Mouse1, Mouse2,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
		JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
		Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4,
		Joystick1Button5, Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_HeldLastFrame = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
		private static readonly List<Touch> s_NextTouches = new List<Touch>();
		private static Touch[] s_Touches = new Touch[0];
		private static Vector3 s_MousePosition;

		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static Vector3 mousePosition { get { return s_MousePosition; } }

		// The keyboard axes: arrows, or WASD.
		public static float GetAxisRaw(string axisName)
		{
			if (axisName == "Horizontal")
				return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1f : 0f);
			if (axisName == "Vertical")
				return (GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? 1f : 0f);
			// Any other axis name gives 0 here; Unity throws an ArgumentException for an axis that
			// is not set up in the input manager.
			return 0f;
		}

		public static float GetAxis(string axisName)
		{
			// Returns the raw value at once, with no smoothing; Unity's GetAxis eases keyboard
			// axes towards -1, 0 or 1 over several frames.
			return GetAxisRaw(axisName);
		}

		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }

		internal static void SetKey(KeyCode key, bool held)
		{
			if (held) s_Held.Add(key);
			else s_Held.Remove(key);
		}

		internal static void SetMouse(Vector3 position, int button, bool held)
		{
			s_MousePosition = position;
			if (button >= 0) SetKey(KeyCode.Mouse0 + button, held);
		}

		internal static void AddTouch(Touch touch)
		{
			s_NextTouches.Add(touch);
		}

		internal static void BeginFrame()
		{
			s_Down.Clear();
			s_Up.Clear();
			foreach (KeyCode k in s_Held)
				if (!s_HeldLastFrame.Contains(k)) s_Down.Add(k);
			foreach (KeyCode k in s_HeldLastFrame)
				if (!s_Held.Contains(k)) s_Up.Add(k);
			s_HeldLastFrame.Clear();
			s_HeldLastFrame.UnionWith(s_Held);
			s_Touches = s_NextTouches.ToArray();
			s_NextTouches.Clear();
		}

		internal static void EndFrame()
		{
			s_Touches = new Touch[0];
		}

		internal static void Reset()
		{
			s_Held.Clear();
			s_HeldLastFrame.Clear();
			s_Down.Clear();
			s_Up.Clear();
			s_NextTouches.Clear();
			s_Touches = new Touch[0];
			s_MousePosition = Vector3.zero;
		}
	}
}
