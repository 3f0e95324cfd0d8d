using Xunit;

namespace Tests
{
	// Stages and dungeons, from the lobby's menu buttons, with the server stand-in's themes and stages.
	public class StagesTests
	{
		// an exception thrown in the area's scripts (the lobby's own start is not this area's)
		const string StageScripts = "at (Stage|Theme|MenuAdventure|DropTarget|HeroSimple|SelectHelper|Daily|Dungeon|Boss|Infinite|LevelOpen|BaseCamp)\\w*\\.";

		// The adventure map: the theme list (the second theme not reached yet), then a theme's stages: cleared with
		// its grade, active, locked; each with its rewards and ticket cost.
		[Fact]
		public void TheAdventureMapListsTheThemesAndTheStages()
		{
			// The theme list is shown before a theme is opened. setStage 1 then opens theme 1's
			// stage list, and 40 frames let it fill in before it is shown.
			string output = Session.Play("tester",
				"call MenuController.setAdventureLayer", "frames 30",
				"show Camera/02_01_Adventure/01_ThemeList",
				"call MenuController.setStage 1", "frames 40",
				"show Camera/02_01_Adventure/02_01_Stage/Stage");

			Assert.Contains("themeNameLabel  [UILabel text=\"Forest\"]", output);
			// The second theme's sprite is its "_Disable" one because the user has not reached
			// that theme yet.
			Assert.Contains("themeSprite  [UISprite spriteName=\"theme_2_Disable\"]", output);
			Assert.Contains("stageTitle  [UILabel text=\"1. Forest 1\"]", output);
			Assert.Contains("stageTitle  [UILabel text=\"3. Forest Boss\"]", output);
			// The stage assertions are run only on the text from the stage list on, so text in the
			// theme list cannot satisfy them. If slot 1 is missing, IndexOf gives -1 and Substring
			// throws.
			string stages = output.Substring(output.IndexOf("Stage_Slot_1"));
			// Slot 1 is cleared: neither active nor locked. "completed" and ScoreAPlus end their
			// lines with no "(inactive)", so both are shown, with grade A+ and not A.
			Assert.Matches("Stage_Slot_1  \\[StageController\\]\\s+ActiveObject \\(inactive\\)\\s+LockObject \\(inactive\\)\\s+completed\\n\\s+ScoreA \\(inactive\\)\\s+ScoreAPlus\\n", stages);
			// Slot 3 is locked: its LockObject line ends right after the name, so it is active.
			Assert.Matches("Stage_Slot_3  \\[StageController\\]\\s+ActiveObject \\(inactive\\)\\s+LockObject\\n", stages);
			Assert.Contains("Icon_Hero  [UISprite spriteName=\"hero_2_2\"]", stages);
			// Any exception stack frame in these scripts fails the test, even if every label above
			// is right.
			Assert.DoesNotMatch(StageScripts, output);
		}

		// The stage info popup of two stages (opened as the stage list reopens the selected stage): the theme and
		// stage, the ticket cost, the rewards (grade 5 left out), the waves' monsters, the base camp on the stage
		// (StageCampInfoController); a start
		// with too few tickets gets the code's toast.
		[Fact]
		public void TheStageInfoShowsTheWavesRewardsAndRefusesAStartWithTooFewTickets()
		{
			// The first setStage 1 opens the stage list. Calling it again on the selected stage
			// opens the info popup. Closing the popup before stage 2 gives a second, separate
			// popup dump.
			string output = Session.Play("tester",
				"call MenuController.setAdventureLayer",
				"call MenuController.setStage 1", "frames 40",
				"call MenuController.setStage 1", "frames 40",
				"show Camera/02_01_Adventure/Popup_StageInfo",
				"call StageInfoController.closeStageInfoPopup", "frames 2",
				"call MenuController.setStage 2", "frames 40",
				"show Camera/02_01_Adventure/Popup_StageInfo",
				"call StageInfoController.StartBattle", "frames 2",
				"show Camera/Message_Toast(Clone)");

			// This slice runs from the first popup dump to the end of the output.
			string first = output.Substring(output.IndexOf("Popup_StageInfo  [StageInfoController]"));
			Assert.Contains("stageLabel  [UILabel text=\"Forest - Forest 1\"]", first);
			Assert.Contains("ticketCostLabel  [UILabel text=\"5\"]", first);
			Assert.Contains("Monster_1_001  [HeroSimpleController]", first);
			Assert.Contains("DescriptionLabel  [UILabel text=\"A camp by the forest.\"]", first);
			// LastIndexOf picks the second dump, stage 2's, which is followed by the toast from
			// StartBattle.
			string second = output.Substring(output.LastIndexOf("Popup_StageInfo  [StageInfoController]"));
			Assert.Contains("stageLabel  [UILabel text=\"Forest - Forest 2\"]", second);
			Assert.Contains("ticketCostLabel  [UILabel text=\"35\"]", second);
			Assert.Contains("Reward_01  [HeroSimpleController]", second);
			// Only one reward card is built for stage 2, because the grade-5 reward is left out.
			Assert.DoesNotContain("Reward_02", second);
			// The user's tickets are fewer than the 35 this stage costs, so StartBattle shows a
			// toast instead of starting.
			Assert.Contains("Label  [UILabel text=\"티켓이 부족합니다.\"]", second);
			Assert.DoesNotMatch(StageScripts, output);
		}
			// The daily dungeon: today's dungeons (theme/daily_theme_onoff) open, in the daily layer's theme list.
		[Fact]
		public void TheDailyLayerShowsTodaysDungeons()
		{
			// The lobby's button grid is shown before the daily layer opens, so the badges are
			// read from the lobby.
			string output = Session.Play("tester",
				"show Camera/01_Lobby/11_BottomRight/Grid_V",
				"call MenuController.setDailyLayer", "frames 30",
				"show Camera/02_30_Daily/01_ThemeList");

			// the lobby's buttons (LevelOpenBtnController): open; the daily one's badge on (tries left in theme 5001), the
			// infinite one's on (reset_time's season is newer than the user's best kill count's)
			Assert.Matches("05_Button_DailyDungeon  \\[LevelOpenBtnController\\]\\s+Locked \\(inactive\\)\\s+NewIcon\\n", output);
			Assert.Matches("06_Button_Infinite  \\[LevelOpenBtnController\\]\\s+Locked \\(inactive\\)\\s+NewIcon\\n", output);

			// The six-space indent ties lockedTheme to ThemeInfo_5001. Its "(inactive)" means
			// today's theme 5001 is open.
			Assert.Contains("ThemeInfo_5001  [DailyThemeInfoController]\n      lockedTheme (inactive)", output);
			Assert.Contains("themeNameLabel  [UILabel text=\"Water Dungeon\"]", output);
			Assert.DoesNotMatch(StageScripts, output);
		}

		// The boss dungeon's info (its first boss: name, ticket cost, tries left, rewards) and the infinite dungeon's
		// (best kill count, revivals left, the kill rewards reached).
		[Fact]
		public void TheBossAndInfiniteLayersShowTheirInfo()
		{
			// showBossInfo is called right after the layer opens, and 40 frames let the first
			// boss's info fill in.
			string output = Session.Play("tester",
				"call MenuController.setBossLayer", "call BossMenuController.showBossInfo", "frames 40",
				"show Camera/02_10_Boss/02_BossDungeonInfo",
				"call MenuController.setInfiniteLayer", "frames 30",
				"show Camera/02_20_Infinite/03_Infinite");

			Assert.Contains("stageLabel  [UILabel text=\"Red Dragon\"]", output);
			// The tries left read as count over daily limit: 2 of 2 here.
			Assert.Contains("todayCountLabel  [UILabel text=\"오늘입장 (2/2)\"]", output);
			Assert.Contains("heroSprite  [UISprite spriteName=\"hero_2_2\"]", output);
			Assert.Contains("killCountLabel  [UILabel text=\"12\"]", output);
			// Revivals left: 1 of 2.
			Assert.Contains("infiniteTodayResetCountLabel  [UILabel text=\"1/2\"]", output);
			// The best kill count, 12, has passed the reward at 10, so its PassedLayer, on the
			// line after RewardLabel, is active.
			Assert.Matches("KillCountLabel  \\[UILabel text=\"10\"\\]\\s+RewardLabel[^\\n]*\\n\\s+PassedLayer\\n", output);
			// The reward at 30 is not reached yet, so its PassedLayer is inactive.
			Assert.Matches("KillCountLabel  \\[UILabel text=\"30\"\\]\\s+RewardLabel[^\\n]*\\n\\s+PassedLayer \\(inactive\\)", output);
			// the team's hero list: a card for each hero, named by the code after its sort key (the grid in rows)
			Assert.Contains("RANK_0_0009_0980_000003_103  [InfiniteCardController]", output);
			Assert.DoesNotMatch(StageScripts, output);
		}

		// A layer that the user's level has not opened (level_open_list: the infinite dungeon at level 3; newbie is 1)
		// stays shut with the code's toast, and its lobby button shows the lock.
		[Fact]
		public void ALayerTheLevelHasNotOpenedShowsTheCodesToast()
		{
			// newbie is level 1, under the level 3 that opens the infinite dungeon.
			string output = Session.Play("newbie",
				"call MenuController.setInfiniteLayer", "frames 2",
				"show Camera/Message_Toast(Clone)",
				"show Camera/02_20_Infinite",
				"show Camera/01_Lobby/11_BottomRight/Grid_V/06_Button_Infinite");

			Assert.Contains("Label  [UILabel text=\"계정LV 3이상 입장 가능합니다.\"]", output);
			// The refused layer is never activated.
			Assert.Contains("02_20_Infinite (inactive)", output);
			// the lobby's infinite button shows its lock, without the badge
			Assert.Matches("06_Button_Infinite  \\[LevelOpenBtnController\\]\\s+Locked\\s+NewIcon \\(inactive\\)", output);
		}
	}
}
