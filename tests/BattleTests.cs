using System.IO;
using Player;
using Xunit;

namespace Tests
{
	public class BattleTests
	{
		// What StageInfoController.StartBattle does for stage 1 of theme 1 (the waves, the start, the battle id, the scene change)
		static void StartStage()
		{
			A.EU battle = MainDataManager.GetLeagueManager();
			battle.B(A.EU.BattleType.stage);
			battle.C((UnitInfo)null);
			battle.B((UnitInfo)null);
			GameCore.PlayerPrefsUtil.SetInt("BATTLE_STAGE", 1, false);
			GameCore.PlayerPrefsUtil.SetInt("BATTLE_THEME", 1, false);
			battle.C(1, 1, () => MainDataManager.GetQuestManager().D(1, 1, (A.VLB result) => {
				battle.G(result.RESULT_CODE);
				try { UnityEngine.GameObject.Find("SceneManager").GetComponent<SceneChangeEvent>().ChangeScene(); } catch (System.Exception e) { System.Console.WriteLine("EXC " + e); }
			}));
		}

		static void Dump(StringWriter o)
		{
			BattleScript b = BattleScript.instance;
			if (b == null || b.ourTeam == null) { o.WriteLine("no battle"); return; }
			foreach (A.OO side in new[] { b.ourTeam, b.enemyTeam })
				side.B((A.SM u) => o.WriteLine("UNIT " + u.aef + " hp=" + A.KYB.C(u.aek) + "/" + u.get_N() + " x=" + u.get_I() + " dead=" + u.C() + " skills=" + u.aej.Count + " tick=" + b.I() + " fin=" + b.finished + " v=" + b.victory + " res=" + (b.victoryResult == null ? "null" : b.victoryResult.name)));
		}

		[Fact]
		public void Dev()
		{
			using (GameServer.Server server = GameServer.Server.Start(TextWriter.Null))
			{
				StringWriter output = new StringWriter();
				ScenePlayer player = Session.LogIn(System.Environment.GetEnvironmentVariable("BATTLE_USER") ?? "tester", output, 30);
				player.Frames(5);
				System.Console.SetOut(output);
				System.Console.SetError(output);
				StartStage();
				Commands commands = new Commands(player, output);
				commands.Run("frames 30");
				Dump(output);
				commands.Run("frames 30");
				Dump(output);
				commands.Run("frames 60");
				commands.Run("show");
				commands.Run("frames 300");
				Dump(output);
				foreach (NewResultVictoryController v in UnityEngine.Object.FindObjectsOfType<NewResultVictoryController>())
					foreach (string f in new[] { "t", "check1", "resultReceive", "timePass", "showNextStep" })
						output.WriteLine("VIC " + f + "=" + typeof(NewResultVictoryController).GetField(f, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(v));
				commands.Run("show");
				File.WriteAllText("/tmp/battle-dev.txt", output.ToString());
			}
		}
	}
}
