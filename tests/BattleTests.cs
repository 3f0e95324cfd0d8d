using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Player;
using Xunit;

namespace Tests
{
	// The battle (issue 27): from the stage info popup's start through the fight to the result screen and back.
	public class BattleTests
	{
		// the stage's info popup (a second touch on the stage opens it), then its start
		static string[] ToTheBattle(int stage)
		{
			return new[] {
				"frames 100", "call MenuController.setAdventureLayer", "call MenuController.setStage " + stage, "frames 60",
				"call MenuController.setStage " + stage, "frames 60",
				"show Camera/02_01_Adventure/Popup_StageInfo", "call StageInfoController.StartBattle", "frames 20" };
		}

		static string Play(string userId, int stage, params string[] after)
		{
			List<string> lines = new List<string>(ToTheBattle(stage));
			lines.AddRange(after);
			string output = Session.Play(userId, lines.ToArray());
			File.WriteAllText("/tmp/battle-" + userId + ".txt", output);
			return output;
		}

		// the health bar of our first unit (the Knight), as the n-th "show Battle/team1" printed it
		static float KnightHealth(string output, int n)
		{
			MatchCollection shown = Regex.Matches(output, "team1\\n  healthSlider\\(Clone\\)  \\[SliderFade; UISlider sliderValue=([0-9.]+)\\]");
			return float.Parse(shown[n].Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
		}

		[Fact]
		public void AStageIsFoughtToVictoryItsRewardIsPickedAndThePlayerReturnsToTheLobby()
		{
			string output = Play("tester", 1,
				"show Battle/team1", "frames 15", "show Battle/team1", "frames 200",
				"show New_Result_Victory(Clone)/01_Grade", "show New_Result_Victory(Clone)/02_Summon_Card",
				"call VictorySummonController.setSelectCard2", "frames 10",
				"call NewResultVictoryController.goSummary1", "frames 60",
				"show New_Result_Victory(Clone)",
				"call NewResultVictoryController.confirmStage", "frames 30");

			Assert.Contains("scene Battle", output);
			Assert.True(KnightHealth(output, 1) < KnightHealth(output, 0), "the Knight is hit between the frames");
			Assert.Matches("01_Grade \\(inactive\\)\\n  Grade1 \\(inactive\\)\\n  Grade2 \\(inactive\\)\\n  Grade3 \\(inactive\\)\\n  Grade4\\n", output);
			Assert.Contains("GoldLabel  [UILabel text=\"3,000\"]", output);
			Assert.Contains("GoldLabel  [UILabel text=\"1,200\"]", output);
			Assert.Contains("01_Reward_Card_Back (inactive)", output);
			string summary = output.Substring(output.LastIndexOf("New_Result_Victory(Clone)  [NewResultVictoryController]"));
			Assert.Contains("label  [UILabel text=\"350\"]", summary);
			Assert.Contains("StageNameLabel  [UILabel text=\"Forest 1\"]", summary);
			Assert.Contains("AccountLevelLabel  [UILabel text=\"LV5\"]", summary);
			Assert.EndsWith("scene Worldmap\n", output.Substring(0, output.LastIndexOf("scene Worldmap") + 15));
			Assert.DoesNotContain("at BattleScript", output);
		}

		[Fact]
		public void AStrongerStageEndsInTheDefeatScreen()
		{
			string output = Play("loser", 2, "frames 200", "show New_Result_Defeat(Clone)",
				"call NewResultDefeatController.confirmStage", "frames 30");

			string screen = output.Substring(output.IndexOf("New_Result_Defeat(Clone)  [NewResultDefeatController]"));
			Assert.Contains("Step1Layer (inactive)", screen);
			Assert.Contains("label  [UILabel text=\"30\"]", screen);
			Assert.Contains("StageNameLabel  [UILabel text=\"Forest 2\"]", screen);
			Assert.Contains("scene Worldmap", output.Substring(output.IndexOf("New_Result_Defeat(Clone)")));
		}
	}
}
