using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

public class ZoneToolsTests : ToolTest
{
	// The whole sweep from the Player: the setZoneInfo lines that the tool logs at the end are the zone tables
	// that its wave controller loaded (YRZonesData.InitZones*), one line for each hollow, pose and height.
	[Theory]
	[InlineData("zones_bodyboard")]
	[InlineData("zones_surf")]
	public void ZoneToolWritesTheLinesOfItsZoneTables(string folder)
	{
		RunTool(folder);

		Assert.Contains("[Log] Finished!", Log.ToString());
		MatchCollection lines = Regex.Matches(Log.ToString(), @"setZoneInfo\((\d), (\d), ([\d.]+)f, ([-\d.E]+)f, ([-\d.E]+)f, ([-\d.E]+)f, ([-\d.E]+)f\);");
		Assert.Equal(6 * 5 * 32, lines.Count);
		foreach (Match line in lines)
		{
			int step = (int)Math.Round(Value(line, 3) / YRWaveData.HEIGHT_RESOL);
			int key = YRWaveData.NB_HOLLOW * (YRWaveData.NB_POSES - 1) * step + YRWaveData.NB_HOLLOW * (int.Parse(line.Groups[2].Value) - 1) + int.Parse(line.Groups[1].Value);
			Assert.Equal(YRZonesData.Z_IMPACT[key], Value(line, 4), 4);
			Assert.Equal(YRZonesData.Z_FIN_IMPACT[key], Value(line, 5), 4);
			Assert.Equal(YRZonesData.Z_FIN_TUBE[key], Value(line, 6), 4);
			Assert.Equal(YRZonesData.Y_MAX[key], Value(line, 7), 4);
		}
	}

	// The Pause button (IMGUI's, at the bottom centre: y 670 from the top is 50 from the bottom), pressed with the
	// mouse, computes the current combination again: its line comes twice among the lines logged at the end.
	[Fact]
	public void PauseButtonPressedWithTheMouseAddsTheCurrentCombinationsLine()
	{
		Scene = Player("tools/zones_bodyboard");
		Scene.Start();
		Run("frames 10", "mouse 640 40 0", "frames 955");

		MatchCollection lines = Regex.Matches(Log.ToString(), @"setZoneInfo\([^)]*\)");
		Assert.Equal(6 * 5 * 32 + 1, lines.Count);
		Assert.StartsWith("setZoneInfo(0, 1, 3f,", lines[11].Value);
		Assert.Equal(lines[11].Value, lines[12].Value);
	}

	private static float Value(Match line, int group)
	{
		return float.Parse(line.Groups[group].Value, CultureInfo.InvariantCulture);
	}
}
