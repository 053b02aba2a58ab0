using System;
using System.IO;
using System.Text.RegularExpressions;

// Tests of the tools' scene folders tests/Scenes/tools/<folder>, run as the Player runs them, and what the print
// lines of their input gave.
public abstract class ToolTest : GameTest
{
	// Lays out tools/<folder>/start.txt and runs its input.txt, as the Player does.
	protected void RunTool(string folder)
	{
		Scene = Player("tools/" + folder);
		Scene.Start();
		Scene.RunFile(Path.Combine(AppContext.BaseDirectory, "Scenes", "tools", folder, "input.txt"));
	}

	// The values that the input's `print <path> <Type> <member>` lines gave, in order.
	protected string[] Printed(string member)
	{
		MatchCollection found = Regex.Matches(Log.ToString(), Regex.Escape(member) + " = (.*)");
		string[] values = new string[found.Count];
		for (int i = 0; i < found.Count; i++)
			values[i] = found[i].Groups[1].Value.TrimEnd('\r');
		return values;
	}

	// Runs the action in a fresh working folder, filled first with what the tool reads there (its "./" and fixed
	// "C:/..." paths are relative ones here), then goes back to the working folder of the tests; gives the folder.
	protected static string InNewFolder(Action<string> fill, Action action)
	{
		string previous = Directory.GetCurrentDirectory();
		string folder = Path.Combine(Path.GetTempPath(), "surf-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		fill(folder);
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
}
