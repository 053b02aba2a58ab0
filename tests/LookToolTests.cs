using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LookToolTests : GameTest
{
	private static readonly string Looks = Path.Combine(AppContext.BaseDirectory, "Scenes", "tools", "looks");

	// Runs the action in a fresh working folder that holds a copy of the scene's Colors/, Waves/ and Sky/ (or
	// nothing), then goes back to the working folder of the tests; gives the folder.
	private static string InWorkingFolder(bool withFiles, Action action)
	{
		string previous = Directory.GetCurrentDirectory();
		string folder = Path.Combine(Path.GetTempPath(), "surf-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		if (withFiles)
			foreach (string file in Directory.GetFiles(Path.Combine(Looks, "files"), "*", SearchOption.AllDirectories))
			{
				string copy = Path.Combine(folder, Path.GetRelativePath(Path.Combine(Looks, "files"), file));
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}
		Directory.SetCurrentDirectory(folder);
		try
		{
			action();
		}
		finally
		{
			Directory.SetCurrentDirectory(previous);
		}
		return folder;
	}

	private string Printed(string member)
	{
		return Regex.Match(Log.ToString(), Regex.Escape(member) + " = (.*)").Groups[1].Value.TrimEnd('\r');
	}

	// A tuner's session from the Player: the colour picker, the colours, waves and skies of the working folder,
	// the sky and wave screens, and the export of the look.
	[Fact]
	public void TunesTheLookAndExportsIt()
	{
		Player.ScenePlayer player = Player("tools/looks");
		string folder = InWorkingFolder(true, () =>
		{
			player.Start();
			player.RunFile(Path.Combine(Looks, "input.txt"));
		});

		string log = Log.ToString();
		Assert.Matches(@"\[Log\] Pause[\s\S]*\[Log\] \[YRGameEngine\] Play !\s*$", log);
		Assert.Equal("G : 127", Printed("ColorPicker/G UILabel.text"));
		Assert.Equal("1 colors", Printed("LoadColor/Count UILabel.text"));
		Assert.Contains("Wave/Main UISprite.color = RGBA(1.000, 0.502, 0.000, 1.000)", log);
		Assert.Equal("0.8", Printed("Sky/IntensityLabel UILabel.text"));
		Assert.Equal("FFCC88FF", Regex.Matches(log, "YRSun.color = (.*)")[1].Groups[1].Value);
		Assert.Equal("1 waves", Printed("LoadWave/Count UILabel.text"));
		Assert.Equal("1 sky(s) found", Printed("LoadSky/Count UILabel.text"));
		Assert.Equal("dusk", Printed("skyMaterial.mainTexture"));
		Assert.Contains("[Log] [OpenFileBrowser] " + Path.Combine(folder, "Exported") + "/", log);

		string export = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(folder, "Exported"), "Export_*.xml")));
		Assert.Contains("<param type='color' name='_Color' value='264145ff'/>", export);
		Assert.Contains("<param type='float' name='_Shininess' value='120'/>", export);
		Assert.Contains("<sun color=\"ffcc88ff\" intensity=\"0.6\" orientation=\"(30.963758,180,0)\" skybox=\"dusk\" skyOrientation=\"179.5\"/>", export);
	}

	// The execution controller nearly freezes time and gives it back.
	[Fact]
	public void ExecutionControllerSetsTheTimeScale()
	{
		Player.ScenePlayer player = Player("tools/looks");
		player.Start();
		player.Run("active UI/Trailer true");
		player.Run("send UI/Trailer/Execution OnClickPause");
		Assert.Equal(0.0000000000001f, Time.timeScale);
		player.Run("send UI/Trailer/Execution OnClickPlay");
		Assert.Equal(1f, Time.timeScale);
	}

	// With no ./Waves the list can't be read; opening the folder makes it; then an empty list, and a choice
	// that isn't in it loads nothing.
	[Fact]
	public void WaveLoaderWithoutItsFolder()
	{
		Player.ScenePlayer player = Player("tools/looks");
		string folder = InWorkingFolder(false, () =>
		{
			player.Start();
			player.Run("active UI/Trailer true");
			player.Run("active UI/Trailer/LoadWave true");
			player.Run("send UI/Trailer/LoadWave ClickRefreshWaveList");
			player.Run("send UI/Trailer/LoadWave ClickOpenWavesFolder");
			player.Run("send UI/Trailer/LoadWave ClickRefreshWaveList");
			player.Run("print UI/Trailer/LoadWave/Count UILabel text");
			player.Run("set UI/Trailer/LoadWave/List UIPopupList selection la_piste.xml");
			player.Run("send UI/Trailer/LoadWave OnWaveSelectionChange");
			player.Run("send UI/Trailer/LoadWave ClickLoadSelectedWave");
		});

		Assert.Contains("[Exception] DirectoryNotFoundException", Log.ToString());
		Assert.Contains("[Log] [OpenFileBrowser] " + Path.Combine(folder, "Waves") + "/", Log.ToString());
		Assert.Equal("0 waves", Printed("UILabel.text"));
		Assert.Single(Regex.Matches(Log.ToString(), @"\[Exception\]"));
	}
}
