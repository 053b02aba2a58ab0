using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh engine with its own persistentDataPath, and sees the game's Debug lines in Log.
public abstract class GameTest : IDisposable
{
	private readonly TextWriter m_Console;
	protected readonly StringWriter Log = new StringWriter();
	protected readonly string DataPath;

	protected GameTest()
	{
		DataPath = Path.Combine(Path.GetTempPath(), "surf-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataPath);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
		m_Console = System.Console.Out;
		System.Console.SetOut(Log);
		Host.Reset();
		Host.LevelLoader = null;
	}

	public void Dispose()
	{
		System.Console.SetOut(m_Console);
		Host.Reset();
	}

	// Runs the Player's commands (see README) as a scene or as input; a level loaded later is laid out from
	// tests/Scenes/<folder>/<level>.txt when the folder is given.
	protected ScenePlayer Player(string folder = null)
	{
		string path = folder == null ? null : Path.Combine(AppContext.BaseDirectory, "Scenes", folder);
		return new ScenePlayer(path, Log);
	}

	protected static T Add<T>(string path) where T : Component
	{
		return ScenePlayer.Find(path, true).AddComponent<T>();
	}
}
