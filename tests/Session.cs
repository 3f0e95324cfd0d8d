using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Player;

namespace Tests
{
	// A session as the README runs it: the player from its first scene, the dev log-in with an ID, the data load
	// until the world map (or the time runs out), then the commands; the output of all of it.
	public static class Session
	{
		/// <summary>
		/// Gives up without failing: after `seconds` the player returns in whatever scene it
		/// reached, and only the asserts on the output show it.
		/// </summary>
		public static ScenePlayer LogIn(string userId, StringWriter output, int seconds)
		{
			// the game's own language, whatever an earlier test chose
			UnityEngine.PlayerPrefs.SetString("LANG_TYPE", "ko");
			// Cleared together with the language, so no string an earlier test looked up in
			// another language is served again.
			GameCore.Localizer.dict = null;
			// Runs before the player exists, so its first scene starts on a host with nothing left
			// over from an earlier session.
			FreshGame();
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

		// a fresh game: what an earlier session kept across its loads (MainDataManager, its managers' caches such as
		// the stages' waves, DontDestroyObject's names, the scene LoadingScene last opened, the host's wiring of the scenes loaded) goes first, as a new start of the program would have it
		static void FreshGame()
		{
			// DestroyImmediate rather than Destroy: the roots must be gone within this call,
			// before the first scene starts, not at a later frame.
			foreach (UnityEngine.GameObject go in UnityEngine.Host.Roots())
				UnityEngine.Object.DestroyImmediate(go);
			MainDataManager.instance = null;
			((HashSet<string>)typeof(DontDestroyObject).GetField("objectRegistered",
				System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
			UnityEngine.Host.Wired.Clear();
			UnityEngine.Host.Unwired.Clear();
			UnityEngine.Host.Sized.Clear();
			// Set to empty, so LoadingScene counts no scene as already opened.
			typeof(LoadingScene).GetField("lastLoaded", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, string.Empty);
		}

		// "until <path> <text>": frames until `show <path>` prints the text (an answer of the server or the socket,
		// whose time the machine's load decides), 20 seconds at most
		static void Until(ScenePlayer player, string path, string text)
		{
			Stopwatch clock = Stopwatch.StartNew();
			StringWriter shown = new StringWriter();
			while (!shown.ToString().Contains(text) && clock.Elapsed.TotalSeconds < 20)
			{
				player.Frames(5);
				// Emptied each round, so the text has to be in the latest show and not in one from
				// an earlier frame.
				shown.GetStringBuilder().Clear();
				// Shows go to a writer of their own, so the polling stays out of what Play
				// returns; like LogIn, a timeout here doesn't fail.
				new Commands(player, shown).Run("show " + path);
			}
		}

		// Logs in as userId with the server stand-in running, then runs the commands; returns all the output.
		public static string Play(string userId, params string[] lines)
		{
			// Disposed only after the output is taken; its own log goes to TextWriter.Null.
			using (GameServer.Server server = GameServer.Server.Start(TextWriter.Null))
			{
				StringWriter output = new StringWriter();
				ScenePlayer player = LogIn(userId, output, 30);
				player.Frames(5);
				Commands commands = new Commands(player, output);
				// The "until" lines are split in three so the text keeps its spaces: "until
				// ChattingManager/MessageGrid Enter Channel : KR-1" waits on "Enter Channel :
				// KR-1".
				foreach (string line in lines)
					if (line.StartsWith("until "))
						Until(player, line.Split(' ', 3)[1], line.Split(' ', 3)[2]);
					else
						commands.Run(line);
				return output.ToString();
			}
		}
	}
}
