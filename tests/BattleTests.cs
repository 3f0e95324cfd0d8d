using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Player;
using Xunit;

namespace Tests
{
	// The battle: from the stage info popup's start through the fight to the result screen and back.
	public class BattleTests
	{
		// the stage's info popup (a second touch on the stage opens it), then its start
		static string[] ToTheBattle(int stage)
		{
			// The popup is shown before the start, so its contents are in the output ahead of the
			// battle's.
			return new[] {
				"frames 100", "call MenuController.setAdventureLayer", "call MenuController.setStage " + stage, "frames 60",
				"call MenuController.setStage " + stage, "frames 60",
				"show Camera/02_01_Adventure/Popup_StageInfo", "call StageInfoController.StartBattle", "frames 20" };
		}

		internal static string Play(string userId, int stage, params string[] after)
		{
			// The caller's commands run after the battle has started.
			List<string> lines = new List<string>(ToTheBattle(stage));
			lines.AddRange(after);
			return Session.Play(userId, lines.ToArray());
		}

		// the health bar of our first unit (the Knight), as the n-th "show Battle/team1" printed it
		static float KnightHealth(string output, int n)
		{
			// Only the slider line straight after "team1" counts, which is the team's first unit.
			// n is 0 for the first show.
			MatchCollection shown = Regex.Matches(output, "team1\\n  healthSlider\\(Clone\\)  \\[SliderFade; UISlider sliderValue=([0-9.]+)\\]");
			// Parsed with the invariant culture, so a comma-decimal locale does not misread a
			// value such as "0.85". A missing n-th show throws.
			return float.Parse(shown[n].Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
		}

		[Fact]
		public void AStageIsFoughtToVictoryItsRewardIsPickedAndThePlayerReturnsToTheLobby()
		{
			// The Knight's bar is shown twice, 15 frames apart. The second card is picked, one
			// more summon is bought, then the first card is picked.
			string output = Play("tester", 1,
				"show Battle/team1", "frames 15", "show Battle/team1", "frames 400",
				"show New_Result_Victory(Clone)/01_Grade", "show New_Result_Victory(Clone)/02_Summon_Card",
				"call VictorySummonController.setSelectCard2", "frames 10",
				"call VictorySummonController.oneMoreSummon", "frames 50", "call VictorySummonController.setSelectCard1", "frames 10",
				"show New_Result_Victory(Clone)/02_Summon_Card",
				"call NewResultVictoryController.goSummary1", "frames 60",
				"show New_Result_Victory(Clone)", "show 99_PopUp/03_Center_PopUp",
				"call NewResultVictoryController.confirmStage", "frames 30");

			Assert.Contains("scene Battle", output);
			// The second reading is lower, so the Knight was hit within those 15 frames.
			Assert.True(KnightHealth(output, 1) < KnightHealth(output, 0), "the Knight is hit between the frames");
			// Of the grades, only Grade4 is active.
			Assert.Matches("01_Grade \\(inactive\\)\\n  Grade1 \\(inactive\\)\\n  Grade2 \\(inactive\\)\\n  Grade3 \\(inactive\\)\\n  Grade4\\n", output);
			// Both cards' golds, 3,000 and 1,200, appear.
			Assert.Contains("GoldLabel  [UILabel text=\"3,000\"]", output);
			Assert.Contains("GoldLabel  [UILabel text=\"1,200\"]", output);
			Assert.Contains("01_Reward_Card_Back (inactive)", output);
			// one more summon (1,000 gold, tester has 10,000): the first card picked leaves, the second pick gets the second reward
			string again = output.Substring(output.LastIndexOf("02_Summon_Card  [VictorySummonController]"));
			// After the extra summon the first card shows 1,200 gold with its select effect, and
			// the second card is inactive.
			Assert.Matches("01_Reward_Card  \\[StageRewardCardController\\](\\n    .*)*GoldLabel  \\[UILabel text=\"1,200\"\\]\\n    selectEffect\\n  02_Reward_Card \\(inactive\\)", again);
			Assert.Contains("01_Buttons (inactive)", again);
			string summary = output.Substring(output.LastIndexOf("New_Result_Victory(Clone)  [NewResultVictoryController]"));
			Assert.Contains("label  [UILabel text=\"350\"]", summary);
			Assert.Contains("StageNameLabel  [UILabel text=\"Forest 1\"]", summary);
			Assert.Contains("AccountLevelLabel  [UILabel text=\"LV5\"]", summary);
			// the level stays: no level-up popup
			Assert.Contains("\n  Popup_Account_LVUP (inactive)", summary);
			// "scene Worldmap" has 14 characters, so cutting at 15 keeps the next one. That
			// character must be the line break, so the scene is exactly Worldmap.
			Assert.EndsWith("scene Worldmap\n", output.Substring(0, output.LastIndexOf("scene Worldmap") + 15));
			// No stack trace line from BattleScript anywhere in the output.
			Assert.DoesNotContain("at BattleScript", output);
		}

		// A won stage that raises the account level (climber: 5, then 6 in the user_account of after/battle/stage_victory):
		// the summary opens the level-up popup with the old and new level and the new level's rewards (resource/level_reward);
		// its close hides it.
		[Fact]
		public void AStageWonThatRaisesTheAccountLevelOpensTheLevelUpPopup()
		{
			string output = Play("climber", 1, "frames 400", "call VictorySummonController.setSelectCard2", "frames 10",
				"call NewResultVictoryController.goSummary1", "frames 60", "show 99_PopUp/03_Center_PopUp/Popup_Account_LVUP",
				"call AccountLevelUpPopupController.closePopup", "show 99_PopUp/03_Center_PopUp");

			string popup = output.Substring(output.IndexOf("Popup_Account_LVUP  [AccountLevelUpPopupController"));
			Assert.Contains("PrevLvLabel  [UILabel text=\"5\"]\n  NextLvLabel  [UILabel text=\"6\"]", popup);
			Assert.Contains("Slot_01\n      Label  [UILabel text=\"보석 [00c8ff]150[-]개를 보상으로 받았습니다.\"]", popup);
			Assert.Contains("\n  Popup_Account_LVUP (inactive)", popup);
			// "xception" catches both "Exception" and "exception".
			Assert.DoesNotContain("xception", output);
		}

		[Fact]
		public void AStrongerStageEndsInTheDefeatScreen()
		{
			// loser's stage 2 is lost within the 200 frames; the tip popup is shown after the
			// defeat screen's confirm.
			string output = Play("loser", 2, "frames 200", "show New_Result_Defeat(Clone)",
				"call NewResultDefeatController.confirmStage", "frames 30", "show 00_Common/DefeatTipPopup");

			string screen = output.Substring(output.IndexOf("New_Result_Defeat(Clone)  [NewResultDefeatController]"));
			Assert.Contains("Step1Layer (inactive)", screen);
			Assert.Contains("label  [UILabel text=\"30\"]", screen);
			Assert.Contains("StageNameLabel  [UILabel text=\"Forest 2\"]", screen);
			Assert.Contains("scene Worldmap", output.Substring(output.IndexOf("New_Result_Defeat(Clone)")));
			// The tip popup is the last thing printed, active and with no child lines.
			Assert.EndsWith("\nDefeatTipPopup\n", output);
		}
		// The other battles that start the same way: the boss dungeon's fast room to its victory (the party's dice, the
		// boss's bonus and title), back to the lobby; the infinite dungeon with one chosen hero to its end (the kills before
		// and in this run, the reward reached), back to the lobby.
		[Fact]
		public void TheBossAndInfiniteDungeonsReachTheirResultScreens()
		{
			// The boss is reached through its fast room. The 430 and 440 frames are the time each
			// fight gets before its result screen is shown.
			string output = Session.Play("tester", "frames 100",
				"call MenuController.setBossLayer", "call BossMenuController.showBossInfo", "frames 30",
				"call BossDungeonStartController.FastStartBattle", "frames 30", "call BossFastRoomController._StartBattle",
				"frames 430", "show Result_DungeonBoss_Victory(Clone)",
				"call ResultDungeonBossVictoryController.returnToStage", "frames 60",
				"call MenuController.setInfiniteLayer", "frames 30", "call InfiniteHeroListController.selectUnit 101",
				"call DungeonStartController.StartBattle", "frames 440", "show New_Result_InfiniteDungeon(Clone)",
				"call NewResultInfiniteDungeonController.BTN_returnToStage", "frames 60");

			string boss = output.Substring(output.IndexOf("Result_DungeonBoss_Victory(Clone)  [ResultDungeonBossVictoryController]"));
			Assert.Contains("User1NameLabel  [UILabel text=\"Arthur\"]", boss);
			Assert.Contains("User1DiceLabel  [UILabel text=\"10\"]", boss);
			Assert.Contains("MyDiceLabel  [UILabel text=\"5\"]", boss);
			Assert.Contains("PartyBonusLabel  [UILabel text=\"500\"]", boss);
			Assert.Contains("BossRewardLabel  [UILabel text=\"Dragon Slayer\"]", boss);
			// my dice (5) lose to Arthur's (10) and there is no third player: the second card is mine
			Assert.Contains("02_Reward_Card  [StageRewardCardController]\n      selectEffect\n", boss);
			Assert.Contains("GoldLabel  [UILabel text=\"3,000\"]", boss);
			// Before the bonus label, the two other cards' select effects are hidden.
			Assert.Equal(2, Regex.Matches(boss.Substring(0, boss.IndexOf("PartyBonusLabel")), "selectEffect \\(inactive\\)").Count);
			// The infinite dungeon's part starts at the return to the world map after the boss.
			string infinite = boss.Substring(boss.IndexOf("scene Worldmap"));
			infinite = infinite.Substring(infinite.IndexOf("New_Result_InfiniteDungeon(Clone)  [NewResultInfiniteDungeonController]"));
			Assert.Contains("killCntLabel  [UILabel text=\"17\"]", infinite);
			Assert.Contains("RewardPrefab(Clone)  [InfiniteRewardController]\n      KillCountLabel  [UILabel text=\"10\"]", infinite);
			Assert.Contains("scene Worldmap", infinite);
			Assert.DoesNotContain("xception", output);
		}

		// A replay from the league's defence log: its button asks battle/replay, the battle scene refights the replay's two
		// sides (the rival's stronger Knight and Archer on the left) until one is out, the replay's summary shows the
		// battle's gold and badges (battle/league_result), and its OK goes back to the world map ("REPLAY_DONE").
		[Fact]
		public void AReplayFromTheDefenceLogIsFoughtToItsSummaryAndBack()
		{
			// setMenu4 opens the defence log; the `until` waits for the summary's DefenceGold to
			// read -120.
			string output = Session.Play("tester", "frames 100",
				"call MenuController.setLeagueLayer", "frames 20", "call LeagueInitController.setMenu4", "frames 10",
				"call Camera/03_Plunder/04_DefenceLog/slotGrid/Slot_League_User_01/LeagueLogController.replay", "frames 60",
				"show Battle/team1",
				"until Result_Replay(Clone)/DefenceGold/label -120", "show Result_Replay(Clone)",
				"call ResultReplayController.ok", "frames 20");

			string fight = output.Substring(output.IndexOf("scene Battle"));
			string summary = fight.Substring(fight.IndexOf("Result_Replay(Clone)  [ResultReplayController]"));
			// Only the part before the summary, so the health bar checked is the battle's own.
			Assert.Contains("healthSlider(Clone)  [SliderFade; UISlider sliderValue=", fight.Substring(0, fight.Length - summary.Length));
			Assert.Contains("DefenceUserName  [UILabel text=\"tester\"]", summary);
			// Carriage returns are dropped so the line break matches with either line ending.
			Assert.Contains("AttackGold  [UILabel text=\"\"; NumberSpinner]\n    label  [UILabel text=\"120\"]", summary.Replace("\r", ""));
			Assert.Contains("AttackBadge  [UILabel text=\"\"; NumberSpinner]\n    label  [UILabel text=\"2\"]", summary.Replace("\r", ""));
			Assert.Contains("scene Worldmap", summary);
			Assert.DoesNotContain("xception", output);
		}

		/// <summary>
		/// A level 1 unit whose job index equals its hero index. In the test below, stamina 5 and
		/// 10 give 50 and 100 HP.
		/// </summary>
		static UnitInfo Unit(int hero, int strength, int intelligence, int stamina)
		{
			UnitInfo unit = new UnitInfo();
			unit.HERO_IDX = hero;
			unit.JOB_IDX = hero;
			unit.LEVEL = 1;
			unit.STRENGTH = strength;
			unit.INTELLIGENCE = intelligence;
			unit.STAMINA = stamina;
			return unit;
		}

		/// <summary>
		/// At most 600 frames, one at a time. done() is asked again at the end, so a timeout hands
		/// false to the assertion instead of looping on.
		/// </summary>
		static bool RunUntil(ScenePlayer player, System.Func<bool> done)
		{
			for (int i = 0; i < 600 && !done(); i++)
				player.Frames(1);
			return done();
		}

		// The rules the fight rests on, on a battle set up as the battle scene does: our Knight (str 30: its attack is
		// "str * 2", no spread) against two waves of one Archer each (50 then 100 HP). The first wave's fall brings the
		// second in without ending the battle; the Knight's hit takes exactly 60 HP; the last fall ends it in victory,
		// with the counts in A.EU.
		[Fact]
		public void AWaveChangeTheEndAndOneSkillsDamageFollowTheRules()
		{
			// The server runs only inside the using, and its log is thrown away.
			using (GameServer.Server server = GameServer.Server.Start(TextWriter.Null))
			{
				// Logged in as tester; 100 frames pass before the battle is set up.
				ScenePlayer player = Session.LogIn("tester", new StringWriter(), 30);
				player.Frames(100);
				BattleScript battle = new UnityEngine.GameObject("RuleBattle").AddComponent<BattleScript>();
				battle.SetUp(new List<UnitInfo> { Unit(1, 30, 5, 100) },
					new List<List<UnitInfo>> { new List<UnitInfo> { Unit(2, 5, 5, 5) }, new List<UnitInfo> { Unit(2, 5, 5, 10) } }, false);
				// The enemy side holds one team, whose list starts with the first wave only.
				A.KO enemies = battle.enemyTeam.teams[0];
				Assert.Equal(1, enemies.aiv.Count);
				Assert.Equal(50, enemies.aiv[0].get_N());

				// The second wave is added to the same list, so a count of 2 means it came in
				// while the battle goes on.
				Assert.True(RunUntil(player, () => enemies.aiv.Count == 2));
				Assert.Equal(2, battle.waveCount);
				Assert.False(battle.finished);
				A.SM second = enemies.aiv[1];
				Assert.Equal(100, second.get_N());

				// One hit from the Knight leaves 100 - 60 = 40 HP.
				Assert.True(RunUntil(player, () => A.KYB.C(second.aek) < 100));
				Assert.Equal(40, A.KYB.C(second.aek));

				// The second wave's fall ends the battle as a victory.
				Assert.True(RunUntil(player, () => battle.finished));
				Assert.True(battle.victory);
				A.EU counts = MainDataManager.GetLeagueManager();
				Assert.Equal(1, counts.H());
				Assert.Equal(1, counts.I());
				Assert.Equal(0, counts.gcr());
				Assert.Equal(2, counts.E());
				Assert.Equal("2_2:0,2_2:0", battle.getOppBattleResult());
				// Destroyed inside the using, before the server stops.
				UnityEngine.Object.DestroyImmediate(battle.gameObject);
			}
		}
	}
}
