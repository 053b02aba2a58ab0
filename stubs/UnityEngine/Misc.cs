// Stand-in for the rest of the engine the game touches: the Inspector attributes, IMGUI (GUI, GUIStyle, GUIText),
// SystemInfo, CrashReport and the Android Java bridge. Plain holders: nothing is drawn or sent to a device; a
// GUI.Button answers the mouse.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string name) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	// Immediate-mode GUI: nothing is drawn; a Button answers a mouse press, no other control is ever pressed.
	public static class GUI
	{
		// True in the frame that a mouse button goes down inside the rectangle (IMGUI's y runs down from the top).
		public static bool Button(Rect position, string text)
		{
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			if (x < position.x || x >= position.x + position.width || y < position.y || y >= position.y + position.height) return false;
			return Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.Mouse1) || Input.GetKeyDown(KeyCode.Mouse2);
		}

		public static bool RepeatButton(Rect position, string text) { return false; }
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
		public static string TextField(Rect position, string text, int maxLength) { return text; }
	}

	public sealed class GUIText : Behaviour
	{
		public string text = "";
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Environment.MachineName.ToLowerInvariant() + "-device"; } }
		public static string deviceModel { get { return "Desktop"; } }
		public static int graphicsPixelFillrate { get { return -1; } }
	}

	public sealed class CrashReport
	{
		// The reports the host put there (Host.AddCrashReport); none on a fresh engine.
		internal static readonly List<CrashReport> s_Reports = new List<CrashReport>();
		public static CrashReport[] reports { get { return s_Reports.ToArray(); } }
		public DateTime time;
		public string text;

		public void Remove() { s_Reports.Remove(this); }
	}

	// The Android Java bridge: there is no Java side here, so calls are only recorded.
	public class AndroidJavaObject
	{
		public static readonly List<string> s_Calls = new List<string>();
		private readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
		}

		public void Call(string methodName, params object[] args)
		{
			s_Calls.Add(m_ClassName + "." + methodName + "(" + string.Join(", ", Array.ConvertAll(args, a => Convert.ToString(a))) + ")");
		}

		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(m_ClassName + "." + fieldName);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}

namespace UnityEngine.UI
{
	// Unity's uGUI namespace, imported by one file that uses nothing from it.
	internal static class Placeholder
	{
	}
}

namespace UnityEngine.SocialPlatforms
{
	// Unity's social platforms namespace, imported by one file that uses nothing from it.
	internal static class Placeholder
	{
	}
}
