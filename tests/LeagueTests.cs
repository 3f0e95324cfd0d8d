using Xunit;

namespace Tests
{
	// League, from the lobby's league button, with the server stand-in's league data.
	public class LeagueTests
	{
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

			// Searching from the layer's own header keeps labels of the same name elsewhere in the
			// output, such as costLabel or leagueNameLabel, from matching.
			string layer = output.Substring(output.IndexOf("03_Plunder  [LeagueInitController]"));
			Assert.Contains("leagueNameLabel  [UILabel text=\"Bronze\"]", layer);
			Assert.Contains("leaguePointRangeLabel  [UILabel text=\"0 - 999\"]", layer);
			Assert.Contains("rankLabel  [UILabel text=\"12 위 (8%)\"]", layer);
			Assert.Contains("continueVictoryLabel  [UILabel text=\"3\"]", layer);
			Assert.Contains("continueGoldLabel  [UILabel text=\"+300\"]", layer);
			Assert.Contains("costTypeSprite  [UISprite spriteName=\"Icon_Money_LeagueTicket\"]", layer);
			Assert.Contains("costLabel  [UILabel text=\"100\"]", layer);
			// the reward's countdown: user_resource/reset_time's LEAGUE row, 10 h 30 min after its NOW_TIME
			Assert.Matches("leagueRewardRemainText  \\[UILabel text=\"10시간 (29|30)분 남음\"\\]", layer);
			// The list is cut from the grid on. This way 1000 - 1999 must belong to a listed
			// league, not to the user's own Bronze range.
			string list = output.Substring(output.IndexOf("gridSlot  [UIGrid]"));
			// [\s\S]* spans line breaks, so this checks only the order, highest first, whatever
			// lies between.
			Assert.Matches("LEAGUE_INFO3[\\s\\S]*LEAGUE_INFO2[\\s\\S]*LEAGUE_INFO1", list);
			Assert.Contains("leaguePointRangeLabel  [UILabel text=\"1000 - 1999\"]", list);
			// Any trace line "at" a type whose name starts with League, A.EU or A.PW fails the
			// test.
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

			// The three lists stand in the output as MyRanking, WorldRanking, BuddyRanking. Each
			// later cut is taken from the earlier string before that string is trimmed, so the
			// trims come last.
			string mine = output.Substring(output.IndexOf("MyRanking (inactive)  [LeagueRankingController"));
			string world = mine.Substring(mine.IndexOf("WorldRanking (inactive)"));
			string friends = world.Substring(world.IndexOf("BuddyRanking  [LeagueFrRankingController"));
			mine = mine.Substring(0, mine.IndexOf("WorldRanking (inactive)"));
			world = world.Substring(0, world.IndexOf("BuddyRanking"));
			// The 400 characters keep the check to this slot's own button layers. Without the
			// limit, the following slots' inactive layers would also count.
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
			// A name followed directly by the line end is an active revengeBtnLayer. The \r is
			// stripped so the check holds with either line ending.
			Assert.DoesNotContain("revengeBtnLayer\n", attack.Replace("\r", ""));
			// The cut runs from slot 01 up to slot 02, so slot 02's inactive layer is not seen
			// here.
			string rival = defence.Substring(defence.IndexOf("Slot_League_User_01"), defence.IndexOf("Slot_League_User_02") - defence.IndexOf("Slot_League_User_01"));
			Assert.Contains("rewardGold  [UILabel text=\"-120\"]", rival);
			Assert.DoesNotContain("revengeBtnLayer (inactive)", rival);
			// Slot 02 hides its revenge button: by the rule above, it was either a defence won or
			// one already avenged.
			Assert.Contains("revengeBtnLayer (inactive)", defence.Substring(defence.IndexOf("Slot_League_User_02")));
			string popup = output.Substring(output.IndexOf("Popup_LeagueInfo  [PopupLeagueInfoController]"));
			Assert.Contains("userNameLabel  [UILabel text=\"rival\"]", popup);
			// the log's level, points and league
			Assert.Contains("accountLevelLabel  [UILabel text=\"7\"]\n  leaguePointLabel  [UILabel text=\"12\"]\n  leagueImgSprite  [UISprite spriteName=\"league_01\"]", popup.Replace("\r", ""));
			Assert.DoesNotMatch("at (League|A\\.EU|A\\.PW)\\w*\\.", output);
		}
	

		// A league battle: back from the team layer the opponent layer opens; the search (battle/find_opponent) shows the
		// opponent, the defence team of unit/defence_unit_list in its positions (1 and 3, the others empty), the reward of
		// battle/league_reward and the opponent's camp; the start (battle/start_battle) goes through LoadingScene to the
		// league battle scene, whose info shows both users, starts the fight (the battle id of start_battle), and the two
		// defenders (levels 15 and 12) beat our team: the league's defeat screen (battle/league_defeat: the badges lost,
		// the opponent named, its button layers shown and sent delayDisplay, which LateDisplayController takes); its ok goes
		// back to the lobby.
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
				"call ResultDefeatLeagueController.ok", "frames 40",
				"show 00_Common/TopMenu/nicknameLabel");

			string team = output.Substring(output.IndexOf("OpponentInfo  [LeagueDefenceTeamController]"));
			Assert.Contains("userName  [UILabel text=\"Mordred\"]", team);
			Assert.Contains("rewardGold  [UILabel text=\"180\"]", team);
			Assert.Contains("targetBaseCampName  [UILabel text=\"Forest Camp\"]", team);
			// Each slot is cut up to the next one, so slot 2's inactive unitLayer is told apart
			// from slot 1's. The defenders stand in positions 1 and 3.
			string slot1 = team.Substring(team.IndexOf("Unit_Slot_1"), team.IndexOf("Unit_Slot_2") - team.IndexOf("Unit_Slot_1"));
			string slot2 = team.Substring(team.IndexOf("Unit_Slot_2"), team.IndexOf("Unit_Slot_3") - team.IndexOf("Unit_Slot_2"));
			Assert.Contains("jobLabel  [UILabel text=\"Knight\"]", slot1);
			Assert.Contains("unitLayer (inactive)", slot2);
			string info = output.Substring(output.IndexOf("LeagueBattle  [LeagueBattleSceneController]"));
			Assert.Contains("attackUserNameLabel  [UILabel text=\"tester\"]", info);
			Assert.Contains("defenceUserNameLabel  [UILabel text=\"Mordred\"]", info);
			string result = output.Substring(output.IndexOf("Result_Defeat_League(Clone)  [ResultDefeatLeagueController]"));
			Assert.Contains("DefenceUserLabel  [UILabel text=\"Mordred 님의 방어팀에게 졌습니다\"]", result);
			Assert.Contains("label  [UILabel text=\"-15\"]", result);
			Assert.Contains("RewardBuddy (inactive)", result);
			// The leading newline and two spaces pin the BtnLayer that is a direct child of the
			// result screen. This keeps VisitBtnLayer and other nested layers from matching.
			Assert.Contains("\n  BtnLayer  [LateDisplayController]", result.Replace("\r", ""));
			Assert.Contains("VisitBtnLayer  [LateDisplayController]", result);
			// Unity's SendMessage logs "has no receiver" when no component takes delayDisplay. Its
			// absence shows that the LateDisplayController layers received it.
			Assert.DoesNotContain("delayDisplay has no receiver", output);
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
			// The refused start never loaded the scene, so showing LeagueBattle thirty frames on
			// reports no object.
			Assert.Contains("no object LeagueBattle", output);
		}
		// The defence team is set from the league: its team button (setTeamLayerFromLeague) opens the team, whose position
		// change (unit/change/attack_position) is read again (unit/attacklist: champion's Archer now first); back
		// (setBack) in the league's opponent layer, the search and the fight: the opponent's two level 1 defenders fall,
		// the league's victory screen (battle/league_victory): the grade by our units left (all four: Grade4, the
		// opponent named), the gold, badges, continuous victories and their bonus; its ok goes back to the lobby.
		[Fact]
		public void TheTeamSetFromTheLeagueWinsALeagueBattle()
		{
			string output = Session.Play("champion",
				"call MenuController.setLeagueLayer", "frames 10",
				"call MenuController.setTeamLayerFromLeague", "frames 10",
				"call Camera/04_Team/01_List/00_Unit_All_New/UnitGrid/RANK_00_0009_0995_000001_101/UnitCardController.showHeroInfo", "frames 5",
				"call UnitInfoController.setTeamPositionChangeMode",
				"call Camera/04_Team/02_Attack/Member_2/Card/TeamUnitCardController.selectMember", "frames 10",
				"show Camera/04_Team/02_Attack/Member_1",
				"call MenuController.setBack", "frames 10",
				"call LeagueDefenceTeamController.setFindOpponent", "frames 20",
				"call LeagueDefenceTeamController.BattleStart", "frames 30",
				"call LeagueBattleSceneController.setLeagueInfo",
				"until Result_Victory_League(Clone)   BtnLayer\n", "frames 90",
				"show Result_Victory_League(Clone)",
				"call ResultVictoryLeagueController.ok", "frames 40",
				"show 00_Common/TopMenu/nicknameLabel");

			// Member_1 is searched from its header on. After the position change, champion's
			// Archer stands first.
			Assert.Contains("nameLabel  [UILabel text=\"Archer\"]", output.Substring(output.IndexOf("Member_1  [TeamUnitController]")));
			string result = output.Substring(output.IndexOf("Result_Victory_League(Clone)  [ResultVictoryLeagueController]"));
			Assert.Contains("Grade4  [UILabel text=\"Mordred 님의 방어팀을 완벽하게 이겼습니다\"]", result);
			Assert.Contains("Grade1 (inactive)", result);
			// The spinner's own label stays empty and the number sits in its child label on the
			// next line. The pattern therefore spans that line break once \r is removed.
			Assert.Matches("Gold  \\[UILabel text=\"\"; NumberSpinner\\]\\n +label  \\[UILabel text=\"180\"\\]", result.Replace("\r", ""));
			Assert.Matches("Badge  \\[UILabel text=\"\"; NumberSpinner\\]\\n +label  \\[UILabel text=\"25\"\\]", result.Replace("\r", ""));
			Assert.Matches("BonusGold  \\[UILabel text=\"\"; NumberSpinner\\]\\n +label  \\[UILabel text=\"50\"\\]", result.Replace("\r", ""));
			// Worldmap must load after the victory screen appears, which shows its ok returned to
			// the lobby rather than counting the load at log-in.
			Assert.Contains("scene Worldmap", output.Substring(output.IndexOf("Result_Victory_League(Clone)  [")));
			Assert.DoesNotMatch("at (League|Result|A\\.EU|A\\.PW|BattleScript)\\w*\\.", output);
		}

		// The season reward on the league layer: the league button shows it and its Start lists league/league_reward (loaded
		// with the league data at the log-in), five a column, each slot showing the icon of its reward's type (the hero's
		// sprite of the hero table) and its range.
		[Fact]
		public void TheSeasonRewardListsTheLeaguesRewards()
		{
			string output = Session.Play("tester",
				"call MenuController.setLeagueLayer", "frames 10",
				"show Camera/03_Plunder/LeagueReward");

			// The left column is cut from its grid's header up to RightSlotGrid.
			string left = output.Substring(output.IndexOf("LeftSlotGrid  [UIGrid]"), output.IndexOf("RightSlotGrid") - output.IndexOf("LeftSlotGrid  [UIGrid]"));
			string right = output.Substring(output.IndexOf("RightSlotGrid"));
			// Five slots fill the left column, and REWARD_005 opens the right one.
			Assert.Equal(5, System.Text.RegularExpressions.Regex.Matches(left, "REWARD_00\\d  \\[LeagueRewardSlotController\\]").Count);
			Assert.Contains("REWARD_005  [LeagueRewardSlotController]", right);
			string hero = left.Substring(left.IndexOf("REWARD_001"), left.IndexOf("REWARD_002") - left.IndexOf("REWARD_001"));
			Assert.Contains("rewardRangeLabel  [UILabel text=\"2위 ~ 3위\"]", hero);
			Assert.Contains("heroSprite  [UISprite spriteName=\"hero_2_2\"]", hero);
			Assert.Contains("iconGem (inactive)", hero);
			// The hero reward shows the hero icon and hides the gem icon.
			Assert.DoesNotContain("iconHero (inactive)", hero);
			Assert.Contains("lTicketTextLabel  [UILabel text=\"리그 티켓 3\"]", right);
			Assert.DoesNotMatch("at (League|A\\.PW)\\w*\\.", output);
		}
	}
}
