using System;
using System.Collections.Generic;
using System.IO;
using Parse;
using Player;
using UnityEngine;
using Xunit;

// The start of the game from the scene folder tests/Scenes/game: boot and version check, login and profile,
// the level flow, the screens and the settings.
public class StartTests : GameTest
{
	const string UI = "UI Root/";
	const string Settings = UI + "World Map Interface/TOP RIGHT/Settings Widget Mobile/";
	const string Music = Settings + "Clipping Panel/Setting Bar/Button - Music";
	const string VoiceOver = Settings + "Clipping Panel/Setting Bar/Button - Voice Over";

	// The splash level, booted against the server's config (null: the server holds none).
	ScenePlayer Boot(int? lastVersion = null, bool mustUpdate = false)
	{
		Dictionary<string, object> config = new Dictionary<string, object>();
		if (lastVersion != null)
		{
			config["last_version_number"] = lastVersion.Value;
			config["last_version_must_update"] = mustUpdate;
		}
		ParseConfig.SetServerValuesForTest(config);
		ScenePlayer player = Player("game");
		player.Start();
		player.Run("frames 5");
		return player;
	}

	// The new user's walk of tests/Scenes/game/input.txt: boot, the offline button, the world map.
	ScenePlayer WalkToWorldMap()
	{
		ScenePlayer player = Boot();
		using (StreamReader input = File.OpenText(Path.Combine(AppContext.BaseDirectory, "Scenes", "game", "input.txt")))
			player.RunLines(input);
		return player;
	}

	static GameObject Obj(string path)
	{
		return ScenePlayer.Find(path, false);
	}

	static T Screen<T>(string name) where T : Component
	{
		return Obj(UI + name).GetComponent<T>();
	}

	static string Top()
	{
		return Singleton<UIController>.Instance.GetCurrentScreen().name;
	}

	static string ProfileAttribute(string name)
	{
		System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
		xml.Load(GameConfig.GetUserXMLPath());
		return xml.DocumentElement.GetAttribute(name);
	}

	// ---- boot and version check ----

	[Theory]
	[InlineData(null, false, "Login Screen")]
	[InlineData(107, true, "Login Screen")]
	[InlineData(109, false, "Login Screen")]
	[InlineData(109, true, "Update Version Screen")]
	public void BootOpensTheLoginOrTheForcedUpdateByTheServersVersion(int? lastVersion, bool mustUpdate, string screen)
	{
		Boot(lastVersion, mustUpdate);

		Assert.Equal(screen, Top());
		Assert.Equal(lastVersion == null, Log.ToString().Contains("ERROR: Parse Config number -2"));
	}

	// ---- login and profile ----

	[Fact]
	public void NewUserPlaysOfflineAndTheWorldMapComesIn()
	{
		WalkToWorldMap();

		Assert.Equal("Bodyboard_WorldMap", Application.loadedLevelName);
		Assert.Equal("World Map Interface", Top());
		Assert.Contains("[AdManager] InitAdvertisers", Log.ToString());
		Assert.Equal("500", ProfileAttribute("nb_yrcash"));
		Assert.Equal("1", ProfileAttribute("nb_sessions"));
	}

	[Fact]
	public void StoredProfileIsMigratedAndStartsANewSession()
	{
		Host.Call(() => new User().InitializeBeginner(100));

		WalkToWorldMap();

		Assert.Contains("[User] Migrate user from version 100 to 108", Log.ToString());
		Assert.Equal("108", ProfileAttribute("version"));
		Assert.Equal("2", ProfileAttribute("nb_sessions"));
	}

	[Fact]
	public void ProfileReadBackFromItsXmlIsSavedTheSame()
	{
		Host.Call(() =>
		{
			User user = new User();
			user.InitializeBeginner(108);
			user.RemoveLives(3);
			user.UnlockSpot(1);
		});
		string saved = File.ReadAllText(GameConfig.GetUserXMLPath());

		Host.Call(() => User.CreateFromXML().SaveToXML());

		Assert.Equal(saved, File.ReadAllText(GameConfig.GetUserXMLPath()));
		Assert.Equal("17", ProfileAttribute("nb_lives"));
	}

	[Fact]
	public void UnreadableProfileIsLoggedAndReplacedByABeginner()
	{
		File.WriteAllText(GameConfig.GetUserXMLPath(), "<User version=\"x\"");

		WalkToWorldMap();

		Assert.Contains("[User] LoadUserFromXML : The process failed", Log.ToString());
		Assert.Contains("[GameManager.InitUser] new USER", Log.ToString());
		Assert.Equal("1", ProfileAttribute("nb_sessions"));
		Assert.Equal("Bodyboard_WorldMap", Application.loadedLevelName);
	}

	[Fact]
	public void ProfileIsSavedWhenTheWorldMapLosesFocus()
	{
		WalkToWorldMap();
		File.Delete(GameConfig.GetUserXMLPath());

		Host.Call(() => Host.SendApplicationFocus(false));

		Assert.Equal("1", ProfileAttribute("nb_sessions"));
	}

	[Fact]
	public void GoingBackToTheSplashShowsTheLoginAndLogsInAgain()
	{
		ScenePlayer player = WalkToWorldMap();

		player.Run("click \"" + Settings + "Clipping Panel/Setting Bar/Button - Logout\"");
		player.Run("frames 5");
		Assert.Equal("mainScene_SplashLoading", Application.loadedLevelName);
		Assert.Equal("Login Screen", Top());

		player.Run("click \"" + UI + "Login Screen/Button - Offline\"");
		player.Run("frames 5");
		Assert.Equal("Bodyboard_WorldMap", Application.loadedLevelName);
		Assert.Equal("2", ProfileAttribute("nb_sessions"));
	}

	[Fact]
	public void LogoutShowsTheLoginScreenOverTheWorldMap()
	{
		WalkToWorldMap();

		Host.Call(() => GameManager.Instance.Logout());

		Assert.Equal("Login Screen", Top());
	}

	// ---- level flow ----

	[Fact]
	public void SplashShowsTheLoadingProgressUntilTheLevelIsLetIn()
	{
		Player();
		Host.StartScene("mainScene_SplashLoading", () =>
		{
			Add<LoadSceneOnAwake>("Loader");
			Add<UILabel>("Loading");
			Add<UI_DisplayLoadingProgress>("Loading");
			Add<UISlider>("Bar").sliderValue = 0f;
			Add<UI_DisplayLoadingProgressSlider>("Bar");
			Add<UISprite>("Bar/Foreground").transform.localScale = new Vector3(400f, 20f, 1f);
			Add<UILoadingProgressBarEndPLug>("Bar/End Plug");
			Add<UISprite>("Bar/End Plug/1");
			Add<UISprite>("Bar/End Plug/2");
			Add<UISprite>("Bar/End Plug/3");
			Add<SB_AllowSceneActivation>("Allow");
		});

		Host.RunFrames(2);
		Assert.Equal("LOADING...100%", Obj("Loading").GetComponent<UILabel>().text);
		Assert.False(Obj("Loading").activeSelf);
		Assert.Equal(1f, Obj("Bar").GetComponent<UISlider>().sliderValue);
		Assert.Equal(1f, Obj("Bar/End Plug").transform.position.x);
		Assert.Equal("mainScene_SplashLoading", Application.loadedLevelName);

		Host.RunFrames(300);
		Assert.Equal("Bodyboard_WorldMap", Application.loadedLevelName);
	}

	[Fact]
	public void SplashButtonAndLevelKeyLoadTheirLevels()
	{
		Player();
		Host.StartScene("Bodyboard_WorldMap", () =>
		{
			Add<GoToSplashScreen>("Back").SurfMode = true;
			Add<SceneChanger>("Changer").levelName = "Bodyboard_Quiver";
		});

		Host.Call(() => Obj("Back").SendMessage("OnClick"));
		Host.RunFrames(1);
		Assert.Equal("mainScene_SplashLoading", Application.loadedLevelName);
		Assert.True(GoToSplashScreen.SurfModeSelected);

		Host.StartScene("Bodyboard_WorldMap", () => Add<SceneChanger>("Changer").levelName = "Bodyboard_Quiver");
		Host.SetKey(KeyCode.N, true);
		Host.RunFrames(1);
		Host.SetKey(KeyCode.N, false);
		Assert.Equal("Bodyboard_Quiver", Application.loadedLevelName);
	}

	[Fact]
	public void WorldMapGoesToTheQuiverAndComesBackToTheSameView()
	{
		ScenePlayer player = WalkToWorldMap();
		player.Run("set \"Main Camera\" Camera orthographicSize 1234");

		Host.Call(() => SceneManager.WorldMapToQuiver());
		Assert.Equal("Transition Screen", Top());
		player.Run("frames 2");
		Assert.Equal("Bodyboard_Quiver", Application.loadedLevelName);

		Host.Call(() => BackgroundSceneLoader.Instance.LoadLevelInBackground(SceneNames.WorldMap, true));
		player.Run("frames 2");
		Assert.Equal("Bodyboard_WorldMap", Application.loadedLevelName);
		Assert.Equal(1234f, Camera.main.orthographicSize);
	}

	// ---- screens ----

	[Fact]
	public void ScreensSlideAndFadeOnTheStackAndEscapeClosesTheTop()
	{
		ScenePlayer player = WalkToWorldMap();
		player.Run("add \"" + UI + "World Map Interface/Button - Keys\" SB_ShowUIScreen");
		player.Run("set \"" + UI + "World Map Interface/Button - Keys\" SB_ShowUIScreen m_ScreenToShow @\"" + UI + "Keys\"");
		player.Run("add \"" + UI + "Keys/Button - Close\" SB_CloseScreen");

		player.Run("click \"" + UI + "World Map Interface/Button - Keys\"");
		Host.Call(() => Screen<UIScreen>("World Map Interface").PopScreen());
		player.Run("frames 60");
		Assert.Equal("Keys", Top());
		Assert.Equal(1f, Screen<UIPanel>("Keys").alpha);
		Assert.Equal(0f, Obj(UI + "Keys").transform.localPosition.x);
		Assert.False(Obj(UI + "World Map Interface").activeSelf);
		Assert.Equal(3000f, Obj(UI + "World Map Interface").transform.localPosition.x);

		player.Run("key Escape");
		player.Run("frames 60");
		Assert.Equal("World Map Interface", Top());
		Assert.True(Obj(UI + "World Map Interface").activeSelf);
		Assert.Equal(1f, Screen<UIPanel>("World Map Interface").alpha);
		Assert.False(Obj(UI + "Keys").activeSelf);
		Assert.Equal(-3000f, Obj(UI + "Keys").transform.localPosition.x);
	}

	[Fact]
	public void PopupsAreAnsweredThroughTheirButtons()
	{
		ScenePlayer player = WalkToWorldMap();
		List<string> answers = new List<string>();

		Host.Call(() => UIScreenPopup.ShowPopupInformation("title_key", "text_key", "ok_key", () => answers.Add("ok")));
		Assert.Equal("Popup", Top());
		Assert.Equal("title_key", Screen<UILabel>("Popup/Label - Pop Up Title").text);
		Assert.False(Obj(UI + "Popup/Buttons/Button - 1").activeSelf);
		player.Run("click \"" + UI + "Popup/Buttons/Button - 2\"");
		Assert.Equal("World Map Interface", Top());

		Host.Call(() => UIScreenPopup.ShowPopupConfirmation("title_key", "text_key", "no_key", () => answers.Add("no"), "yes_key", () => answers.Add("yes")));
		Assert.False(Obj(UI + "Popup/Buttons/Button - 2").activeSelf);
		player.Run("click \"" + UI + "Popup/Buttons/Button - 3\"");

		Assert.Equal(new List<string> { "ok", "yes" }, answers);
		Assert.Equal("World Map Interface", Top());
	}

	[Fact]
	public void InputLockStaysOverTheScreenAndLocksItsButtons()
	{
		ScenePlayer player = WalkToWorldMap();

		Host.Call(() => UIController.Instance.ShowInputLock());
		player.Run("frames 60");
		player.Run("click \"" + Music + "\"");
		Assert.True(Obj(UI + "World Map Interface").activeSelf);
		Assert.Equal(0f, Obj(UI + "World Map Interface").transform.localPosition.x);
		Assert.False(PlayerPrefs.HasKey("AmbianceAndMusicActivated"));

		Host.Call(() => UIController.Instance.HideInputLock());
		player.Run("click \"" + Music + "\"");
		Assert.Equal(0, PlayerPrefs.GetInt("AmbianceAndMusicActivated"));
	}

	[Fact]
	public void LoadingIconShowsAndHidesOutsideTheStack()
	{
		ScenePlayer player = WalkToWorldMap();

		Host.Call(() => UIController.Instance.ShowLoadingIcon());
		player.Run("frames 2");
		Assert.True(Obj(UI + "Loading Icon").activeSelf);
		Assert.Equal("World Map Interface", Top());

		Host.Call(() => UIController.Instance.HideLoadingIcon());
		player.Run("frames 60");
		Assert.False(Obj(UI + "Loading Icon").activeSelf);
	}

	[Fact]
	public void RemovingAScreenKeepsTheOrderOfTheScreensAbove()
	{
		WalkToWorldMap();

		Host.Call(() =>
		{
			Screen<UIScreen>("Keys").PushScreen();
			Screen<UIScreen>("Coming Soon").PushScreen();
			Screen<UIScreen>("Game Over").PushScreen();
			UIController.Instance.RemoveScreenFromStack(Screen<UIScreen>("Keys"));
		});

		Assert.Equal(new[] { "Game Over", "Coming Soon", "World Map Interface" },
			Array.ConvertAll(UIController.Instance.m_Screens.ToArray(), s => s.name));
	}

	// ---- settings ----

	[Fact]
	public void SoundTogglesAreKeptForTheNextStart()
	{
		ScenePlayer player = WalkToWorldMap();
		player.Run("click \"" + Settings + "Button - Settings\"");
		player.Run("frames 60");
		Assert.Equal(Obj(Settings + "OPEN POSITION").transform.position.y, Obj(Settings + "Clipping Panel/Setting Bar").transform.position.y);

		player.Run("click \"" + Music + "\"");
		player.Run("click \"" + VoiceOver + "\"");

		Host.Reset();
		WalkToWorldMap();
		Assert.Equal(Color.grey, Obj(Music + "/Background").GetComponent<UISprite>().color);
		Assert.Equal(Color.grey, Obj(VoiceOver + "/Background").GetComponent<UISprite>().color);
		Assert.False(GameManager.Instance.AmbianceAndMusicActivated);
		Host.Call(() => SoundManager.Instance.Play(SoundManager.Instance.ScreenTransition));
		Assert.EndsWith("Menu sounds are muted by user", Log.ToString().TrimEnd());
	}
}
