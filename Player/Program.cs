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
			GameServer.Server server = StartServer();
			try
			{
				return Play(args);
			}
			finally
			{
				if (server != null)
					server.Stop();
			}
		}

		// The host's stand-in of the game's remote server, on 127.0.0.1 (GameServer/server.json beside the program).
		static GameServer.Server StartServer()
		{
			try
			{
				return GameServer.Server.Start(Console.Out);
			}
			catch (Exception e)
			{
				Console.WriteLine("game server not started: " + e.Message);
				return null;
			}
		}

		static int Play(string[] args)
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
