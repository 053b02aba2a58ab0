using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Parse;
using Player;
using UnityEngine;

// The walks of the shop's jobs through the scene folder tests/Scenes/game, and what their tests read back.
public abstract class ShopTest : GameTest
{
	protected const string UI = "UI Root/";
	protected const string Quiver = UI + "Quiver/";
	protected const string Table = Quiver + "STORE TAB GROUP/RIGHT SIDE/STORE TAB/SUBPANEL/Table";

	// Boots the game folder against a server with no config, then plays an input file of the folder (the new
	// user's walk to the world map by default).
	protected ScenePlayer Walk(string input = "input.txt")
	{
		ParseConfig.SetServerValuesForTest(new Dictionary<string, object>());
		ScenePlayer player = Player("game");
		player.Start();
		using (StreamReader lines = File.OpenText(Path.Combine(AppContext.BaseDirectory, "Scenes", "game", input)))
			player.RunLines(lines);
		return player;
	}

	protected ScenePlayer WalkToQuiver()
	{
		ScenePlayer player = Walk();
		player.Run("click \"" + UI + "World Map Interface/BOTTOM LEFT/Button - Quiver\"");
		player.Run("frames 30");
		return player;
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

	protected static User Profile()
	{
		return GameManager.Instance.UserProfile;
	}

	// The shop items listed, in their order.
	protected static List<ShopItem> Items()
	{
		List<ShopItem> items = new List<ShopItem>();
		foreach (Transform child in Obj(Table).transform)
			if (child.GetComponent<ShopItem>() != null) items.Add(child.GetComponent<ShopItem>());
		return items;
	}

	// The saved profile's transactions, each "type amount item".
	protected static List<string> SavedTransactions()
	{
		XmlDocument xml = new XmlDocument();
		xml.Load(GameConfig.GetUserXMLPath());
		List<string> found = new List<string>();
		foreach (XmlElement t in xml.GetElementsByTagName("UserTransaction"))
			found.Add(t.GetAttribute("type") + " " + t.GetAttribute("amount") + " " + t.GetAttribute("item"));
		return found;
	}
}
