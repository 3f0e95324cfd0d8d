using Xunit;

namespace Tests
{
	// The daily dungeon's tries left: the stage list of today's theme and a stage's info popup count the
	// tries of the theme (user_resource/get_all_try_cnt_cooltime: DAILYCOUNT 5001, 1 of 3 used).
	public class DailyDungeonTests
	{
		const string Daily = "Camera/02_30_Daily";

		[Fact]
		public void TheStageListAndTheStageInfoShowTheTriesLeft()
		{
			string output = Session.Play("tester",
				"call MenuController.setDailyLayer", "frames 30",
				"call " + Daily + "/01_ThemeList/themeLayer/ThemeInfo_5001/DailyThemeInfoController.enterTheme", "frames 30",
				"show " + Daily + "/02_StageListPopup/01_Stage",
				"call " + Daily + "/02_StageListPopup/01_Stage/StageListLayer/Stage_Theme_5001/stageParent/Stage_Slot_5002/DailyStageController.displayStageInfo", "frames 30",
				"show " + Daily + "/Popup_DailyStageInfo");

			// A stack trace line through a class whose name starts with Daily would contain this
			// text, so no exception may pass through those controllers.
			Assert.DoesNotContain("at Daily", output);
			Assert.Contains("themeTitle  [UILabel text=\"Fire Dungeon\"]", output);
			// The label counts tries left of the theme's three: one used of three leaves 2.
			Assert.Contains("todayCountLabel  [UILabel text=\"오늘입장 (2/3)\"]", output);
			Assert.Contains("stageTitle  [UILabel text=\"Fire 1\"]", output);
			// The list shows the ticket cost with an x; the popup below shows the same 8 without
			// it.
			Assert.Contains("TicketCostLabel  [UILabel text=\"x8\"]", output);
			// the second stage's info: its ticket cost and the tries left on the start buttons
			string info = output.Substring(output.IndexOf("Popup_DailyStageInfo  [DailyStageInfoController"));
			// If the popup was never shown, IndexOf gives -1 and the Substring above throws
			// instead of failing an assertion.
			Assert.Contains("stageLabel  [UILabel text=\"Fire 2\"]", info);
			Assert.Contains("ticketCostLabel  [UILabel text=\"8\"]", info);
			Assert.Contains("startBattleBtnLabel  [UILabel text=\"입장(2/3)\"]", info);
			Assert.Contains("coolTimeLabel  [UILabel text=\"입장가능\"]", info);
		}

		// All of today's tries used (smith: 3 of 3): none left on the list and the popup, and a start gets the code's toast.
		[Fact]
		public void AStartWithNoTriesLeftIsRefused()
		{
			string output = Session.Play("smith",
				"call MenuController.setDailyLayer", "frames 30",
				"call " + Daily + "/01_ThemeList/themeLayer/ThemeInfo_5001/DailyThemeInfoController.enterTheme", "frames 30",
				"call " + Daily + "/02_StageListPopup/01_Stage/StageListLayer/Stage_Theme_5001/stageParent/Stage_Slot_5001/DailyStageController.displayStageInfo", "frames 30",
				"call DailyStageInfoController.StartBattle", "frames 10",
				"show " + Daily + "/02_StageListPopup/01_Stage/todayCountLabel",
				"show " + Daily + "/Popup_DailyStageInfo/startBattleBtnLabel",
				"show Camera/Message_Toast(Clone)/PopUp/Label");

			// Tries left, not used: 3 of 3 used leaves 0, on both the list and the start button.
			Assert.Contains("todayCountLabel  [UILabel text=\"오늘입장 (0/3)\"]", output);
			Assert.Contains("startBattleBtnLabel  [UILabel text=\"입장(0/3)\"]", output);
			Assert.Contains("Label  [UILabel text=\"오늘의 시도 횟수를 모두 사용하였습니다.\"]", output);
		}
	}
}
