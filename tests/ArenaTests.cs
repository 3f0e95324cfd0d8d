using System.Collections.Generic;
using Xunit;

namespace Tests
{
	// Arena, realtime PVP, boss raid rooms and their results, from the lobby's menu buttons.
	public class ArenaTests
	{
		// an exception thrown in the area's scripts
		const string ArenaScripts = "at (Arena|CheckSelectMatch|RealTime|Boss|Raid|Room|Party|Defence|NewBoss|Result)\\w*\\.";

		// The arena layer: the user's arena record (league/user_league_info's ARENA), its ranking, the match cost; the
		// reward asked for before its time gets the code's toast.
		[Fact]
		public void TheArenaShowsTheRecordAndRefusesAnEarlyReward()
		{
			// The toast is shown right after receiveReward, so the label checked below is that
			// call's answer. The ArenaPVP show comes last, for the match select's icons.
			string output = Session.Play("tester",
				"call MenuController.setArenaLeagueLayer", "frames 10",
				"show Camera/03_02_Arena",
				"call ArenaMainController.receiveReward",
				"show Camera/Message_Toast(Clone)/PopUp/Label",
				"call MenuController.setArenaPVPLayer", "show Camera/03_03_ArenaPVP");

			// The labels come from tester's arena record as the server answers it. The Korean
			// texts are the code's own wording and must match exactly, spaces included.
			Assert.Contains("arenaBattleRecordLabel  [UILabel text=\"4승 3패\"]", output);
			Assert.Contains("rankLabel  [UILabel text=\"30 위 (20%)\"]", output);
			Assert.Contains("arenaBestRankLabel  [UILabel text=\"8 위\"]", output);
			// 59 minutes are still left on the reward, which is why receiveReward is refused with
			// the toast checked next.
			Assert.Contains("arenaRewardRemainText  [UILabel text=\"59분 남음\"]", output);
			Assert.Contains("Label  [UILabel text=\"아직 보상 받을 수 없습니다.\"]", output);
			// the match select: no league open condition in the table, the arena reward not ready yet: no new icon
			Assert.Matches("League\\s+NewIcon \\(inactive\\)\\s+Arena\\s+NewIcon \\(inactive\\)", output);
			// Any stack trace line from one of the area's scripts fails the test, even when every
			// label was right.
			Assert.DoesNotMatch(ArenaScripts, output);
		}

		// The match select's new icons as raider (the league opened at level 3, the arena reward ready), then the badge
		// market (setShopLayer(BADGE): the league layer's BadgeShop): the BADGE market's two heroes for boss badges; the
		// first bought with none gets the code's toast.
		[Fact]
		public void TheMatchSelectShowsNewIconsAndTheBadgeMarketOpens()
		{
			// Unlike tester, raider has the league open and the arena reward ready. The BADGE
			// market is reached from the league layer, so setLeagueLayer comes before
			// setShopLayer.
			string output = Session.Play("raider",
				"call MenuController.setArenaLeagueLayer", "frames 10",
				"call MenuController.setArenaPVPLayer", "show Camera/03_03_ArenaPVP",
				"call MenuController.setLeagueLayer", "frames 10",
				"call MenuController.setShopLayer BADGE", "frames 10",
				"show Camera/03_Plunder/BadgeShop",
				"call Camera/03_Plunder/BadgeShop/Panel/ProductGrid/ProductSlotPrefab(Clone)/MarketProductSlotController.selectProduct",
				"call Camera/03_Plunder/BadgeShop/BadgeBuyPopup/MarketPopupController.buyProduct",
				"call MessageController.clickConfirm", "frames 20",
				"show Camera/Message_Toast(Clone)/PopUp/Label");

			// Each NewIcon is followed straight by a line break, with no "(inactive)", so both
			// icons are shown.
			Assert.Matches("League\\s+NewIcon\\n\\s+Arena\\s+NewIcon\\n", output);
			// Cut at the market's own line so labels earlier in the output cannot match. If the
			// market was never shown, IndexOf gives -1 and Substring throws, failing the test.
			string market = output.Substring(output.IndexOf("BadgeShop  [MarketController]"));
			// The order is checked too: Knight for 30 before Archer for 80, each name before its
			// cost, across any lines between.
			Assert.Matches("Label  \\[UILabel text=\"Knight\"\\][\\s\\S]+CostLabel  \\[UILabel text=\"30\"\\][\\s\\S]+Label  \\[UILabel text=\"Archer\"\\][\\s\\S]+CostLabel  \\[UILabel text=\"80\"\\]", market);
			Assert.Contains("Label  [UILabel text=\"보스훈장이 부족합니다.\"]", output);
			Assert.DoesNotMatch(ArenaScripts, output);
		}

		// The arena's start on a realtime room (champion, whose defence list is weak): the room of stage 1 on the socket
		// stand-in holds the other player (user 2, loser), so ROOM_INFO names two users, the owner starts (ROOM_START), the
		// other player's info (friend/get_target_info) becomes the opponent; the battle is won: battle/arena_victory's
		// honor, arena badges and continuous victories on the arena victory screen, whose ok goes back to the lobby.
		[Fact]
		public void ARealtimeRoomMatchesTheOtherPlayerAndTheArenaBattleIsWon()
		{
			// Only 3 frames in the room, since the other player is already there. The result
			// waited for is the victory screen's continuous victory count of 2.
			string output = PlayArenaBattle("champion", new string[0], 3, "Result_Victory_Arena(Clone)/ContinueVictory text=\"2\"",
				"show Result_Victory_Arena(Clone)",
				"call ResultVictoryArenaController.ok", "frames 40");

			// Without "(inactive)": the room's popup was open when shown after those 3 frames.
			Assert.Contains("WaitingPVP  [ArenaRealTimeController]", output);
			Assert.Contains("defenceUserNameLabel  [UILabel text=\"loser\"]", output);
			string result = output.Substring(output.IndexOf("Result_Victory_Arena(Clone)  [ResultVictoryArenaController]"));
			Assert.Contains("Grade4  [UILabel text=\"loser 님을 완벽하게 이겼습니다\"]", result);
			// The Honor label itself stays empty; the value, 12, is on the label under its
			// NumberSpinner.
			Assert.Matches("Honor  \\[UILabel text=\"\"; NumberSpinner\\]\\s+label  \\[UILabel text=\"12\"\\]", result);
			Assert.Matches("A_Badge  \\[UILabel text=\"\"; NumberSpinner\\]\\s+label  \\[UILabel text=\"3\"\\]", result);
			// The world map after the victory screen shows that its ok went back to the lobby.
			Assert.Contains("scene Worldmap", result);
			Assert.DoesNotMatch(ArenaScripts, output);
		}

		// A realtime room where no other player comes (loser is the one the room already names): its timer counts down
		// from A.BR.TIME_OUT, the room is left (ROOM_EXIT) and an arena opponent found (battle/find_arena_opponent,
		// Gawain); the battle is lost: battle/arena_defeat's honor and badges, the buttons shown late. Before, the room is
		// entered and left by hand (exitRoom: the popup closes, no battle starts). Without league
		// tickets (noticket) the start gets the code's toast.
		[Fact]
		public void AnEmptyRealtimeRoomIsLeftAndTheArenaBattleIsLost()
		{
			// The arena is started twice: in `before`, where the room is left by exitRoom, and
			// again by PlayArenaBattle. The 60 frames are spent in the second room.
			string output = PlayArenaBattle("loser",
				StartArena("frames 30", "call ArenaRealTimeController.exitRoom", "frames 10", "show Camera/03_02_Arena/WaitingPVP"), 60, "Result_Defeat_Arena(Clone) BtnLayer  [LateDisplayController]",
				"show Result_Defeat_Arena(Clone)");

			// From the show after exitRoom: the room's popup is closed.
			Assert.Contains("WaitingPVP (inactive)  [ArenaRealTimeController]", output);
			// From the show in the second room: a single digit from 5 to 9, so the countdown is
			// running and has not yet run out.
			Assert.Matches("WaitingPVP  \\[ArenaRealTimeController\\]\\s+waitTimeLabel  \\[UILabel text=\"[5-9]\"\\]", output);
			Assert.Contains("defenceUserNameLabel  [UILabel text=\"Gawain\"]", output);
			string result = output.Substring(output.IndexOf("Result_Defeat_Arena(Clone)  [ResultDefeatArenaController]"));
			Assert.Contains("DefenceUserLabel  [UILabel text=\"Gawain 님에게 졌습니다\"]", result);
			// Defeat takes honor away: the spun label shows -8.
			Assert.Matches("Honor\\s+label  \\[UILabel text=\"\"; NumberSpinner\\]\\s+label  \\[UILabel text=\"-8\"\\]", result);
			// PlayArenaBattle waits for the BtnLayer with its LateDisplayController, so the late
			// buttons are already in the screen shown.
			Assert.Contains("VisitBtnLayer  [LateDisplayController]", result);
			Assert.DoesNotMatch(ArenaScripts, output);

			// A separate session for noticket, which has no league tickets: only the start and its
			// toast.
			output = Session.Play("noticket", StartArena("frames 20", "show Camera/Message_Toast(Clone)/PopUp/Label"));
			Assert.Contains("Label  [UILabel text=\"아레나 입장 티켓이 부족합니다.\"]", output);
			Assert.DoesNotMatch(ArenaScripts, output);
		}

		// The arena's start from its layer (the skill point question confirmed), then the given commands
		static string[] StartArena(params string[] after)
		{
			// The arena is always started the same way. The league layer opens, 10 frames pass,
			// the start button is pressed, then the question it asks is confirmed.
			List<string> lines = new List<string> {
				"call MenuController.setArenaLeagueLayer", "frames 10",
				"call LeagueBattleStartController.BTN_startArena", "call MessageController.clickConfirm" };
			lines.AddRange(after);
			return lines.ToArray();
		}

		// The commands `before`, the arena's start, `wait` frames in the realtime room (shown), the battle scene (its opponent shown) fought until
		// `result` ("<path> <text>") shows, then the given commands
		static string PlayArenaBattle(string userId, string[] before, int wait, string result, params string[] after)
		{
			// `before` runs first, so a test can act in the arena ahead of the battle's own start.
			List<string> lines = new List<string>(before);
			// After the room's `wait` frames the battle scene is waited for. setLeagueInfo is
			// called before the opponent's name is shown. The fight then runs 900 frames before
			// `until` waits for `result`.
			lines.AddRange(StartArena("frames " + wait, "show Camera/03_02_Arena/WaitingPVP",
				"until LeagueBattle/Info [LeagueBattleInfoController]",
				"call LeagueBattleSceneController.setLeagueInfo", "frames 10",
				"show LeagueBattle/Info/defenceUserNameLabel",
				"frames 900", "until " + result));
			lines.AddRange(after);
			return Session.Play(userId, lines.ToArray());
		}

		// A boss raid room: made on the socket stand-in (its owner is told the room, ROOM_INFO fills the first party
		// slot), the online friends listed, one invited (the stand-in's RECEIVED_ROOM_INVITE: the code's toast), the raid
		// started (ROOM_START: stage/start_battle) and fought to the boss victory screen.
		[Fact]
		public void ABossRoomIsMadeAFriendInvitedAndTheRaidStarted()
		{
			// The `until` waits for the first party slot to be filled (its blank layer hidden)
			// before the invite popup is shown.
			string output = Session.Play("tester",
				"call MenuController.setBossLayer", "call BossMenuController.showBossInfo", "frames 20",
				"call BossDungeonStartController.InviteStartBattle", "frames 30",
				"until Camera/02_10_Boss/02_BossDungeonInfo/Popup_Invite BlankSlotLayer (inactive)",
				"show Camera/02_10_Boss/02_BossDungeonInfo/Popup_Invite",
				"call Camera/02_10_Boss/02_BossDungeonInfo/Popup_Invite/Panel/FriendGrid/FriendSlot(Clone)/FriendSlotController.inviteUser", "frames 20",
				"until Camera/Message_Toast(Clone)/PopUp/Label 초대 메시지",
				"show Camera/Message_Toast(Clone)/PopUp/Label",
				"call BossInviteRoomController.StartBattle", "frames 500",
				"until Result_DungeonBoss_Victory(Clone) BossBadgeLabel",
				"show Result_DungeonBoss_Victory(Clone)");

			string room = output.Substring(output.IndexOf("Popup_Invite  [BossInviteRoomController]"));
			// In the owner's slot the blank layer is hidden and WaitSlotLayer is shown, as the
			// line break right after it proves. The second slot is still blank.
			Assert.Matches("partyUsers0  \\[PartyUserController\\]\\s+BlankSlotLayer \\(inactive\\)\\s+WaitSlotLayer\\n", room);
			Assert.Matches("partyUsers1  \\[PartyUserController\\]\\s+BlankSlotLayer\\s+WaitSlotLayer \\(inactive\\)", room);
			Assert.Contains("friendNameLabel  [UILabel text=\"Arthur\"]", room);
			// The toast's text is matched exactly as the invite's answer gives it, name included.
			Assert.Contains("Label  [UILabel text=\"11님에게 초대 메시지를 전달했습니다.\"]", output);
			Assert.Contains("scene Battle", output);
			Assert.Contains("Result_DungeonBoss_Victory(Clone)  [ResultDungeonBossVictoryController]", output);
			Assert.Contains("BossBadgeLabel  [UILabel text=\"7\"]", output);
			Assert.DoesNotMatch(ArenaScripts, output);
		}

		// A stage's raid (as raider, who holds raid tickets): battle/raid_stage's experience, gold, main reward and two
		// bonus rewards on the raid result popup (the third bonus slot hidden); a stage not cleared with A+ is refused
		// with the code's toast.
		[Fact]
		public void AStageRaidShowsItsRewardsAndRefusesAStageNotClearedWithAPlus()
		{
			// Stage 1 is touched twice, the second touch opening its info popup, where the raid
			// starts. Stage 2, not cleared with A+, is then refused.
			string output = Session.Play("raider",
				"call MenuController.setAdventureLayer",
				"call MenuController.setStage 1", "frames 40", "call MenuController.setStage 1", "frames 40",
				"call StageInfoController.startRaid", "frames 30",
				"show Camera/02_01_Adventure",
				"call StageInfoController.closeStageInfoPopup", "frames 2",
				"call MenuController.setStage 2", "frames 40",
				"call StageInfoController.startRaid", "frames 2",
				"show Camera/Message_Toast(Clone)/PopUp/Label");

			string raid = output.Substring(output.IndexOf("Popup_RaidResult(Clone)  [RaidResultController]"));
			// The main reward is an item, not a resource: its resource layer is hidden and its
			// rank sprite shown.
			Assert.Matches("MainReward  \\[RaidRewardController\\]\\s+ResourceLayer \\(inactive\\)\\s+NotResourceLayer\\s+RankSprite  \\[UISprite spriteName=\"Icon_Stage_01\"\\]", raid);
			Assert.Contains("itemSprite  [UISprite spriteName=\"0102\"]", raid);
			// The line ends after ResourceLayer, so the second bonus is a resource reward that is
			// shown.
			Assert.Matches("Bonus2Reward  \\[RaidRewardController\\]\\s+ResourceLayer\\n", raid);
			Assert.Contains("ResourceLabel  [UILabel text=\"300\"]", raid);
			// Only two bonus rewards: the third slot is inactive.
			Assert.Contains("Bonus3Reward (inactive)", raid);
			Assert.Contains("AccountExpLabel  [UILabel text=\"40\"]", raid);
			Assert.Contains("GoldLabel  [UILabel text=\"600\"]", raid);
			Assert.Contains("Label  [UILabel text=\"모험을 A+로 클리어해야 소탕이 가능합니다.\"]", output);
			Assert.DoesNotMatch(ArenaScripts, output);
		}
	}
}
