using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LookToolTests : ToolTest
{
	private static readonly string Files = Path.Combine(AppContext.BaseDirectory, "Scenes", "tools", "looks", "files");

	// The scene's Colors/, Waves/ and Sky/, copied into the working folder.
	private static void CopyFiles(string folder)
	{
		foreach (string file in Directory.GetFiles(Files, "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(folder, Path.GetRelativePath(Files, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
	}

	// A tuner's session from the Player: the colour picker, the colours, waves and skies of the working folder,
	// the sky and wave screens, and the export of the look.
	[Fact]
	public void TunesTheLookAndExportsIt()
	{
		string folder = InNewFolder(CopyFiles, () => RunTool("looks"));

		string log = Log.ToString();
		Assert.Matches(@"\[Log\] Pause[\s\S]*\[Log\] \[YRGameEngine\] Play !\s*$", log);
		Assert.Equal("G : 127", Printed("ColorPicker/G UILabel.text")[0]);
		Assert.Equal("1 colors", Printed("LoadColor/Count UILabel.text")[0]);
		Assert.Contains("Wave/Main UISprite.color = RGBA(1.000, 0.502, 0.000, 1.000)", log);
		Assert.Equal("0.8", Printed("Sky/IntensityLabel UILabel.text")[0]);
		Assert.Equal("FFCC88FF", Printed("YRSun.color")[1]);
		Assert.Equal("45", Printed("YRSky.skyOrientation")[0]);
		Assert.Equal("1 waves", Printed("LoadWave/Count UILabel.text")[0]);
		Assert.Equal("1 sky(s) found", Printed("LoadSky/Count UILabel.text")[0]);
		Assert.Equal("dawn.png", Printed("skyMaterial.mainTexture")[0]);
		Assert.Contains("[Log] [OpenFileBrowser] " + Path.Combine(folder, "Exported") + "/", log);

		string export = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(folder, "Exported"), "Export_*.xml")));
		Assert.Contains("<param type='color' name='_Color' value='264145ff'/>", export);
		Assert.Contains("<param type='float' name='_Shininess' value='120'/>", export);
		Assert.Contains("<sun color=\"ffcc88ff\" intensity=\"0.6\" orientation=\"(24.035751,138.01279,0)\" skybox=\"dawn\" skyOrientation=\"179.5\"/>", export);
	}

	// The execution controller nearly freezes time and gives it back.
	[Fact]
	public void ExecutionControllerSetsTheTimeScale()
	{
		Scene = Player("tools/looks");
		Scene.Start();
		Run("active UI/Trailer true", "click UI/Trailer/Execution/OnClickPause");
		Assert.Equal(0.0000000000001f, Time.timeScale);
		Run("click UI/Trailer/Execution/OnClickPlay");
		Assert.Equal(1f, Time.timeScale);
	}

	// With no ./Waves the list can't be read; opening the folder makes it; then an empty list, and a choice
	// that isn't in it loads nothing.
	[Fact]
	public void WaveLoaderWithoutItsFolder()
	{
		Scene = Player("tools/looks");
		string folder = InNewFolder(f => { }, () =>
		{
			Scene.Start();
			Run("active UI/Trailer true", "active UI/Trailer/LoadWave true", "click UI/Trailer/LoadWave/ClickRefreshWaveList",
				"click UI/Trailer/LoadWave/ClickOpenWavesFolder", "click UI/Trailer/LoadWave/ClickRefreshWaveList",
				"print UI/Trailer/LoadWave/Count UILabel text", "set UI/Trailer/LoadWave/List UIPopupList selection la_piste.xml",
				"click UI/Trailer/LoadWave/ClickLoadSelectedWave");
		});

		Assert.Contains("[Exception] DirectoryNotFoundException", Log.ToString());
		Assert.Contains("[Log] [OpenFileBrowser] " + Path.Combine(folder, "Waves") + "/", Log.ToString());
		Assert.Equal("0 waves", Printed("UILabel.text")[0]);
		Assert.Single(Regex.Matches(Log.ToString(), @"\[Exception\]"));
	}
}
