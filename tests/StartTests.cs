/*
 * Plays the game's start through Boot, Walk and scenes built on the spot, and reads the top
 * screen, the loaded level, the log and the saved profile's attributes. The profile tests prepare
 * the stored XML or the culture before the walk and read the attributes after it. The screen tests
 * call UIController and UIScreen directly on the world map and check the stack and the panels'
 * positions after a number of frames. The settings test restarts the host between two walks to
 * show that PlayerPrefs outlive it.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The start of the game from the scene folder tests/Scenes/game: boot and version check, login and profile,
// the level flow, the screens and the settings.
public class StartTests : GameTest
{
	const string Settings = WMI + "TOP RIGHT/Settings Widget Mobile/";
	/// <summary>
	/// The music and voice-over toggles sit in the settings bar that the Settings button slides
	/// open.
	/// </summary>
	const string Music = Settings + "Clipping Panel/Setting Bar/Button - Music";
	const string VoiceOver = Settings + "Clipping Panel/Setting Bar/Button - Voice Over";

	// ---- boot and version check ----

	// The server's config as the Player gives it, in JSON, before the first frame.
	[Theory]
	[InlineData(null, "Login Screen")]
	[InlineData("{\"last_version_number\":107,\"last_version_must_update\":true}", "Login Screen")]
	[InlineData("{\"last_version_number\":109,\"last_version_must_update\":false}", "Login Screen")]
	[InlineData("{\"last_version_number\":109,\"last_version_must_update\":true}", "Update Version Screen")]
	public void BootOpensTheLoginOrTheForcedUpdateByTheServersVersion(string config, string screen)
	{
		Boot();
		// Without a config the game logs the error and goes on to the login; with one, only
		// version 109 with the must-update flag forces the update, while 107 with the flag and 109
		// without it let the player in.
		if (config != null) Run("call Parse.ParseConfig SetServerValuesForTest " + config);
		Run("frames 5");

		Assert.Equal(screen, Top());
		Assert.Equal(config == null, Log.ToString().Contains("ERROR: Parse Config number -2"));
	}

	// ---- login and profile ----

	[Fact]
	public void NewUserPlaysOfflineAndTheWorldMapComesIn()
	{
		Walk();

		Assert.Equal("Bodyboard_WorldMap", Application.loadedLevelName);
		Assert.Equal("World Map Interface", Top());
		Assert.Contains("[AdManager] InitAdvertisers", Log.ToString());
		// A new user starts with 500 in cash and a first session.
		Assert.Equal("500", ProfileAttribute("nb_yrcash"));
		Assert.Equal("1", ProfileAttribute("nb_sessions"));
	}

	[Fact]
	public void StoredProfileIsMigratedAndStartsANewSession()
	{
		// Stores a beginner profile of version 100 before the walk, so the walk loads and migrates
		// it to 108 and counts its second session.
		Host.Call(() => new User().InitializeBeginner(100));

		Walk();

		Assert.Contains("[User] Migrate user from version 100 to 108", Log.ToString());
		Assert.Equal("108", ProfileAttribute("version"));
		Assert.Equal("2", ProfileAttribute("nb_sessions"));
	}

	[Fact]
	public void ProfileReadBackFromItsXmlIsSavedTheSame()
	{
		Profile(user =>
		{
			user.RemoveLives(3);
			user.UnlockSpot(1);
		});
		string saved = SavedProfile();

		// Reading the profile and saving it again must give back the same text; 17 lives show that
		// the removal of 3 survived the trip.
		Host.Call(() => User.CreateFromXML().SaveToXML());

		Assert.Equal(saved, SavedProfile());
		Assert.Equal("17", ProfileAttribute("nb_lives"));
	}

	[Fact]
	public void UnreadableProfileIsLoggedAndReplacedByABeginner()
	{
		// Truncated XML that can't be parsed.
		File.WriteAllText(GameConfig.GetUserXMLPath(), "<User version=\"x\"");

		Walk();

		Assert.Contains("[User] LoadUserFromXML : The process failed", Log.ToString());
		Assert.Contains("[GameManager.InitUser] new USER", Log.ToString());
		Assert.Equal("1", ProfileAttribute("nb_sessions"));
		Assert.Equal("Bodyboard_WorldMap", Application.loadedLevelName);
	}

	// A profile saved under an English locale ("12/14/2026") is read back on a device now set to a German one.
	[Fact]
	public void ProfileSavedUnderAnotherLocaleIsReadBack()
	{
		Profile(user => user.SetTimeSinceLastLifeManually(new System.DateTime(2026, 12, 14, 13, 5, 0)));
		// A clone of the invariant culture with only the date pattern and separator changed.
		CultureInfo german = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		german.DateTimeFormat.ShortDatePattern = "dd.MM.yyyy";
		german.DateTimeFormat.DateSeparator = ".";
		CultureInfo.CurrentCulture = german;
		// The culture is put back even if the walk throws, so later tests parse in the invariant
		// one.
		try { Walk(); }
		finally { CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }

		// A second session shows the stored profile was read, not replaced by a beginner.
		Assert.Equal("2", ProfileAttribute("nb_sessions"));
	}

	[Fact]
	public void ProfileIsSavedWhenTheWorldMapLosesFocus()
	{
		Walk();
		// The file is deleted so that only the save made on the focus loss can bring it back.
		File.Delete(GameConfig.GetUserXMLPath());

		Host.Call(() => Host.SendApplicationFocus(false));

		Assert.Equal("1", ProfileAttribute("nb_sessions"));
	}

	// The splash level is laid out again without the kept managers: one GameManager shows the login, then the
	// world map once.
	[Fact]
	public void GoingBackToTheSplashShowsTheLoginAndLogsInAgainOnce()
	{
		Walk();

		Click(Settings + "Clipping Panel/Setting Bar/Button - Logout", 5);
		Assert.Equal("mainScene_SplashLoading", Application.loadedLevelName);
		Assert.Equal("Login Screen", Top());
		Assert.Single(Object.FindObjectsOfType(typeof(GameManager)));

		Click(UI + "Login Screen/Button - Offline", 5);
		Assert.Equal("Bodyboard_WorldMap", Application.loadedLevelName);
		Assert.Equal("2", ProfileAttribute("nb_sessions"));
		// Each walk to the world map logs SHOWING WORLD MAP once, and no screen is pushed twice.
		Assert.Equal(2, Regex.Matches(Log.ToString(), "SHOWING WORLD MAP").Count);
		Assert.DoesNotContain("already in the stack", Log.ToString());
	}

	[Fact]
	public void LogoutShowsTheLoginScreenOverTheWorldMap()
	{
		Walk();

		Host.Call(() => GameManager.Instance.Logout());

		Assert.Equal("Login Screen", Top());
	}

	// ---- level flow ----

	[Fact]
	public void SplashShowsTheLoadingProgressUntilTheLevelIsLetIn()
	{
		Player();
		// The splash scene is made of just these objects: a loader, a label and a slider fed with
		// the loading progress, an end plug on the bar, and an activation gate that allows the
		// level by itself after a delay.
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
			Add<SB_AllowSceneActivation>("Allow").AutoAllowAfterDelay = true;
		});

		Host.RunFrames(2);
		Assert.Equal("LOADING...100%", Text("Loading"));
		Assert.False(Obj("Loading").activeSelf);
		Assert.Equal(1f, Get<UISlider>("Bar").sliderValue);
		Assert.Equal(1f, Obj("Bar/End Plug").transform.position.x);
		// The load reaches 100% within two frames, yet the splash stays loaded until the
		// activation gate lets the level in, within the next 300 frames.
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
			// SurfMode set on the button is kept in the static SurfModeSelected across the load of
			// the splash.
			Add<GoToSplashScreen>("Back").SurfMode = true;
			Add<SceneChanger>("Changer").levelName = "Bodyboard_Quiver";
		});

		Host.Call(() => Obj("Back").SendMessage("OnClick"));
		Host.RunFrames(1);
		Assert.Equal("mainScene_SplashLoading", Application.loadedLevelName);
		Assert.True(GoToSplashScreen.SurfModeSelected);

		// A new scene holds only the changer, which the N key, held for a single frame, sends to
		// its level name.
		Host.StartScene("Bodyboard_WorldMap", () => Add<SceneChanger>("Changer").levelName = "Bodyboard_Quiver");
		Host.SetKey(KeyCode.N, true);
		Host.RunFrames(1);
		Host.SetKey(KeyCode.N, false);
		Assert.Equal("Bodyboard_Quiver", Application.loadedLevelName);
	}

	[Fact]
	public void WorldMapGoesToTheQuiverAndComesBackToTheSameView()
	{
		Walk();
		// A marked camera size, which must be found again after the round trip through the quiver.
		Run("set \"Main Camera\" Camera orthographicSize 1234");

		Host.Call(() => SceneManager.WorldMapToQuiver());
		// The quiver loads behind a transition screen, two frames later.
		Assert.Equal("Transition Screen", Top());
		Run("frames 2");
		Assert.Equal("Bodyboard_Quiver", Application.loadedLevelName);

		Host.Call(() => BackgroundSceneLoader.Instance.LoadLevelInBackground(SceneNames.WorldMap, true));
		Run("frames 2");
		Assert.Equal("Bodyboard_WorldMap", Application.loadedLevelName);
		Assert.Equal(1234f, Camera.main.orthographicSize);
	}

	// ---- screens ----

	[Fact]
	public void ScreensSlideAndFadeOnTheStackAndEscapeClosesTheTop()
	{
		Walk();
		// Gives the world map a button, at run time, that shows the Keys screen, and gives Keys a
		// button that closes it.
		Run("add \"" + WMI + "Button - Keys\" SB_ShowUIScreen");
		Run("set \"" + WMI + "Button - Keys\" SB_ShowUIScreen m_ScreenToShow @\"" + UI + "Keys\"");
		Run("add \"" + UI + "Keys/Button - Close\" SB_CloseScreen");

		Run("click \"" + WMI + "Button - Keys\"");
		Host.Call(() => Get<UIScreen>(UI + "World Map Interface").PopScreen());
		Run("frames 60");
		Assert.Equal("Keys", Top());
		Assert.Equal(1f, Get<UIPanel>(UI + "Keys").alpha);
		Assert.Equal(0f, Obj(UI + "Keys").transform.localPosition.x);
		Assert.False(Obj(UI + "World Map Interface").activeSelf);
		// The covered screen is deactivated and parked 3000 to the right; closing Keys below moves
		// it 3000 to the left.
		Assert.Equal(3000f, Obj(UI + "World Map Interface").transform.localPosition.x);

		Run("key Escape", "frames 60");
		Assert.Equal("World Map Interface", Top());
		Assert.True(Obj(UI + "World Map Interface").activeSelf);
		Assert.Equal(1f, Get<UIPanel>(UI + "World Map Interface").alpha);
		Assert.False(Obj(UI + "Keys").activeSelf);
		Assert.Equal(-3000f, Obj(UI + "Keys").transform.localPosition.x);
	}

	[Fact]
	public void PopupsAreAnsweredThroughTheirButtons()
	{
		Walk();
		List<string> answers = new List<string>();

		Host.Call(() => UIScreenPopup.ShowPopupInformation("title_key", "text_key", "ok_key", () => answers.Add("ok")));
		Assert.Equal("Popup", Top());
		Assert.Equal("title_key", PopupTitle());
		// An information popup answers through Button - 2 and hides Button - 1.
		Assert.False(Obj(UI + "Popup/Buttons/Button - 1").activeSelf);
		Run("click \"" + UI + "Popup/Buttons/Button - 2\"");
		Assert.Equal("World Map Interface", Top());

		Host.Call(() => UIScreenPopup.ShowPopupConfirmation("title_key", "text_key", "no_key", () => answers.Add("no"), "yes_key", () => answers.Add("yes")));
		Assert.False(Obj(UI + "Popup/Buttons/Button - 2").activeSelf);
		// A confirmation hides Button - 2 and answers yes through Button - 3; the no callback is
		// never called, so answers holds ok then yes.
		Run("click \"" + UI + "Popup/Buttons/Button - 3\"");

		Assert.Equal(new List<string> { "ok", "yes" }, answers);
		Assert.Equal("World Map Interface", Top());
	}

	[Fact]
	public void InputLockStaysOverTheScreenAndLocksItsButtons()
	{
		Walk();

		Host.Call(() => UIController.Instance.ShowInputLock());
		// While the lock is up, the music button's click doesn't reach the game: no preference is
		// written and the world map stays in place.
		Run("frames 60", "click \"" + Music + "\"");
		Assert.True(Obj(UI + "World Map Interface").activeSelf);
		Assert.Equal(0f, Obj(UI + "World Map Interface").transform.localPosition.x);
		Assert.False(PlayerPrefs.HasKey("AmbianceAndMusicActivated"));

		Host.Call(() => UIController.Instance.HideInputLock());
		Run("click \"" + Music + "\"");
		// Once unlocked, a click turns music off, stored as 0.
		Assert.Equal(0, PlayerPrefs.GetInt("AmbianceAndMusicActivated"));
	}

	[Fact]
	public void LoadingIconShowsAndHidesOutsideTheStack()
	{
		Walk();

		Host.Call(() => UIController.Instance.ShowLoadingIcon());
		Run("frames 2");
		Assert.True(Obj(UI + "Loading Icon").activeSelf);
		// The loading icon shows without becoming the top screen.
		Assert.Equal("World Map Interface", Top());

		Host.Call(() => UIController.Instance.HideLoadingIcon());
		Run("frames 60");
		Assert.False(Obj(UI + "Loading Icon").activeSelf);
	}

	[Fact]
	public void RemovingAScreenKeepsTheOrderOfTheScreensAbove()
	{
		Walk();

		Host.Call(() =>
		{
			Get<UIScreen>(UI + "Keys").PushScreen();
			Get<UIScreen>(UI + "Coming Soon").PushScreen();
			Get<UIScreen>(UI + "Game Over").PushScreen();
			UIController.Instance.RemoveScreenFromStack(Get<UIScreen>(UI + "Keys"));
		});

		// Screens are listed from the top: Keys leaves from the middle, and the two pushed after
		// it keep their order.
		Assert.Equal(new[] { "Game Over", "Coming Soon", "World Map Interface" },
			Screens());
	}

	// ---- settings ----

	[Fact]
	public void SoundTogglesAreKeptForTheNextStart()
	{
		Walk();
		Click(Settings + "Button - Settings", 60);
		// After 60 frames the settings bar rests at its open position.
		Assert.Equal(Obj(Settings + "OPEN POSITION").transform.position.y, Obj(Settings + "Clipping Panel/Setting Bar").transform.position.y);

		Run("click \"" + Music + "\"", "click \"" + VoiceOver + "\"");

		// Host.Reset restarts the game while PlayerPrefs keep the two toggles off for the next
		// walk.
		Host.Reset();
		Walk();
		Assert.Equal(Color.grey, Get<UISprite>(Music + "/Background").color);
		Assert.Equal(Color.grey, Get<UISprite>(VoiceOver + "/Background").color);
		Assert.False(GameManager.Instance.AmbianceAndMusicActivated);
		Host.Call(() => SoundManager.Instance.Play(SoundManager.Instance.ScreenTransition));
		// With music off, menu sounds are refused and the last log line says why.
		Assert.EndsWith("Menu sounds are muted by user", Log.ToString().TrimEnd());
	}
}
