using System;
using System.Collections.Generic;
using System.IO;
using Parse;
using Player;
using UnityEngine;

// Tests that start from tests/Scenes/game: the game boots, the offline button logs in (the profile is a beginner's
// unless the test saved one before), and the world map comes in; the tests go on with the Player's commands.
public abstract class WorldMapTest : GameTest
{
	protected const string UI = "UI Root/";
	protected const string R01 = "World Map/r01_usa_eastcoast/";
	protected const string R02 = "World Map/r02_caribbean/";
	protected const string Challenge = UI + "Location Challenge/";
	protected ScenePlayer Scene;

	protected void WalkToWorldMap()
	{
		ParseConfig.SetServerValuesForTest(new Dictionary<string, object>());
		Scene = Player("game");
		Scene.Start();
		Run("frames 5", "click \"" + UI + "Login Screen/Button - Offline\"", "frames 30");
		MapScreenTest.ReadTheTutorials();
	}

	// A profile saved before the login, as a returning player's.
	protected static void SaveProfile(Action<User> change)
	{
		Host.Call(() =>
		{
			User user = new User();
			user.InitializeBeginner(108);
			change(user);
			user.SaveToXML();
		});
	}

	protected void Run(params string[] lines)
	{
		foreach (string line in lines)
			Scene.Run(line);
	}

	// A click, then the frames its screens, the world map buttons' double-click wait and the camera's move take.
	protected void Click(string path, int frames = 80)
	{
		Run("click \"" + path + "\"", "frames " + frames);
	}

	// The world map's region, then its spot's challenge screen.
	protected void OpenSpot(string region, string spot)
	{
		Click(region + "Region Pin/Unlocked/Image Button");
		Click(region + "Panel/" + spot + "/Unlocked/Image Button");
	}

	// The spot's challenge, Play, and the gameplay level with the rider on the wave.
	protected void PlaySpot(string region, string spot)
	{
		OpenSpot(region, spot);
		Click(Challenge + "PRESENTATION/Button - Play", 90);
		Run("key RightArrow", "frames 40");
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

	protected static string Top()
	{
		return Singleton<UIController>.Instance.GetCurrentScreen().name;
	}

	protected static User Profile
	{
		get { return Singleton<GameManager>.Instance.UserProfile; }
	}

	protected static string SavedProfile()
	{
		return File.ReadAllText(GameConfig.GetUserXMLPath());
	}
}
