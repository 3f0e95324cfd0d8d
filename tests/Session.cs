using System.Diagnostics;
using System.IO;
using Player;

namespace Tests
{
	// A session as the README runs it: the player from its first scene, the dev log-in with an ID, the data load
	// until the world map (or the time runs out), then the commands; the output of all of it.
	public static class Session
	{
		public static ScenePlayer LogIn(string userId, StringWriter output, int seconds)
		{
			ScenePlayer player = new ScenePlayer(SceneTable.Read(Path.Combine(System.AppContext.BaseDirectory, "scenes.txt")), output);
			player.Start(Program.FirstScene);
			Commands commands = new Commands(player, output);
			commands.Run("type MainLoadingScene_dev/userIdInput " + userId);
			commands.Run("call MainLoadingScene_dev.EnterGameDev2003");
			Stopwatch clock = Stopwatch.StartNew();
			while (player.CurrentScene != "Worldmap" && clock.Elapsed.TotalSeconds < seconds)
				player.Frames(1);
			return player;
		}

		// Logs in as userId with the server stand-in running, then runs the commands; returns all the output.
		public static string Play(string userId, params string[] lines)
		{
			using (GameServer.Server server = GameServer.Server.Start(TextWriter.Null))
			{
				StringWriter output = new StringWriter();
				ScenePlayer player = LogIn(userId, output, 30);
				player.Frames(5);
				Commands commands = new Commands(player, output);
				foreach (string line in lines)
					commands.Run(line);
				return output.ToString();
			}
		}
	}
}
