using Xunit;

namespace Tests
{
	// Arena, realtime PVP, boss raid rooms and their results (issue 29), from the lobby's menu buttons.
	public class ArenaTests
	{
		// the code's messages are checked in Korean, whatever language an earlier test left set
		public ArenaTests()
		{
			UnityEngine.PlayerPrefs.SetString("LANG_TYPE", "ko");
			GameCore.Localizer.dict = null;
		}

		// an exception thrown in the area's scripts
		const string ArenaScripts = "at (Arena|CheckSelectMatch|RealTime|Boss|Raid|Room|Party|Defence|NewBoss|Result)\\w*\\.";

		// The arena layer: the user's arena record (league/user_league_info's ARENA), its ranking, the match cost; the
		// reward asked for before its time gets the code's toast.
		[Fact]
		public void TheArenaShowsTheRecordAndRefusesAnEarlyReward()
		{
			string output = Session.Play("tester",
				"call MenuController.setArenaLeagueLayer", "frames 10",
				"show Camera/03_02_Arena",
				"call ArenaMainController.receiveReward",
				"show Camera/Message_Toast(Clone)/PopUp/Label");

			Assert.Contains("arenaBattleRecordLabel  [UILabel text=\"5승 2패\"]", output);
			Assert.Contains("rankLabel  [UILabel text=\"30 위 (15%)\"]", output);
			Assert.Contains("arenaBestRankLabel  [UILabel text=\"8 위\"]", output);
			Assert.Contains("arenaRewardRemainText  [UILabel text=\"59분 남음\"]", output);
			Assert.Contains("Label  [UILabel text=\"아직 보상 받을 수 없습니다.\"]", output);
			Assert.DoesNotMatch(ArenaScripts, output);
		}
	}
}
