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
	

		// A league battle: back from the team layer the opponent layer opens; the search (battle/find_opponent) shows the
		// opponent, the defence team of unit/defence_unit_list in its positions (1 and 3, the others empty), the reward of
		// battle/league_reward and the opponent's camp; the start (battle/start_battle) goes through LoadingScene to the
		// league battle scene, whose info shows both users, starts the fight (the battle id of start_battle), and the two
		// defenders (levels 15 and 12) beat our team: the league's defeat screen; back to the lobby.
		[Fact]
		public void ALeagueBattleIsFoughtAgainstTheOpponent()
		{
			string output = Session.Play("tester",
				"call MenuController.setLeagueLayer2", "frames 10",
				"call LeagueDefenceTeamController.setFindOpponent", "frames 20",
				"show Camera/03_Plunder/OpponentInfo",
				"call LeagueDefenceTeamController.BattleStart", "frames 30",
				"call LeagueBattleSceneController.setLeagueInfo", "frames 10",
				"show LeagueBattle",
				"frames 900",
				"show Result_Defeat_League(Clone)",
				// the league's result screens are not in yet: the battle info's world map button goes back to the lobby
				"call LeagueBattleInfoController.BTN_worldmap", "frames 40",
				"show 00_Common/TopMenu/nicknameLabel");

			string team = output.Substring(output.IndexOf("OpponentInfo  [LeagueDefenceTeamController]"));
			Assert.Contains("userName  [UILabel text=\"Mordred\"]", team);
			Assert.Contains("rewardGold  [UILabel text=\"180\"]", team);
			Assert.Contains("targetBaseCampName  [UILabel text=\"Forest Camp\"]", team);
			string slot1 = team.Substring(team.IndexOf("Unit_Slot_1"), team.IndexOf("Unit_Slot_2") - team.IndexOf("Unit_Slot_1"));
			string slot2 = team.Substring(team.IndexOf("Unit_Slot_2"), team.IndexOf("Unit_Slot_3") - team.IndexOf("Unit_Slot_2"));
			Assert.Contains("jobLabel  [UILabel text=\"Knight\"]", slot1);
			Assert.Contains("unitLayer (inactive)", slot2);
			string info = output.Substring(output.IndexOf("LeagueBattle  [LeagueBattleSceneController]"));
			Assert.Contains("attackUserNameLabel  [UILabel text=\"tester\"]", info);
			Assert.Contains("defenceUserNameLabel  [UILabel text=\"Mordred\"]", info);
			Assert.Contains("\nResult_Defeat_League(Clone)", output.Replace("\r", ""));
			Assert.Contains("nicknameLabel  [UILabel text=\"tester\"]", output);
			Assert.DoesNotMatch("at (League|A\\.EU|A\\.PW|BattleScript)\\w*\\.", output);
		}

		// Without a league ticket the start is refused with the code's toast, and the league battle scene is not opened.
		[Fact]
		public void ABattleWithoutALeagueTicketIsRefused()
		{
			string output = Session.Play("noticket",
				"call MenuController.setLeagueLayer2", "frames 10",
				"call LeagueDefenceTeamController.setFindOpponent", "frames 20",
				"call LeagueDefenceTeamController.BattleStart", "frames 2",
				"show Camera/Message_Toast(Clone)/PopUp/Label", "frames 30",
				"show LeagueBattle");

			Assert.Contains("Label  [UILabel text=\"리그 입장 티켓이 부족합니다.\"]", output);
			Assert.Contains("no object LeagueBattle", output);
		}
	}
}
