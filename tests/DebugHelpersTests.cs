using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Parse;
using UnityEngine;
using Xunit;

public class DebugHelpersTests : GameTest
{
	// Lays out tools/<folder>/start.txt and runs its input.txt, as the Player does.
	private void Run(string folder)
	{
		Player.ScenePlayer player = Player("tools/" + folder);
		player.Start();
		player.RunFile(Path.Combine(AppContext.BaseDirectory, "Scenes", "tools", folder, "input.txt"));
	}

	// The values that the input's `print <path> <Type> <member>` lines gave, in order.
	private string[] Printed(string member)
	{
		MatchCollection found = Regex.Matches(Log.ToString(), Regex.Escape(member) + " = (.*)");
		string[] values = new string[found.Count];
		for (int i = 0; i < found.Count; i++)
			values[i] = found[i].Groups[1].Value.TrimEnd('\r');
		return values;
	}

	// Runs the action with a fresh working folder that holds the given file (the tools' fixed "C:/..." paths
	// are relative ones here), then goes back to the working folder of the tests.
	private static void InFolderWith(string file, string text, Action action)
	{
		string previous = Directory.GetCurrentDirectory();
		string folder = Path.Combine(Path.GetTempPath(), "surf-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, file)));
		File.WriteAllText(Path.Combine(folder, file), text);
		Directory.SetCurrentDirectory(folder);
		try
		{
			action();
		}
		finally
		{
			Directory.SetCurrentDirectory(previous);
		}
	}

	[Fact]
	public void DebugButtonsRunTheirActions()
	{
		Console.show = false;
		File.WriteAllText(Path.Combine(DataPath, "user_config.xml"), "<user/>");
		Run("debug_button");
		Assert.Equal(new[] { "DeleteXML" }, Printed("UILabel.text"));
		Assert.False(File.Exists(Path.Combine(DataPath, "user_config.xml")));
		Assert.True(Console.show);
		Assert.Contains("[Error] User not yet in Game Manager", Log.ToString());
		Assert.Contains("[Log] Showing Login Screen from : UIController", Log.ToString());

		User user = new User();
		Host.Call(() => Singleton<GameManager>.Instance.SetUserProfile(user));
		int lives = user.GetNbLives();
		Player.ScenePlayer player = Player();
		player.Run("add DebugMenu/AddOneLife/Label UILabel");
		player.Run("add DebugMenu/AddOneLife DebugButton");
		player.Run("set DebugMenu/AddOneLife DebugButton m_Function AddOneLife");
		player.Run("click DebugMenu/AddOneLife");
		player.Run("click DebugMenu/AddOneLife");
		player.Run("set DebugMenu/AddOneLife DebugButton m_Function RetireOneLife");
		player.Run("click DebugMenu/AddOneLife");
		player.Run("click DebugMenu/ShowConsole");
		Assert.Equal(lives + 1, user.GetNbLives());
		Assert.False(Console.show);
	}

	[Fact]
	public void AppParamsKeyAndSwitchesSetTheirFlags()
	{
		Run("app_params");
		Assert.Equal(new[] { "Wave", "WaveDebug" }, Printed("YRWaveShaderPilot.waveMaterial"));
		Assert.Equal(new[] { "True", "False" }, Printed("AppParams.ShowLog"));
		Assert.Equal(new[] { "True", "False" }, Printed("AppParams.PauseBetweenEachWave"));
		Assert.Equal(new[] { "True" }, Printed("AppParams.debugShaderWave"));
		Assert.Equal(new[] { "False" }, Printed("AppParams.logWave"));
	}

	[Fact]
	public void DebugModesSwitchTheSettingsAndTheUIs()
	{
		Run("debug_modes");
		Assert.Equal(new[] { "True", "False" }, Printed("AppParams.engineOnly"));
		Assert.Equal(new[] { "False", "True" }, Printed("CameraRatioEnforcer.enabled"));
		Assert.Equal(new[] { "False", "True" }, Printed("UI/Gameplay GameObject.activeSelf"));
		Assert.Equal(new[] { "True", "True", "False" }, Printed("UI/Trailer GameObject.activeSelf"));
		Assert.Equal(new[] { "1" }, Printed("AppParams.engineSpeed"));
		Assert.Equal(new[] { "False" }, Printed("UI/DebugMenu GameObject.activeSelf"));
		Assert.Equal(30, Application.targetFrameRate);
		Assert.DoesNotContain("[Exception]", Log.ToString());
	}

	[Fact]
	public void GCCallerCollectsEvery300Frames()
	{
		Run("gc_caller");
		Assert.Equal(2, Regex.Matches(Log.ToString(), @"\[Log\] GC Collect").Count);
		Assert.Contains("[Log] GC Huge Collect", Log.ToString());
	}

	[Fact]
	public void ParseDebuggerSendsAnObjectAndReadsTheSpotScores()
	{
		ParseObject.ResetStoreForTest();
		ParseObject result = new ParseObject("SpotResult");
		result["SpotID"] = 0;
		result["Score"] = 4321;
		result["Stars"] = 2;
		for (int i = 0; i < 5; i++)
			result["Challenge" + i] = i == 1;
		result.SaveAsync().Wait();

		Run("parse_debugger");

		Assert.Contains("[Log] DEBUG TASK SUCCESS", Log.ToString());
		Assert.Contains("[Log] QUERYSPOTSCORES : 4321", Log.ToString());
		ParseObject.ResetStoreForTest();
	}

	[Fact]
	public void MissionTestsKeysFeedTheMission()
	{
		Run("mission_tests");
		MissionTests tests = UnityEngine.Object.FindObjectOfType<MissionTests>();
		YRMission mission = (YRMission)typeof(MissionTests).GetField("mission", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tests);
		Assert.Equal(0.5f, mission.challenges[YRChallengeType.WAVE_LENGTH][0].value, 3);
	}

	[Fact]
	public void CompetitionTesterLoadsTheSavedCompetition()
	{
		YRFullCompetition saved = YRCompetitionUtils.CreateFullCompetition(2, 1, 10f, 15, 3f, 6f);
		string xml = YRCompetitionLoader.Instance.SaveCompetition(saved);
		InFolderWith("C:/xml.xml", xml, () => Run("competition_tester"));
		CompetitionTester tester = UnityEngine.Object.FindObjectOfType<CompetitionTester>();
		Assert.NotNull(tester.yrCompet);
		Assert.Equal(2, tester.yrCompet.nbPlayers);
		Assert.Equal(new[] { "PROGRESS", "FINISHED", "PROGRESS" }, Printed("FullCompetition.status"));
	}

	[Fact]
	public void RunLogTestShowsTheJsonOfOneTube()
	{
		Run("run_log");
		Assert.Matches("^\\[\\{\"date\":.*\"type\":\"TUBE\",\"content\":\\{\"Score\":\"0\",\"Length\":\"0\"", Printed("GUIText.text")[0]);
	}

	[Fact]
	public void ImportMeshTestReadsTheObjFileOnSpace()
	{
		InFolderWith("C:/TEST/teddy.obj", "v 0 0 0\nv 1 0 0\nv 0 1 0\nf 1 2 3\n", () => Run("import_mesh"));
		Mesh mesh = GameObject.Find("Teddy").GetComponent<MeshFilter>().mesh;
		Assert.Equal("teddy", mesh.name);
		Assert.Equal(3, mesh.vertices.Length);
	}

	[Fact]
	public void WaveMeshDebugMarksTheNormalAndRaisesTheRidge()
	{
		Run("wave_mesh_debug");
		Assert.Contains("[Log] YRWaveMeshDebug - normal : 0, 0.70710677, -0.70710677", Log.ToString());
		YRWaveMeshCtrl mesh = GameObject.Find("WaveMesh").GetComponent<YRWaveMeshCtrl>();
		Assert.Equal(4f, mesh.__vertices[18 * 50 + 7].y);
		Assert.Equal(6f, mesh.__vertices[20 * 50 + 7].y);
		Assert.Equal(2f, mesh.__vertices[22 * 50 + 7].y);
		Assert.Contains("[Log] YRWaveMeshDebug - collision : False", Log.ToString());
	}

	[Fact]
	public void TubeDebugShowsTheTubeBeingScored()
	{
		Run("tube_debug");
		Assert.Equal(new[] { "(0.0, 100.0, 0.0)", "(0.0, -1000.0, 0.0)", "(0.0, 100.0, 0.0)", "(0.0, 100.0, 0.0)" }, Printed("Transform.localPosition"));
		Assert.Contains("[Log] Cant display Tube Debug : enabled AppParams.LogTube First", Log.ToString());

		Host.Call(() => AppParams.Instance.logTube = true);
		YRTube tube = null;
		Host.Call(() => tube = new YRTube());
		NGUIDebugTube overlay = NGUIDebugTube.Instance;
		overlay.tubeScore.UpdateTubeState(1.5f, false, 0.25f);
		Host.RunFrame();
		Assert.Equal("0.25", overlay.tubeTimeLbl.text);
		Assert.Equal(0.5f, overlay.timeSprite.fillAmount);
		Assert.Equal("1.5", overlay.depthLbl.text);
		Assert.Equal(0.5f, overlay.depthSprite.fillAmount);
	}
}
