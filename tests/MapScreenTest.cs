using System;
using System.Collections.Generic;
using System.IO;
using Parse;
using Player;
using UnityEngine;
using Object = UnityEngine.Object;

// The world map of the scene folder tests/Scenes/game, reached by the new user's walk (input.txt), and what the
// tests of the lives, boosters, tutorials and catalogue screens click and read there.
public abstract class MapScreenTest : GameTest
{
	protected const string UI = "UI Root/";
	protected const string WMI = UI + "World Map Interface/";
	protected ScenePlayer Scene;

	// The profile found at the start: a beginner, changed by the action.
	protected static void Profile(Action<User> change)
	{
		Host.Call(() =>
		{
			User user = new User();
			user.InitializeBeginner(108);
			change(user);
			user.SaveToXML();
		});
	}

	// Boots the game folder against a server with no config and plays the new user's walk to the world map; the
	// action runs once the splash level is laid out.
	protected ScenePlayer Walk(Action atStart = null)
	{
		ParseConfig.SetServerValuesForTest(new Dictionary<string, object>());
		Scene = Player("game");
		Scene.Start();
		if (atStart != null) Host.Call(atStart);
		using (StreamReader lines = File.OpenText(Path.Combine(AppContext.BaseDirectory, "Scenes", "game", "input.txt")))
			Scene.RunLines(lines);
		return Scene;
	}

	// Boots the game folder against a server with no config and logs in offline, leaving the welcome tutorial unread.
	protected void Login()
	{
		ParseConfig.SetServerValuesForTest(new Dictionary<string, object>());
		Scene = Player("game");
		Scene.Start();
		Run("frames 5", "click \"" + UI + "Login Screen/Button - Offline\"", "frames 30");
	}

	// The world map's tutorials marked read in the profile and the one under way skipped: the walk of a player who
	// has read them, for the tests of the other jobs.
	public static void ReadTheTutorials()
	{
		Host.Call(() =>
		{
			foreach (TutorialSequence sequence in Object.FindObjectsOfType(typeof(TutorialSequence)))
				GameManager.Instance.UserProfile.FinishTutorial(sequence.TutorialSequenceId);
			if (TutorialManager.InTutorial()) TutorialManager.SkipCurrentTutorial();
		});
	}

	protected void Run(params string[] lines)
	{
		foreach (string line in lines)
			Scene.Run(line);
	}

	// A click on the object at path, then half a second for the screens to move.
	protected void Click(string path)
	{
		Run("click \"" + path + "\"", "frames 30");
	}

	// The OK button of the tutorial's message on that side.
	protected void Ok(string side = "TOP RIGHT")
	{
		Click(UI + "GUI Tutorial/" + side + "/Button - OK");
	}

	protected static GameObject Obj(string path)
	{
		return ScenePlayer.Find(path, false);
	}

	protected static string Text(string path)
	{
		return Obj(path).GetComponent<UILabel>().text;
	}

	protected static string Top()
	{
		return Singleton<UIController>.Instance.GetCurrentScreen().name;
	}

	protected static User UserProfile()
	{
		return GameManager.Instance.UserProfile;
	}
}
