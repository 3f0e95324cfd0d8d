using Xunit;

namespace Tests
{
	// League (issue 28), from the lobby's league button, with the server stand-in's league data.
	public class LeagueTests
	{
		// the code's messages are checked in Korean, whatever language an earlier test left set
		public LeagueTests()
		{
			UnityEngine.PlayerPrefs.SetString("LANG_TYPE", "ko");
			GameCore.Localizer.dict = null;
		}

		// The league layer shows the user's league (from the user's LEAGUE_IDX and resource/league_list), its point
		// range, the record and the continuous victories of league/user_league_info, the ticket as the search cost;
		// its second tab lists the leagues, the highest first.
		[Fact]
		public void TheLeagueLayerShowsTheUsersLeague()
		{
			string output = Session.Play("tester",
				"call MenuController.setLeagueLayer", "frames 20",
				"show Camera/03_Plunder",
				"call LeagueInitController.setMenu2", "frames 2",
				"show Camera/03_Plunder/02_League/gridSlot");

			string layer = output.Substring(output.IndexOf("03_Plunder  [LeagueInitController]"));
			Assert.Contains("leagueNameLabel  [UILabel text=\"Bronze\"]", layer);
			Assert.Contains("leaguePointRangeLabel  [UILabel text=\"0 - 999\"]", layer);
			Assert.Contains("rankLabel  [UILabel text=\"12 위 (8%)\"]", layer);
			Assert.Contains("continueVictoryLabel  [UILabel text=\"3\"]", layer);
			Assert.Contains("continueGoldLabel  [UILabel text=\"+300\"]", layer);
			Assert.Contains("costTypeSprite  [UISprite spriteName=\"Icon_Money_LeagueTicket\"]", layer);
			Assert.Contains("costLabel  [UILabel text=\"100\"]", layer);
			string list = output.Substring(output.IndexOf("gridSlot  [UIGrid]"));
			Assert.Matches("LEAGUE_INFO3[\\s\\S]*LEAGUE_INFO2[\\s\\S]*LEAGUE_INFO1", list);
			Assert.Contains("leaguePointRangeLabel  [UILabel text=\"1000 - 1999\"]", list);
			Assert.DoesNotMatch("at (League|A\\.EU|A\\.PW)\\w*\\.", output);
		}
	

		// The ranking tab's three lists: the opponents around the user (league/plunder_target_list: the buttons of each
		// slot from its log-in and shield, none on the user's own), the world's top (league/ranking_list) and the
		// friends (league/fr_ranking_list), each slot with its league's name from resource/league_list.
		[Fact]
		public void TheRankingsListTheirUsers()
		{
			string output = Session.Play("tester",
				"call MenuController.setLeagueLayer", "frames 20",
				"call LeagueContinueVictoryController.setMyRanking", "frames 10",
				"call LeagueContinueVictoryController.setWorldRanking", "frames 10",
				"call LeagueContinueVictoryController.setBuddyRanking", "frames 10",
				"show Camera/03_Plunder/01_Ranking");

			string mine = output.Substring(output.IndexOf("MyRanking (inactive)  [LeagueRankingController"));
			string world = mine.Substring(mine.IndexOf("WorldRanking (inactive)"));
			string friends = world.Substring(world.IndexOf("BuddyRanking  [LeagueFrRankingController"));
			mine = mine.Substring(0, mine.IndexOf("WorldRanking (inactive)"));
			world = world.Substring(0, world.IndexOf("BuddyRanking"));
			string mordred = mine.Substring(mine.IndexOf("Slot_League_User_00000000000000000011"), 400);
			Assert.Contains("userName  [UILabel text=\"Mordred\"]", mordred);
			Assert.DoesNotContain("attackBtnLayer (inactive)", mordred);
			Assert.Contains("onlineBtnLayer (inactive)", mordred);
			string kay = mine.Substring(mine.IndexOf("Slot_League_User_00000000000000000014"));
			Assert.DoesNotContain("shieldBtnLayer (inactive)", kay);
			Assert.Contains("attackBtnLayer (inactive)", kay);
			Assert.Matches("Gawain[\\s\\S]*Lancelot[\\s\\S]*Percival", world);
			Assert.Contains("leagueNameLabel  [UILabel text=\"Gold\"]", world);
			Assert.Matches("Arthur[\\s\\S]*tester[\\s\\S]*Brienne", friends);
			Assert.DoesNotMatch("at (League|A\\.EU|A\\.PW)\\w*\\.", output);
		}
	

		// The attack and defence logs (league/attack_log_list, league/defence_log_list): each battle's opponent, how long
		// ago, the gold and points won or lost summed from its BATTLE_LOG; only a defence lost and not yet avenged offers
		// revenge, whose popup shows that opponent.
		[Fact]
		public void TheLogsShowTheBattlesAndOfferRevenge()
		{
			string output = Session.Play("tester",
				"call MenuController.setLeagueLayer", "frames 20",
				"call LeagueInitController.setMenu3", "frames 10",
				"show Camera/03_Plunder/03_AttackLog",
				"call LeagueInitController.setMenu4", "frames 10",
				"show Camera/03_Plunder/04_DefenceLog",
				"call Camera/03_Plunder/04_DefenceLog/slotGrid/Slot_League_User_01/LeagueLogController.revenge", "frames 2",
				"show Camera/03_Plunder/Popup_LeagueInfo");

			string attack = output.Substring(output.IndexOf("03_AttackLog  [LeagueLogListController]"));
			string defence = attack.Substring(attack.IndexOf("04_DefenceLog  [LeagueLogListController]"));
			attack = attack.Substring(0, attack.IndexOf("04_DefenceLog"));
			Assert.Contains("userName  [UILabel text=\"Mordred\"]", attack);
			Assert.Contains("rewardGold  [UILabel text=\"+250\"]", attack);
			Assert.Contains("battleTime  [UILabel text=\"30분 전\"]", attack);
			Assert.DoesNotContain("revengeBtnLayer\n", attack.Replace("\r", ""));
			string rival = defence.Substring(defence.IndexOf("Slot_League_User_01"), defence.IndexOf("Slot_League_User_02") - defence.IndexOf("Slot_League_User_01"));
			Assert.Contains("rewardGold  [UILabel text=\"-120\"]", rival);
			Assert.DoesNotContain("revengeBtnLayer (inactive)", rival);
			Assert.Contains("revengeBtnLayer (inactive)", defence.Substring(defence.IndexOf("Slot_League_User_02")));
			Assert.Contains("userNameLabel  [UILabel text=\"rival\"]", output.Substring(output.IndexOf("Popup_LeagueInfo  [PopupLeagueInfoController]")));
			Assert.DoesNotMatch("at (League|A\\.EU|A\\.PW)\\w*\\.", output);
		}
	}
}
