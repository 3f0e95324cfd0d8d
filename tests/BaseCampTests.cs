using Xunit;

namespace Tests
{
	// Base camp, from the lobby's camp button, with the server stand-in's camps.
	public class BaseCampTests
	{
		// The camp layer lists the user's two camps (the default one shown in the details); a point added to the
		// first raises it to the level the server answers, where the user's camp points (MAX_CAMP_POINT 3) are used
		// up and its plus button goes (a point added then is not sent); the second's point costs more gold than the user
		// has: the code's toast.
		[Fact]
		public void TheCampLayerListsTheCampsAndAddsAPoint()
		{
			// Each show is placed so the asserts can cut the output: the list before any add, the
			// first camp after each add, the details and the toast between them.
			string output = Session.Play("tester",
				"call MenuController.setCampLayer", "frames 30",
				"show Camera/13_BaseCamp/List",
				"call Camera/13_BaseCamp/List/gridSlot/BASE_CAMP_1/BaseCampInfoController.addCampPoint", "frames 30",
				"show Camera/13_BaseCamp/List/gridSlot/BASE_CAMP_1",
				"show Camera/13_BaseCamp/Main",
				"call Camera/13_BaseCamp/List/gridSlot/BASE_CAMP_2/BaseCampInfoController.addCampPoint", "frames 2",
				"show Camera/Message_Toast(Clone)",
				"call Camera/13_BaseCamp/List/gridSlot/BASE_CAMP_1/BaseCampInfoController.addCampPoint", "frames 30",
				"show Camera/13_BaseCamp/List/gridSlot/BASE_CAMP_1");

			// From the first list show: the first camp at level 2 and the second at level 1,
			// before any point is added.
			Assert.Contains("baseCampLevelLabel  [UILabel text=\"LV2 [FFFFFF]Forest Camp[-]\"]", output);
			Assert.Contains("baseCampLevelLabel  [UILabel text=\"LV1 [FFFFFF]Desert Camp[-]\"]", output);
			// `last` is the final show of the first camp, after the refused add; the show before
			// it is the one after the first add.
			int last = output.LastIndexOf("BASE_CAMP_1  [BaseCampInfoController");
			string added = output.Substring(0, last);
			// `added` runs from the show after the first add to the final show. It holds the first
			// camp at level 3, the details and the toast, but not the refused add's show.
			added = added.Substring(added.LastIndexOf("BASE_CAMP_1  [BaseCampInfoController"));
			Assert.Contains("baseCampLevelLabel  [UILabel text=\"LV3 [FFFFFF]Forest Camp[-]\"]", added);
			Assert.Contains("PlusButton (inactive)", added);
			// The details (Main) show the level only, without the camp's name.
			Assert.Contains("baseCampLevelLabel  [UILabel text=\"LV3\"]", added);
			Assert.Contains("Label  [UILabel text=\"골드가 부족합니다.\"]", added);
			// with no point left, a second add is not sent: the first add's level-up effect stays the only one
			string refused = output.Substring(last);
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(refused, "LevelUPEffect\\(Clone\\)"));
			// Both spellings are listed, so a stack trace line from a script named either way
			// fails the test.
			Assert.DoesNotMatch("at (BaseCamp|Basecamp|Table)\\w*\\.", output);
		}

		// The first camp's points reset (basecamp/reset_basecamp_point) after a point added: the code sets the default camp's
		// level to 0 and asks for the list again, whose ListChanged redraws the slot: LV0, and the plus button is back.
		[Fact]
		public void TheCampPointsAreReset()
		{
			string output = Session.Play("tester",
				"call MenuController.setCampLayer", "frames 30",
				"call Camera/13_BaseCamp/List/gridSlot/BASE_CAMP_1/BaseCampInfoController.addCampPoint", "frames 30",
				"call Camera/13_BaseCamp/List/gridSlot/BASE_CAMP_1/BaseCampInfoController.resetCampPoint", "frames 30",
				"show Camera/13_BaseCamp/List/gridSlot/BASE_CAMP_1");

			// The last show is the one after the reset.
			string reset = output.Substring(output.LastIndexOf("BASE_CAMP_1  [BaseCampInfoController"));
			Assert.Contains("baseCampLevelLabel  [UILabel text=\"LV0 [FFFFFF]Forest Camp[-]\"]", reset);
			// The plus button is back once the points are given back.
			Assert.DoesNotContain("PlusButton (inactive)", reset);
		}

		// A stage's victory that opens the next theme (explorer wins Desert 2, OPEN_NEXT_THEME): back in the lobby, the
		// achievement popup's watch (AchievementController) shows the camp of the theme won on NewCampLayer
		// (NewBaseCampInfoController).
		[Fact]
		public void AVictoryThatOpensANewThemeShowsItsCamp()
		{
			// The win, its summary and its confirm take the player back to the lobby before the
			// camp layer is shown.
			string output = BattleTests.Play("explorer", 5, "frames 400",
				"call NewResultVictoryController.goSummary1", "frames 60",
				"call NewResultVictoryController.confirmStage", "frames 60",
				"show 99_PopUp/03_Center_PopUp/Popup_AchievementDone/NewCampLayer");

			// Only the output after the last return to the world map, so the popup checked is the
			// lobby's.
			string shown = output.Substring(output.LastIndexOf("scene Worldmap"));
			Assert.Contains("NewCampLayer  [NewBaseCampInfoController]", shown);
			Assert.Contains("baseTitleLabel  [UILabel text=\"Desert Camp\"]", shown);
		}

		// The default camp changed from the second camp's slot (basecamp/set_default_basecamp): the code asks for the
		// user's camp again, and the camp layer's title shows the new default (tester's after/basecamp/set_default_basecamp).
		[Fact]
		public void TheDefaultCampIsChanged()
		{
			string output = Session.Play("tester",
				"call MenuController.setCampLayer", "frames 30",
				"show Camera/13_BaseCamp/Title",
				"call Camera/13_BaseCamp/List/gridSlot/BASE_CAMP_2/BaseCampInfoController.changeBaseCamp", "frames 30",
				"show Camera/13_BaseCamp/Title");

			// Split at the second Title show: before it the first title, Forest Camp; after it the
			// new default, Desert Camp.
			int changed = output.LastIndexOf("Title  [Table]");
			Assert.Contains("baseTitleLabel  [UILabel text=\"Forest Camp\"]", output.Substring(0, changed));
			Assert.Contains("baseTitleLabel  [UILabel text=\"Desert Camp\"]", output.Substring(changed));
		}
	}
}
