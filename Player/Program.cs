// The player: plays the game from its first scene, then reads commands from standard input or a file.
using System;
using System.IO;

namespace Player
{
	public static class Program
	{
		public const string FirstScene = "MainLoadingScene";

		public static int Main(string[] args)
		{
			ScenePlayer player = new ScenePlayer(SceneTable.Read(Path.Combine(AppContext.BaseDirectory, "scenes.txt")), Console.Out);
			player.Start(FirstScene);
			TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			Commands commands = new Commands(player, Console.Out);
			string line;
			while (!player.Quit && (line = input.ReadLine()) != null)
			{
				if (args.Length > 0 && line.Trim().Length > 0 && !line.TrimStart().StartsWith("#"))
					Console.WriteLine("> " + line);
				commands.Run(line);
			}
			return 0;
		}
	}
}
