using Xunit;

namespace Tests
{
	// Friends, helpers, chat and guild, from the log-in through the lobby.
	public class SocialTests
	{
		/// <summary>
		/// These are whole "show" commands, passed to Play as lines of their own.
		/// </summary>
		const string Toast = "show Camera/Message_Toast(Clone)/PopUp/Label";
		const string Message = "show 00_Common/messagePopup/messageLabel";

		[Fact]
		public void FriendsAreListedGiftedAcceptedAddedAndOneRefused()
		{
			string output = Session.Play("tester",
				"call MenuController.setBuddyLayer",
				"frames 30",
				"show Camera/08_Buddy/01_Buddy_List",
				"call FriendSlotController.giftTicket",
				"frames 30",
				Toast,
				"call FriendInviterSlotController.acceptFriend",
				"call MessageController.clickConfirm",
				"frames 30",
				Toast,
				"call FriendRecommendSlotController.requestFriend",
				"call MessageController.clickConfirm",
				"frames 30",
				Toast,
				"type Camera/08_Buddy/04_Buddy_Game_Recommend/userSearchInput Ed",
				"call FriendRecommendListController.searchUser",
				"frames 30",
				"show Camera/08_Buddy/04_Buddy_Game_Recommend",
				// a user found is refused: his friends are past the limit (data/tester/after/friend/search_invite_list)
				"call FriendRecommendSlotController.requestFriend",
				"call MessageController.clickConfirm",
				"frames 30",
				Toast,
				"show Camera/08_Buddy/04_Buddy_Game_Recommend/friendListGrid");
			// "xception" without its first letter matches both "Exception" and "exception"
			// wherever a trace is printed.
			Assert.DoesNotContain("xception", output);
			// The colour markup stays in the label's text, so it is part of the expected string.
			Assert.Contains("총 [FFFF6B]2[-]명의 친구가 있습니다. (최대 50명)", output);
			Assert.Contains("friendNameLabel  [UILabel text=\"Arthur\"]", output);
			Assert.Contains("friendNameLabel  [UILabel text=\"Brienne\"]", output);
			Assert.Contains("선물 전송을 완료하였습니다.", output);
			// The search "Ed" finds two users, Eddard and Edda. The match below ties the refusal
			// to the grid shown right after it, whose slot is Edda's.
			Assert.Contains("2명의 친구가 검색되었습니다.", output);
			Assert.Contains("friendNameLabel  [UILabel text=\"Eddard\"]", output);
			Assert.Contains("친구 신청을 완료하였습니다.", output);
			Assert.Contains("친구 수락을 완료하였습니다.", output);
			// refused with the code's message; the refused user's slot stays in the list (an added one's is hidden)
			Assert.Matches("상대방이 더 이상 게임 친구를 맺을 수 없습니다. \\(최대 50명\\)\"\\]\\s+friendListGrid  \\[UIGrid\\]\\s+Slot_Recommend\\(Clone\\)  \\[FriendRecommendSlotController\\]\\s+accountLvLabel  \\[UILabel text=\"LV11\"\\]\\s+friendNameLabel  \\[UILabel text=\"Edda\"\\]", output);
		}

		// A friend slot's visit goes through the loading scene to the friend's world (WORLDMAP_BUDDY), whose lobby shows
		// the friend, the guild and the friend battle's entry; its way back leads to the lobby
		[Fact]
		public void AFriendsLobbyShowsTheFriendAndTheGuild()
		{
			string output = Session.Play("tester",
				"call MenuController.setBuddyLayer",
				"frames 30",
				"call FriendSlotController.visitFriendLobby",
				"frames 40",
				"show Camera/01_Lobby",
				"call BuddyLobbyController.battleFriend",
				"show 00_Common/Popup_LeagueInfo",
				"call WorldSceneController.returnToWorld",
				"frames 30",
				// Arthur's slot released, the list's next friend, Brienne, visited: her own lobby (the answers chosen by her USER_SEQ)
				"call MenuController.setBuddyLayer",
				"frames 30",
				"call FriendSlotController.releaseFriend",
				"call MessageController.clickConfirm",
				"frames 30",
				"call FriendSlotController.visitFriendLobby",
				"frames 40",
				"show Camera/01_Lobby");
			Assert.DoesNotContain("xception", output);
			// The last visit's scene line marks where Brienne's part of the output starts.
			string brienne = output.Substring(output.LastIndexOf("scene WORLDMAP_BUDDY"));
			Assert.Contains("nameLabel  [UILabel text=\"Brienne\"]", brienne);
			Assert.Contains("rankingLabel  [UILabel text=\"41위\"]", brienne);
			Assert.Contains("GuildNameLabel  [UILabel text=\"Stormwatch\"]", brienne);
			Assert.Contains("LvNameLabel  [UILabel text=\"[FBF467]LV11[-] Archer\"]", brienne);
			// Arthur's asserts run only on the part before, so Brienne's lobby can't satisfy them.
			output = output.Substring(0, output.Length - brienne.Length);
			// Only whitespace between the two scene lines means the loading scene directly
			// precedes the friend's world.
			Assert.Matches("scene LoadingScene\\s+scene WORLDMAP_BUDDY", output);
			Assert.Contains("nameLabel  [UILabel text=\"Arthur\"]", output);
			Assert.Contains("leagueNameLabel  [UILabel text=\"Bronze\"]", output);
			Assert.Contains("rankingLabel  [UILabel text=\"27위\"]", output);
			Assert.Contains("GuildNameLabel  [UILabel text=\"Lionheart\"]", output);
			Assert.Contains("FPTDoneButton (inactive)", output);
			// the friend battle's entry: the opponent's popup
			Assert.Contains("Popup_LeagueInfo  [PopupLeagueInfoController]", output);
			// The two-space indents below make level, points and league siblings, in that order.
			// In the last match, [\s\S]* crosses lines, so the way back's loading and lobby must
			// come after Arthur's popup.
			Assert.Contains("userNameLabel  [UILabel text=\"Arthur\"]", output);
			// his level, points and league (friend/relation)
			Assert.Contains("accountLevelLabel  [UILabel text=\"12\"]\n  leaguePointLabel  [UILabel text=\"1,500\"]\n  leagueImgSprite  [UISprite spriteName=\"league_01\"]", output.Replace("\r", ""));
			// back: through the loading scene to the lobby
			Assert.Matches("userNameLabel  \\[UILabel text=\"Arthur\"\\][\\s\\S]*scene LoadingScene\\s+scene Worldmap", output);
		}

		// A helper for a stage: the stage info popup's friend button shows its helper choice (the friends' heroes of
		// unit/friend_unit_list, the legend); Arthur's Knight chosen shows on the popup; the sidekick tab (unit/sidekick_unit_list,
		// 100 gold each): Cedric's Archer chosen, paid for at the start (stage/sidekick_reward), joins the battle as a third hero
		[Fact]
		public void AHelperIsChosenForAStageFromItsInfoPopup()
		{
			const string Popup = "Camera/02_01_Adventure/Popup_StageInfo";
			const string Slot = Popup + "/buddyLayer/HelperFriend/slotGrid/FRIEND_SLOT_0000";
			const string Sidekick = Popup + "/buddyLayer/HelperSidekick/slotGrid/FRIEND_SLOT_0000";
			string output = Session.Play("tester",
				"call MenuController.setAdventureLayer",
				"call MenuController.setStage 1",
				"frames 40",
				"call MenuController.setStage 1",
				"frames 40",
				"call StageInfoController.StartBattleBuddy",
				"frames 30",
				"show " + Popup + "/buddyLayer",
				"click " + Slot,
				"call " + Slot + "/HelperSlotController.click",
				"show " + Popup + "/buddyTextLabel",
				"call StageInfoController.getSideKick",
				"frames 30",
				"show " + Popup + "/buddyLayer/HelperSidekick",
				"click " + Sidekick,
				"call " + Sidekick + "/HelperSlotController.click",
				"show " + Popup + "/buddyTextLabel",
				"call StageInfoController.StartBattle",
				"frames 30",
				"show Battle");
			Assert.DoesNotContain("xception", output);
			Assert.Contains("helperNameLabel  [UILabel text=\"Arthur\"]", output);
			Assert.Contains("levelLabel  [UILabel text=\"LV15 [FFFFFF]Knight[-]\"]", output);
			// [^>]* may cross lines; it ties Brienne's name to the availableLayer shown inactive
			// with disableLayer active after it.
			Assert.Contains("LvNameLabel  [UILabel text=\"LV30 [FFFFFF]Knight[-]\"]", output);
			// Brienne's hero helped today: its slot is disabled
			Assert.Matches("helperNameLabel  \\[UILabel text=\"Brienne\"\\][^>]*availableLayer \\(inactive\\)\\s+disableLayer\\s", output);
			Assert.Contains("buddyTextLabel  [UILabel text=\"Arthur\"]", output);
			Assert.Contains("CostGoldLabel  [UILabel text=\"100\"]", output);
			// In the match below, each teamN needs a line under it, and team1 recurring starts the
			// enemies, so team3 is the helper beside our two heroes.
			Assert.Contains("buddyTextLabel  [UILabel text=\"Cedric\"]", output);
			// the battle: our two heroes and the helper on the left, then the enemies
			Assert.Matches("Battle  \\[BattleScript\\](\\s+arena\\w+Result)*\\s+healthSlider\\s+team1\\s+\\S.*\\s+team2\\s+\\S.*\\s+team3\\s+\\S.*\\s+team1", output);
		}

		[Fact]
		public void ChatMessagesComeBackOnTheJoinedChannel()
		{
			// The first OnMessageDone runs before anything is typed; that empty message must add
			// no line, so exactly two MSG lines start with "tester▶ ".
			string output = Session.Play("tester",
				"frames 100",
				"call ChatLayerController.BTN_onChattingLayer",
				"call WorldmapChattingController.setChannelChatting",
				"until ChattingManager/MessageGrid Enter Channel : KR-1",
				"call WorldmapChattingController.OnMessageDone",
				"type ChattingManager/MessageInput hello all",
				"call WorldmapChattingController.OnMessageDone",
				"until ChattingManager/MessageGrid tester▶ hello all",
				"call WorldmapChattingController.setChannel KR-2",
				"until ChattingManager/MessageGrid Enter Channel : KR-2",
				"type ChattingManager/MessageInput second channel",
				"call WorldmapChattingController.OnMessageDone",
				"until ChattingManager/MessageGrid tester▶ second channel",
				"frames 20",
				"show ChattingManager/MessageGrid",
				"show ChattingManager/Chatting_Popup");
			Assert.DoesNotContain("xception", output);
			Assert.Contains("MessageLabel  [UILabel text=\"tester▶ hello all\"]", output);
			Assert.Contains("[46B438]Enter Channel : KR-2[-]", output);
			Assert.Contains("MessageLabel  [UILabel text=\"tester▶ second channel\"]", output);
			// the empty message was not sent: the grid holds the two messages only ("tester▶ " alone would be the empty one)
			Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(output, "MSG_[0-9]+  \\[ChatMessageController\\]\\s+MessageLabel  \\[UILabel text=\"tester▶ ").Count);
			// The chat popup never shows as closed.
			Assert.DoesNotContain("Chatting_Popup (inactive)", output);
		}

		// A whisper: invitee's socket gets tester's boss room invitation (data/invitee/socket/push.json, a ROOM_INVITE);
		// the chat answers it received and asks; refused, the refusal goes back; accepted (a second log-in), the boss
		// info's invited room asks the socket for its room (ROOM_FIND): tester waiting there (server.json's rooms), and invitee.
		[Fact]
		public void ABossRoomInvitationWhisperedIsAnsweredRefusedAndAccepted()
		{
			// the whispers the game sends (NetworkManager's trace of each 'P' frame)
			System.Text.StringBuilder sent = new System.Text.StringBuilder();
			// Registered once for both sessions and never removed, so `sent` keeps growing and
			// `accepted` also holds the first session's frames. The lock is there because a
			// threaded callback may run on another thread than the test.
			UnityEngine.Application.RegisterLogCallbackThreaded(delegate(string message, string stackTrace, UnityEngine.LogType type)
			{
				if (message.StartsWith("socket send 'P'"))
					lock (sent)
						sent.AppendLine(message);
			});
			string refused = Session.Play("invitee",
				"until 00_Common/messagePopup/messageLabel 보스를",
				Message,
				"call MessageController.clickCancel");
			// Read before the second session, so `refused` holds only the first session's frames.
			refused += sent.ToString();
			string accepted = Session.Play("invitee",
				"until 00_Common/messagePopup/messageLabel 보스를",
				"call MessageController.clickConfirm",
				"until Camera/02_10_Boss/02_BossDungeonInfo/Popup_Invited invitee",
				"frames 200",
				"show Camera/02_10_Boss/02_BossDungeonInfo/Popup_Invited") + sent.ToString();
			Assert.Contains("tester님께서 [Red Dragon] 보스를 같이 잡고 싶어합니다.\n티켓 10장을 소모합니다. 합류하시겠습니까?", refused.Replace("\r", ""));
			Assert.Contains("socket send 'P': {\"from\":\"61\",\"to\":\"1\",\"message\":\"invitee\",\"type\":\"RECEIVED_ROOM_INVITE\"}", refused);
			Assert.Contains("\"type\":\"RECEIVED_ROOM_INVITE_REJECT\"}", refused);
			Assert.Contains("\"type\":\"RECEIVED_ROOM_INVITE_ENTER\"}", accepted);
			// Slot 0 is tester, waiting in the room; slot 1 is invitee.
			Assert.Matches("Popup_Invited  \\[BossInvitedFastRoomController\\]\\s+partyUsers0  \\[PartyUserController\\]\\s+BlankSlotLayer \\(inactive\\)\\s+WaitSlotLayer\\s+UserNameLabel  \\[UILabel text=\"tester\"\\]\\s+ImageTexture  \\[UITexture\\]\\s+partyUsers1  \\[PartyUserController\\]\\s+BlankSlotLayer \\(inactive\\)\\s+WaitSlotLayer\\s+UserNameLabel  \\[UILabel text=\"invitee\"\\]", accepted.Replace("\r", ""));
			Assert.DoesNotContain("방 정보를 받지 못했습니다.", accepted);
			Assert.DoesNotContain("xception", refused + accepted);
		}

		[Fact]
		public void WithoutAGuildOneIsFoundAppliedToAndMade()
		{
			// Three attempts at making a guild: with no name (500), with "Dragonfire of the North"
			// at 23 letters, past the 14 allowed in English (501), and with "Dragonfire" at 10,
			// which asks to confirm at 5,000 gold (502).
			string output = Session.Play("tester",
				"call GuildMainController.showGuildRanking",
				"frames 20",
				"type 10_Guild/04_Ranking/guildSearchInput Lion",
				"call GuildRankingController.searchGuild",
				"frames 30",
				"show 10_Guild/04_Ranking/Scroll/RankingGrid",
				"call GuildRankSlotController.selectGuildSlot",
				"frames 20",
				"call GuildRankingController.applyGuild",
				"call MessageController.clickConfirm",
				"frames 30",
				Message,
				"call GuildMainController.showMyGuild",
				"click 10_Guild/01_MyGuild/00_NoGuild/Emblem/2",
				"call NewGuildController.makeGuild",
				Message,
				"type 10_Guild/01_MyGuild/00_NoGuild/guildNameInput Dragonfire of the North",
				"call NewGuildController.makeGuild",
				Message,
				"type 10_Guild/01_MyGuild/00_NoGuild/guildNameInput Dragonfire",
				"call NewGuildController.makeGuild",
				Message,
				"call MessageController.clickConfirm",
				"frames 30",
				Message,
				"show 10_Guild/01_MyGuild/01_Enabled/GuildNameLabel",
				"show 10_Guild/Tab/00_Guild_Icon",
				"call GuildInvitedInfoController.rejectInvite",
				"call MessageController.clickConfirm",
				"frames 30",
				"show 10_Guild/Popup_InvitedGuild",
				"call GuildInvitedInfoController.acceptInvite",
				"call MessageController.clickConfirm",
				"frames 30",
				"show 10_Guild/Popup_InvitedGuild",
				"show 10_Guild/01_MyGuild/01_Enabled/NoticeLabel");
			Assert.DoesNotContain("xception", output);
			Assert.Contains("GuildNameLabel  [UILabel text=\"Lionheart\"]", output);
			Assert.Contains("GuildNameLabel  [UILabel text=\"Ravenholm\"]", output);
			Assert.Contains("길드 가입 신청을 완료했습니다.", output);
			Assert.Contains("길드 이름을 입력하세요.", output);
			Assert.Contains("길드 이름은 최대 한글 7자, 영어 14자까지 가능합니다.", output);
			Assert.Contains("5000골드를 사용하여 [Dragonfire] 길드를 생성하시겠습니까?", output);
			Assert.DoesNotContain("길드 생성 중 오류가 발생했습니다", output);
			// made: my guild shown (tester's after/guild/make_guild); accepted: Stormwatch (after/guild/accept_invite)
			Assert.Contains("GuildNameLabel  [UILabel text=\"Dragonfire\"]", output);
			// invitations received: the badge, one refused (Ravenholm's slot goes), one accepted (the popup closes)
			Assert.Contains("00_Guild_Icon  [GuildIconController]\n  EmblemSprite  [UISprite spriteName=\"GuildEmblem_00\"]\n  NewIconLayer\n", output.Replace("\r", ""));
			// After the reject, one invitation slot is left.
			Assert.Contains("Popup_InvitedGuild  [GuildInvitedListController]\n  GuildGrid  [UIGrid]\n    Slot_Invited(Clone)  [GuildInvitedInfoController]\n      EmblemSprite  [UISprite spriteName=\"GuildEmblem_1\"]", output.Replace("\r", ""));
			// Once accepted, the invitation popup closes.
			Assert.Contains("Popup_InvitedGuild (inactive)", output);
			Assert.Contains("NoticeLabel  [UILabel text=\"Welcome to Stormwatch\"]", output);
		}

		[Fact]
		public void AGuildMasterSeesTheGuildDonatesLevelsASkillAndAccepts()
		{
			string output = Session.Play("guildmaster",
				"show 10_Guild/01_MyGuild/01_Enabled",
				"call MyGuildPointController.DonateGold",
				Message,
				"call MessageController.clickConfirm",
				"frames 30",
				"show 10_Guild/01_MyGuild/01_Enabled/GuildPointLabel",
				"show 10_Guild/01_MyGuild/01_Enabled/DonationDailyLabel",
				"call GuildSkillButtonController.showGuildSkill3",
				"call GuildSkillController.levelUpGuildSkill",
				"call MessageController.clickConfirm",
				"frames 30",
				"show 10_Guild/Popup_GuildSkill",
				"call GuildMainController.showMyGuildMemberList",
				"frames 30",
				"show 10_Guild/Popup_MyMember",
				"call GuildRequestController.acceptApply",
				"call MessageController.clickConfirm",
				"frames 30",
				Message,
				"call MessageController.clickConfirm",
				"frames 30",
				"show 10_Guild/Popup_MyMember/MemberCntLabel",
				"show 00_Common/TopMenu/goldLabel");
			Assert.DoesNotContain("xception", output);
			Assert.Contains("GuildNameLabel  [UILabel text=\"Lionheart\"]", output);
			// The guild starts with three members, so accepting Cedric gives the 4/50 asserted at
			// 555.
			Assert.Contains("길드원(3 / 50)", output);
			Assert.Contains("UserDescriptionLabel  [UILabel text=\"길드 마스터\"]", output);
			Assert.Contains("5,000골드를 기부하시겠습니까?", output);
			Assert.Contains("guildSkillLevel  [UILabel text=\"2\"]", output);
			Assert.Contains("remainPoint  [UILabel text=\"(1)\"]", output);
			Assert.Contains("UserNameLabel  [UILabel text=\"Brienne\"]", output);
			Assert.Contains("UserNameLabel  [UILabel text=\"Cedric\"]", output);
			Assert.Contains("[Cedric]님의 길드 가입을 허용했습니다.", output);
			// the screens the code reloads show the state after each (guildmaster's after/guild/…): the guild's points and
			// the master's donation, the gold spent, Cedric a member
			Assert.Contains("GuildPointLabel  [UILabel text=\"1위 (9810점)\"]", output);
			Assert.Contains("DonationDailyLabel  [UILabel text=\"20/100\"]", output);
			Assert.Contains("label  [UILabel text=\"195000\"]", output);
			Assert.Contains("MemberCntLabel  [UILabel text=\"4/50\"]", output);
		}
	

		[Fact]
		public void AGuildMasterInvitesRejectsBansTransfersQuitsAndDeletes()
		{
			string output = Session.Play("guildmaster",
				"call MyGuildPointController.showInviteFriendList",
				"frames 30",
				"show 10_Guild/03_InviteFriend",
				"call GuildInviteFriendSlotController.inviteGuild",
				Message,
				"call MessageController.clickConfirm",
				"frames 30",
				"call MyGuildPointController.showInviteRequestList",
				"frames 40",
				"show 10_Guild/Popup_InviteRequest",
				"call GuildMainController.showMyGuildMemberList",
				"frames 30",
				"call GuildRequestController.rejectApply",
				"call MessageController.clickConfirm",
				"frames 30",
				Message,
				"call MessageController.clickConfirm",
				"frames 30",
				"show 10_Guild/Popup_MyMember/RequestCntLabel",
				"call GuildMemberController.banMember",
				"call MessageController.clickConfirm",
				"frames 30",
				Message,
				"call MessageController.clickConfirm",
				"frames 30",
				"show 10_Guild/Popup_MyMember/MemberCntLabel",
				"call GuildTransferMemberController.transferMaster",
				"call MessageController.clickConfirm",
				"frames 30",
				Message,
				"call MessageController.clickConfirm",
				"frames 30",
				"show 10_Guild/01_MyGuild/01_Enabled/MasterNameLabel",
				"call MyGuildPointController.quitMember",
				"call MessageController.clickConfirm",
				"frames 30",
				Message,
				"call MessageController.clickConfirm",
				"frames 30",
				"show 10_Guild/01_MyGuild/00_NoGuild",
				"call MyGuildPointController.deleteGuild",
				"call MessageController.clickConfirm",
				"frames 30",
				Message,
				"call MenuController.setBuddyLayer",
				"frames 30",
				"call FriendRecommendSlotController.requestFriend",
				"call MessageController.clickConfirm",
				"frames 30",
				Toast);
			Assert.DoesNotContain("xception", output);
			Assert.Contains("friendNameLabel  [UILabel text=\"Helga\"]", output);
			Assert.Contains("Helga님을 길드에 초대하시겠습니까?", output);
			Assert.Contains("InviteUserNameLabel  [UILabel text=\"초대 : Brienne\"]", output);
			// the invite requests' count is guildmaster's (guild/invite_req_cnt): the two listed
			Assert.Contains("RequestCntLabel  [UILabel text=\"2\"]", output);
			Assert.Contains("[Cedric]님의 길드 가입을 거절했습니다.", output);
			Assert.Contains("[Arthur]님을 길드에서 탈퇴 시켰습니다.", output);
			Assert.Contains("[Brienne]님이 길드 마스터가 되었습니다.", output);
			Assert.Contains("길드 탈퇴를 완료했습니다.", output);
			// each change's list or guild asked again (guildmaster's after/guild/…): Cedric's application gone, Arthur gone
			// (so the master passes to Brienne), Brienne the master, then no guild
			Assert.Contains("RequestCntLabel  [UILabel text=\"1/50\"]", output);
			// Cedric's application rejected leaves one. The 3 members seen in the test above, less
			// the banned Arthur, leave 2.
			Assert.Contains("MemberCntLabel  [UILabel text=\"2/50\"]", output);
			Assert.Contains("MasterNameLabel  [UILabel text=\"마스터 : Brienne\"]", output);
			Assert.Contains("00_NoGuild  [NewGuildController]", output);
			Assert.Contains("길드 삭제를 완료했습니다.", output);
			// a friend past the limit is refused with the code's message
			Assert.Contains("더 이상 게임 친구를 맺을 수 없습니다. (최대 50명)", output);
		}

		// The mastership passed on to the first member listed, Arthur (guild_user_seq 11): the guild asked again names him
		// (after/guild/transfer_master.11/), not Brienne (the test above, after Arthur's ban)
		[Fact]
		public void AGuildMasterPassesTheMastershipToTheMemberChosen()
		{
			// A session of its own, with no ban before the transfer, so the first member listed is
			// still Arthur.
			string output = Session.Play("guildmaster",
				"call GuildMainController.showMyGuildMemberList",
				"frames 30",
				"call GuildTransferMemberController.transferMaster",
				"call MessageController.clickConfirm",
				"frames 30",
				Message,
				"call MessageController.clickConfirm",
				"frames 30",
				"show 10_Guild/01_MyGuild/01_Enabled/MasterNameLabel");
			Assert.Contains("[Arthur]님이 길드 마스터가 되었습니다.", output);
			Assert.Contains("MasterNameLabel  [UILabel text=\"마스터 : Arthur\"]", output);
		}
	}
}
