using System.Diagnostics;
using System.IO;
using Player;
using Xunit;

namespace Tests
{
	// The game's start: the loading scene, the dev log-in, the data load from the server stand-in, the world map.
	public class StartChainTests
	{
		static ScenePlayer LogIn(string userId, StringWriter output, int seconds)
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

		[Fact]
		public void LogsInLoadsTheDataAndReachesTheWorldMap()
		{
			using (GameServer.Server server = GameServer.Server.Start(TextWriter.Null))
			{
				StringWriter output = new StringWriter();
				ScenePlayer player = LogIn("tester", output, 30);

				player.Frames(5);
				new Commands(player, output).Run("show 00_Common/TopMenu");

				Assert.Equal("Worldmap", player.CurrentScene);
				Assert.Contains("nicknameLabel  [UILabel text=\"tester\"]", output.ToString());
				Assert.Contains("label  [UILabel text=\"10000\"]", output.ToString());
			}
		}

		[Fact]
		public void AnEmptyIdStaysAtTheLogInWithTheCodesMessage()
		{
			UnityEngine.PlayerPrefs.SetString("LANG_TYPE", "ko");
			GameCore.Localizer.dict = null;
			StringWriter output = new StringWriter();
			ScenePlayer player = LogIn("", output, 1);
			new Commands(player, output).Run("show MainLoadingScene_dev");

			Assert.Equal("MainLoadingScene", player.CurrentScene);
			Assert.Contains("buttonDevLabel  [UILabel text=\"ID를 입력하세요\"]", output.ToString());
		}

		[Fact]
		public void AnIdTheServerLacksIsRefusedAndTheDataIsNotLoaded()
		{
			using (GameServer.Server server = GameServer.Server.Start(TextWriter.Null))
			{
				StringWriter output = new StringWriter();
				ScenePlayer player = LogIn("nobody", output, 3);
				new Commands(player, output).Run("show Center/textScript");

				Assert.Equal("MainLoadingScene", player.CurrentScene);
				Assert.Contains("textScript  [UILabel text=\"\"]", output.ToString());
			}
		}
	}
}
