// Stand-in for UnityEngine.Debug: Log, LogWarning, LogError and LogException write one line each on standard
// output with their level; the drawing helpers draw nothing.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		private static void Write(string level, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.Out.WriteLine("[" + level + "] " + text.Replace("\r", "").Replace("\n", "\\n"));
		}

		public static void Log(object message) { Write("Log", message); }
		public static void LogWarning(object message) { Write("Warning", message); }
		public static void LogError(object message) { Write("Error", message); }
		public static void LogException(Exception exception) { Write("Exception", exception.GetType().Name + ": " + exception.Message + " " + exception.StackTrace); }

		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}
}
