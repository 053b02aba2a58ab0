// Stand-in for UnityEngine.Application: levels (LoadLevel, LoadLevelAsync with allowSceneActivation), the
// desktop player's platform unless the host sets a device's, persistentDataPath from the UNITY_PERSISTENT_DATA_PATH setting, OpenURL that logs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string m_Level;
		internal float m_Progress;
		internal bool m_IsDone;

		public bool allowSceneActivation = true;

		public bool isDone { get { return m_IsDone; } }
		public float progress { get { return m_Progress; } }
	}

	public static class Application
	{
		private static readonly List<string> s_Levels = new List<string>();
		private static string s_LoadedLevelName = "";

		public static int targetFrameRate = -1;

		internal static RuntimePlatform s_Platform = RuntimePlatform.LinuxPlayer;

		public static RuntimePlatform platform { get { return s_Platform; } }
		/// <summary>
		/// Fixed at false here; Unity reports true when the game runs inside the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return false; } }
		/// <summary>
		/// Always NotReachable here, whatever the network; Unity reports the device's actual
		/// connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".surf-game");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string loadedLevelName { get { return s_LoadedLevelName; } }

		public static void LoadLevel(string name)
		{
			Runtime.s_PendingLevel = name;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			op.m_Level = name;
			Runtime.s_LevelLoads.Add(op);
			return op;
		}

		public static void OpenURL(string url)
		{
			// Only logs the address here; Unity opens it in the system's browser.
			Debug.Log("Application.OpenURL: " + url);
		}

		// The level's index: its place among the levels loaded so far, in order of first load.
		internal static int SetLoadedLevel(string name)
		{
			if (!s_Levels.Contains(name)) s_Levels.Add(name);
			s_LoadedLevelName = name;
			return s_Levels.IndexOf(name);
		}

		internal static void Reset()
		{
			s_Levels.Clear();
			s_LoadedLevelName = "";
			targetFrameRate = -1;
			s_Platform = RuntimePlatform.LinuxPlayer;
		}
	}
}
