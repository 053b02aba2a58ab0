// Host-only members of the engine stand-in: what the Player (examples/Player) and the tests call to play the
// host's part: run frames, lay out a level, register prefabs, set the player's input, the device's platform and
// crash reports, send focus and quit.
// The game's own code never calls these.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		// Lays out the objects of the level with the given name; called by Application.LoadLevel(Async).
		public static Action<string> LevelLoader;

		// Runs one frame: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, OnGUI, then the end of the frame.
		public static void RunFrame()
		{
			Runtime.RunFrame();
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++)
				Runtime.RunFrame();
		}

		// Builds objects as a scene would: Awake and OnEnable wait until the layout ends, once fields are set.
		public static void Layout(Action build)
		{
			Runtime.RunOnMainThread(() =>
			{
				Runtime.BeginLayout();
				try
				{
					build();
				}
				finally
				{
					Runtime.EndLayout();
				}
			});
		}

		// Runs host code (a command, a test's call into the game) as the engine's main thread does: task
		// continuations that the code starts run at once.
		public static void Call(Action action)
		{
			Runtime.RunOnMainThread(action);
		}

		// The first scene: the level name that Application.loadedLevelName reports, laid out by the action.
		public static void StartScene(string levelName, Action build)
		{
			Application.SetLoadedLevel(levelName);
			Layout(build);
		}

		// What Resources.Load returns for the path: the object, made inactive, kept across levels (a prefab).
		public static void RegisterAsset(string path, Object asset)
		{
			GameObject go = asset as GameObject;
			if (go != null)
			{
				go.transform.parent = null;
				go.m_IsAsset = true;
				Runtime.UpdateActivation(go);
			}
			Resources.s_Registered[path] = asset;
		}

		// Every object with no parent, inactive ones included (prefabs too), in order of creation.
		public static GameObject[] Roots()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in Runtime.AllGameObjects())
				if (go.transform.parent == null) roots.Add(go);
			return roots.ToArray();
		}

		public static void SetKey(KeyCode key, bool held)
		{
			Input.SetKey(key, held);
		}

		public static void SetMouse(Vector3 position, int button, bool held)
		{
			Input.SetMouse(position, button, held);
		}

		// Touches for the next frame only.
		public static void AddTouch(Touch touch)
		{
			Input.AddTouch(touch);
		}

		public static void SendApplicationFocus(bool focus)
		{
			Runtime.Broadcast("OnApplicationFocus", focus, false);
			Runtime.Broadcast("OnApplicationPause", !focus, false);
		}

		// The device the game runs on, as Application.platform reports it (the desktop player on a fresh engine).
		public static void SetPlatform(RuntimePlatform platform)
		{
			Application.s_Platform = platform;
		}

		// A crash report the device kept from an earlier run, as CrashReport.reports lists it.
		public static void AddCrashReport(DateTime time, string text)
		{
			CrashReport.s_Reports.Add(new CrashReport { time = time, text = text });
		}

		public static void Quit()
		{
			Runtime.Broadcast("OnApplicationQuit", null, false);
		}

		// A fresh engine: no objects, time and input at zero, no registered assets, no level.
		public static void Reset()
		{
			Runtime.Reset();
			Time.Reset();
			Input.Reset();
			Resources.s_Registered.Clear();
			CrashReport.s_Reports.Clear();
			Application.Reset();
			PlayerPrefs.Reload();
			Random.seed = 0;
		}
	}
}
