/*
 * Checks the game's start in three cases. Each test logs in a user id through Session.LogIn, which
 * writes into a StringWriter, then has Commands run a show command that dumps a scene subtree into
 * the same writer, and asserts on the current scene and on label texts in that dump. The two tests
 * with a non-empty id start a GameServer.Server inside a using block, so it is disposed when the
 * test ends, while the empty-id test starts no server.
 */
using System.IO;
using Player;
using Xunit;

namespace Tests
{
	// The game's start: the loading scene, the dev log-in, the data load from the server stand-in, the world map.
	public class StartChainTests
	{
		[Fact]
		public void LogsInLoadsTheDataAndReachesTheWorldMap()
		{
			using (GameServer.Server server = GameServer.Server.Start(TextWriter.Null))
			{
				StringWriter output = new StringWriter();
				ScenePlayer player = Session.LogIn("tester", output, 30);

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
			StringWriter output = new StringWriter();
			ScenePlayer player = Session.LogIn("", output, 1);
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
				ScenePlayer player = Session.LogIn("nobody", output, 3);
				new Commands(player, output).Run("show Center/textScript");

				Assert.Equal("MainLoadingScene", player.CurrentScene);
				Assert.Contains("textScript  [UILabel text=\"\"]", output.ToString());
			}
		}
	}
}
