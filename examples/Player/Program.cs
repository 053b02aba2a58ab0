// The Player: `dotnet run --project examples/Player [-- <folder>]`. Lays out the first scene, then runs the
// commands of standard input, one a line, and ends at the end of input.


namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			ScenePlayer player = new ScenePlayer(args.Length > 0 ? args[0] : null, System.Console.Out);
			player.Start();
			player.RunLines(System.Console.In);
			UnityEngine.Host.Quit();
			return 0;
		}
	}
}
