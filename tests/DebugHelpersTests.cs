/*
 * Each test runs a debug tool scene through RunTool, or through RunToolWith when the tool must
 * find a file in a fresh working folder. It then checks the tool's effects through the values
 * returned by Printed, log lines, files and the objects the tool leaves in the scene. Arrays
 * expected from Printed are compared in order, so they state both the values and their sequence.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Parse;
using UnityEngine;
using Xunit;

public class DebugHelpersTests : ToolTest
{
	// The tool run in a fresh working folder that holds the given file.
	private void RunToolWith(string folder, string file, string text)
	{
		InNewFolder(f =>
		{
			// The folders are created from the combined path before writing, because
			// File.WriteAllText does not create missing directories.
			Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(f, file)));
			File.WriteAllText(Path.Combine(f, file), text);
		}, () => RunTool(folder));
	}

	[Fact]
	public void DebugButtonsRunTheirActions()
	{
		// Console.show starts as false, so the later assert proves that the button turned it on.
		Console.show = false;
		File.WriteAllText(Path.Combine(DataPath, "user_config.xml"), "<user/>");
		// The button deletes user_config.xml. With no user in the game manager yet, it logs an
		// error and shows the login screen.
		RunTool("debug_button");
		Assert.Equal(new[] { "DeleteXML" }, Printed("UILabel.text"));
		Assert.False(File.Exists(Path.Combine(DataPath, "user_config.xml")));
		Assert.True(Console.show);
		Assert.Contains("[Error] User not yet in Game Manager", Log.ToString());
		Assert.Contains("[Log] Showing Login Screen from : UIController", Log.ToString());

		User user = new User();
		// A user is set on the game manager so the life buttons have a profile to change.
		Host.Call(() => Singleton<GameManager>.Instance.SetUserProfile(user));
		int lives = user.GetNbLives();
		Scene = Player();
		// The same button is clicked twice as AddOneLife and then once as RetireOneLife. Two added
		// and one taken leaves lives plus one. The ShowConsole click turns the console back off.
		Run("add DebugMenu/AddOneLife/Label UILabel", "add DebugMenu/AddOneLife DebugButton",
			"set DebugMenu/AddOneLife DebugButton m_Function AddOneLife", "click DebugMenu/AddOneLife", "click DebugMenu/AddOneLife",
			"set DebugMenu/AddOneLife DebugButton m_Function RetireOneLife", "click DebugMenu/AddOneLife", "click DebugMenu/ShowConsole");
		Assert.Equal(lives + 1, user.GetNbLives());
		Assert.False(Console.show);
	}

	[Fact]
	public void AppParamsKeyAndSwitchesSetTheirFlags()
	{
		RunTool("app_params");
		Assert.Equal(new[] { "Wave", "WaveDebug" }, Printed("YRWaveShaderPilot.waveMaterial"));
		Assert.Equal(new[] { "True", "False" }, Printed("AppParams.ShowLog"));
		Assert.Equal(new[] { "True", "False" }, Printed("AppParams.PauseBetweenEachWave"));
		Assert.Equal(new[] { "True" }, Printed("AppParams.debugShaderWave"));
		Assert.Equal(new[] { "False" }, Printed("AppParams.logWave"));
	}

	[Fact]
	public void DebugModesSwitchTheSettingsAndTheUIs()
	{
		RunTool("debug_modes");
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
		RunTool("gc_caller");
		// Exactly two regular collections must be logged, plus at least one huge collection.
		Assert.Equal(2, Regex.Matches(Log.ToString(), @"\[Log\] GC Collect").Count);
		Assert.Contains("[Log] GC Huge Collect", Log.ToString());
	}

	[Fact]
	public void ParseDebuggerSendsAnObjectAndReadsTheSpotScores()
	{
		// The store is reset before and after the test. The saved SpotResult is then the only
		// object the debugger can query, and nothing is left behind for other tests.
		ParseObject.ResetStoreForTest();
		ParseObject result = new ParseObject("SpotResult");
		result["SpotID"] = 0;
		result["Score"] = 4321;
		result["Stars"] = 2;
		for (int i = 0; i < 5; i++)
			result["Challenge" + i] = i == 1;
		result.SaveAsync().Wait();

		RunTool("parse_debugger");

		Assert.Contains("[Log] DEBUG TASK SUCCESS", Log.ToString());
		Assert.Contains("[Log] QUERYSPOTSCORES : 4321", Log.ToString());
		ParseObject.ResetStoreForTest();
	}

	[Fact]
	public void MissionTestsKeysFeedTheMission()
	{
		RunTool("mission_tests");
		MissionTests tests = UnityEngine.Object.FindObjectOfType<MissionTests>();
		// The mission is a private field, so it is read through reflection to check the
		// WAVE_LENGTH challenge value the tool's keys set.
		YRMission mission = (YRMission)typeof(MissionTests).GetField("mission", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tests);
		Assert.Equal(0.5f, mission.challenges[YRChallengeType.WAVE_LENGTH][0].value, 3);
	}

	[Fact]
	public void CompetitionTesterLoadsTheSavedCompetition()
	{
		YRFullCompetition saved = YRCompetitionUtils.CreateFullCompetition(2, 1, 10f, 15, 3f, 6f);
		string xml = YRCompetitionLoader.Instance.SaveCompetition(saved);
		// The XML saved from a two-player competition is written as the file the tester reads.
		// nbPlayers must survive that round trip.
		RunToolWith("competition_tester", "C:/xml.xml", xml);
		CompetitionTester tester = UnityEngine.Object.FindObjectOfType<CompetitionTester>();
		Assert.NotNull(tester.yrCompet);
		Assert.Equal(2, tester.yrCompet.nbPlayers);
		Assert.Equal(new[] { "PROGRESS", "FINISHED", "PROGRESS" }, Printed("FullCompetition.status"));
	}

	[Fact]
	public void RunLogTestShowsTheJsonOfOneTube()
	{
		RunTool("run_log");
		// The first printed text must be a JSON array whose entry is of type TUBE, with a score
		// and length of 0.
		Assert.Matches("^\\[\\{\"date\":.*\"type\":\"TUBE\",\"content\":\\{\"Score\":\"0\",\"Length\":\"0\"", Printed("GUIText.text")[0]);
	}

	[Fact]
	public void ImportMeshTestReadsTheObjFileOnSpace()
	{
		// A single triangle in OBJ form gives three vertices, and the mesh is named after the file
		// without its extension.
		RunToolWith("import_mesh", "C:/TEST/teddy.obj", "v 0 0 0\nv 1 0 0\nv 0 1 0\nf 1 2 3\n");
		Mesh mesh = GameObject.Find("Teddy").GetComponent<MeshFilter>().mesh;
		Assert.Equal("teddy", mesh.name);
		Assert.Equal(3, mesh.vertices.Length);
	}

	[Fact]
	public void WaveMeshDebugMarksTheNormalAndRaisesTheRidge()
	{
		RunTool("wave_mesh_debug");
		Assert.Contains("[Log] YRWaveMeshDebug - normal : 0, 0.70710677, -0.70710677", Log.ToString());
		YRWaveMeshCtrl mesh = GameObject.Find("WaveMesh").GetComponent<YRWaveMeshCtrl>();
		// The vertices are stored in blocks of __nbLines, so index k * __nbLines + 7 picks entry 7
		// of blocks 18, 20 and 22.
		Assert.Equal(4f, mesh.__vertices[18 * mesh.__nbLines + 7].y);
		Assert.Equal(6f, mesh.__vertices[20 * mesh.__nbLines + 7].y);
		Assert.Equal(2f, mesh.__vertices[22 * mesh.__nbLines + 7].y);
		Assert.Contains("[Log] YRWaveMeshDebug - collision : False", Log.ToString());
	}

	[Fact]
	public void TubeDebugShowsTheTubeBeingScored()
	{
		RunTool("tube_debug");
		Assert.Equal(new[] { "(0.0, 100.0, 0.0)", "(0.0, -1000.0, 0.0)", "(0.0, 100.0, 0.0)", "(0.0, 100.0, 0.0)" }, Printed("Transform.localPosition"));
		// Without logTube, the overlay refuses to show. The test then turns logTube on and creates
		// a tube, so the overlay has one to track.
		Assert.Contains("[Log] Cant display Tube Debug : enabled AppParams.LogTube First", Log.ToString());

		Host.Call(() => AppParams.Instance.logTube = true);
		YRTube tube = null;
		Host.Call(() => tube = new YRTube());
		NGUIDebugTube overlay = NGUIDebugTube.Instance;
		overlay.tubeScore.UpdateTubeState(1.5f, false, 0.25f);
		// One frame is run so the overlay picks up the new tube state before its labels and fill
		// amounts are read.
		Host.RunFrame();
		Assert.Equal("0.25", overlay.tubeTimeLbl.text);
		Assert.Equal(0.5f, overlay.timeSprite.fillAmount);
		Assert.Equal("1.5", overlay.depthLbl.text);
		Assert.Equal(0.5f, overlay.depthSprite.fillAmount);
	}
}
