using System;
using System.Collections.Generic;
using System.IO;
using Parse;
using Player;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh engine with its own persistentDataPath, and sees the game's Debug lines in Log. The
// helpers boot the scene folder tests/Scenes/game, drive its Scene with the Player's commands, and read back its
// screens and profile.
public abstract class GameTest : IDisposable
{
	protected const string UI = "UI Root/";
	protected const string WMI = UI + "World Map Interface/";
	protected const string R01 = "World Map/r01_usa_eastcoast/";
	protected const string R02 = "World Map/r02_caribbean/";
	private readonly TextWriter m_Console;
	protected readonly StringWriter Log = new StringWriter();
	protected readonly string DataPath;
	protected ScenePlayer Scene;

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

	protected void Run(params string[] lines)
	{
		foreach (string line in lines)
			Scene.Run(line);
	}

	// The game folder booted against the server's config (none by default): the splash level laid out.
	protected ScenePlayer Boot(Dictionary<string, object> config = null)
	{
		ParseConfig.SetServerValuesForTest(config ?? new Dictionary<string, object>());
		Scene = Player("game");
		Scene.Start();
		return Scene;
	}

	// Boots, then plays an input file of the game folder (the new user's walk to the world map by default); the
	// action runs once the splash level is laid out.
	protected void Walk(string input = "input.txt", Action atStart = null)
	{
		Boot();
		if (atStart != null) Host.Call(atStart);
		Scene.RunFile(Path.Combine(AppContext.BaseDirectory, "Scenes", "game", input));
	}

	// Boots, then the login screen's button (Offline or Facebook) brings the world map; its welcome tutorial is
	// left unread.
	protected void Login(string button = "Offline")
	{
		Boot();
		Run("frames 5", "click \"" + UI + "Login Screen/Button - " + button + "\"", "frames 30");
	}

	// The login of a player who has read the world map's tutorials: they are marked read in the profile and the
	// one under way is skipped.
	protected void WalkToWorldMap(string button = "Offline")
	{
		Login(button);
		Host.Call(() =>
		{
			foreach (TutorialSequence sequence in Object.FindObjectsOfType(typeof(TutorialSequence)))
				Profile().FinishTutorial(sequence.TutorialSequenceId);
			if (TutorialManager.InTutorial()) TutorialManager.SkipCurrentTutorial();
		});
	}

	// A click on the object at path, then the frames for the screens to move (half a second by default).
	protected void Click(string path, int frames = 30)
	{
		Run("click \"" + path + "\"", "frames " + frames);
	}

	protected static GameObject Obj(string path)
	{
		return ScenePlayer.Find(path, false);
	}

	protected static T Get<T>(string path) where T : Component
	{
		return Obj(path).GetComponent<T>();
	}

	protected static string Text(string path)
	{
		return Get<UILabel>(path).text;
	}

	protected static string PopupTitle()
	{
		return Text(UI + "Popup/Label - Pop Up Title");
	}

	protected static string Top()
	{
		return Singleton<UIController>.Instance.GetCurrentScreen().name;
	}

	// The screens on the stack, the top first.
	protected static string[] Screens()
	{
		return Array.ConvertAll(UIController.Instance.m_Screens.ToArray(), s => s.name);
	}

	protected static User Profile()
	{
		return GameManager.Instance.UserProfile;
	}

	protected static User Beginner()
	{
		User user = new User();
		user.InitializeBeginner(108);
		return user;
	}

	// The profile found at the start, as a returning player's: a beginner, changed by the action.
	protected static void Profile(Action<User> change)
	{
		Host.Call(() =>
		{
			User user = Beginner();
			change(user);
			user.SaveToXML();
		});
	}

	protected static string SavedProfile()
	{
		return File.ReadAllText(GameConfig.GetUserXMLPath());
	}

	protected static string ProfileAttribute(string name)
	{
		System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
		xml.Load(GameConfig.GetUserXMLPath());
		return xml.DocumentElement.GetAttribute(name);
	}
}
