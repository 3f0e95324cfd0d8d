using Xunit;

namespace Tests
{
	// Quests, daily missions, attendance, events and level rewards, from the log-in through the lobby's buttons.
	public class QuestTests
	{
		[Fact]
		public void TheQuestPopupShowsTheQuestRefusesTheRewardOfOneNotDoneAndAcceptsIt()
		{
			// GetReward comes before AcceptQuest, on a quest not done, so the refusal is seen
			// first.
			string output = Session.Play("tester",
				"call MainViewController.showQuestPopup",
				"call QuestPopupController.GetReward",
				"frames 10",
				"show 99_PopUp/Popup_Quest",
				"call QuestPopupController.AcceptQuest",
				"frames 20",
				"show 99_PopUp/Popup_Quest").Replace("\r", "");

			Assert.Contains("TitleLabel  [UILabel text=\"Call a Hero\"]", output);
			// The user's name is put into the quest's description.
			Assert.Contains("DescLabel  [UILabel text=\"tester, summon one hero.\"]", output);
			Assert.Contains("ResourceTypeSprite  [UISprite spriteName=\"Icon_Money_Crystal\"]", output);
			Assert.Contains("ResourceValueLabel  [UILabel text=\"50\"]", output);
			// the stand-in refuses the reward of a quest not done: the popup stays as it was
			Assert.Contains("Popup_Quest  [QuestPopupController]\n  NormalLayer\n  DoneLayer (inactive)\n", output);
			// Progress 0 of 1: the hero not summoned yet.
			Assert.Contains("ProgressInfoLabel  [UILabel text=\"(0/1)\"]", output);
			// accepted: the code closes the popup
			Assert.Contains("Popup_Quest (inactive)  [QuestPopupController]", output);
			Assert.DoesNotContain("xception", output);
		}

		[Fact]
		public void TheDoneQuestIsRewardedAndTheRewardWaitsInTheMailbox()
		{
			// mailer's quest is already done, and mailer starts with no message.
			string output = Session.Play("mailer",
				"call MainViewController.showQuestPopup",
				"show 99_PopUp/Popup_Quest/DoneDescLabel",
				"show 99_PopUp/Popup_Quest/ProgressInfoLabel",
				"show Camera/01_Lobby/01_TopRight/Buttons/01_Button_Mail/NewIcon",
				"call QuestPopupController.GetReward",
				"frames 20",
				"show Camera/01_Lobby/01_TopRight/Buttons/01_Button_Mail/NewIcon").Replace("\r", "");

			Assert.Contains("DoneDescLabel  [UILabel text=\"Stage 1 cleared.\"]", output);
			Assert.Contains("ProgressInfoLabel  [UILabel text=\"(1/1)\"]", output);
			// no message before, the quest's reward is a new one after
			int before = output.IndexOf("\nNewIcon (inactive)\n");
			Assert.True(before >= 0);
			// The search starts after the inactive badge, so only a badge lit after it counts.
			Assert.Contains("\nNewIcon\n", output.Substring(before));
		}

		[Fact]
		public void TheDailyMissionsAreListedOneRewardedThenAll()
		{
			string output = Session.Play("tester",
				"show 00_Common/Menu_Title/Anchor_TopRight/Panel/02_Button_Mission/NewIcon",
				"show Popup_Mission/List",
				"call AchievInfoController.getReward",
				"frames 20",
				"show Camera",
				"call AchievMainController.BTN_receiveAll",
				"show 00_Common/messagePopup/messageLabel",
				"call MessageController.clickConfirm",
				"frames 20",
				"show Popup_Mission/List").Replace("\r", "");

			// a mission whose reward waits lights the badge
			Assert.Contains("NewIcon\n", output);
			Assert.Contains("titleLabel  [UILabel text=\"Daily Login\"]", output);
			// The colour tag wraps the count done: 1 of 3.
			Assert.Contains("goalLabel  [UILabel text=\"[FEF668]1[-]/3\"]", output);
			Assert.Contains("doingStatusLabel  [UILabel text=\"진행중\"]", output);
			// The reward's 1000 is shown with a separator.
			Assert.Contains("ResourceValueLabel  [UILabel text=\"1,000\"]", output);
			// no next mission after the first: the code's toast
			Assert.Contains("Label  [UILabel text=\"업적을 완료했습니다.\"]", output);
			Assert.Contains("messageLabel  [UILabel text=\"모든 미션 보상을 받으시겠습니까?\"]", output);
			// the daily list asked again after the rewards (achievement/user_achievement, type DAILY_MISSION) holds the missions
			string after = output.Substring(output.LastIndexOf("List  [AchievListController]"));
			Assert.Contains("titleLabel  [UILabel text=\"Daily Login\"]", after);
			// "Adventurer" belongs to the achievements' tab, so the daily list must not hold it.
			Assert.DoesNotContain("Adventurer", after);
			Assert.DoesNotContain("xception", output);
		}

		[Fact]
		public void TheAchievementsAreListedOneRewardedThenAll()
		{
			// setTab1 opens the achievements' tab. The getReward call names the first slot by its
			// path, since each slot has its own AchievInfoController.
			string output = Session.Play("tester",
				"call AchievMainController.setTab1",
				"frames 20",
				"show Popup_Mission/AchievementList",
				"call Popup_Mission/AchievementList/slotGrid/UserAchievement_0000/AchievInfoController.getReward",
				"until Camera/Message_Toast(Clone)/PopUp/Label 다음 업적",
				"show Camera/Message_Toast(Clone)/PopUp/Label",
				"call AchievMainController.BTN_receiveAll",
				"show 00_Common/messagePopup/messageLabel",
				"call MessageController.clickConfirm",
				"until Popup_Mission/AchievementList 업적완료",
				"show Popup_Mission/AchievementList").Replace("\r", "");

			// the achievements' tab lists both: the first's reward waits, the second is under way
			Assert.Contains("titleLabel  [UILabel text=\"Adventurer\"]", output);
			Assert.Contains("titleLabel  [UILabel text=\"Adventurer II\"]", output);
			// The second achievement's progress: 6 of 10.
			Assert.Contains("goalLabel  [UILabel text=\"[FEF668]6[-]/10\"]", output);
			// the first rewarded: the code's toast names the next one
			Assert.Contains("Label  [UILabel text=\"다음 업적[Clear stage 10]을 진행합니다.\"]", output);
			// then all, once confirmed: the list, asked again, shows both done (the stand-in's answer after reward_all)
			Assert.Contains("messageLabel  [UILabel text=\"모든 미션 보상을 받으시겠습니까?\"]", output);
			// The six spaces are the layer's depth in the tree dump.
			Assert.Contains("      AchievDoneLayer\n", output);
			// each load shows just the list it was given: the last one its two, none of the earlier loads' slots
			Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(output.Substring(output.LastIndexOf("AchievementList  [")), "UserAchievement_").Count);
			Assert.DoesNotContain("xception", output);
		}

		[Fact]
		public void TheAttendanceShowsTodaysStamp()
		{
			// mailer's attendance holds one day received, one missed and today's ready.
			string output = Session.Play("mailer",
				"call MainViewController.showContinue7AttendPopup",
				"frames 20",
				"show 99_PopUp/Popup_ContinueAttend/AttendGrid",
				// the month's attendance comes from the log-in alone (LogCheckController, once the tutorial's dialogue
				// panel is hidden), active beside 00_Common
				"frames 60",
				"show Camera/ATTEND_NOTI_POP",
				// what the popup does a second after it is made (InvokeDelayed; after an earlier session in the same
				// process the delayed call does not come: called here as the delay would)
				"call ATTEND_NOTI_POP/AttendListController.todayCheck",
				"show ATTEND_NOTI_POP/attendGrid").Replace("\r", "");

			Assert.Contains("ATTEND_NOTI_POP  [AttendListController]\n", output);
			Assert.Contains("DAY_07", output);
			// day 1 received, day 2 missed, day 3 (today) ready to receive
			Assert.Contains("DescLabel  [UILabel text=\"Day 1: 1,000 gold\"]\n    OpenCostLabel  [UILabel text=\"10\"]\n    FailLayer (inactive)\n    ReceivableLayer (inactive)\n    ReceivedLayer\n", output);
			// An active FailLayer marks day 2 as missed.
			Assert.Contains("DescLabel  [UILabel text=\"Day 2: 2 tickets\"]\n    OpenCostLabel  [UILabel text=\"20\"]\n    FailLayer\n", output);
			// Today is ReceivableLayer, not yet received.
			Assert.Contains("DescLabel  [UILabel text=\"Day 3: 50 gems\"]\n    OpenCostLabel  [UILabel text=\"30\"]\n    FailLayer (inactive)\n    ReceivableLayer\n", output);
			// the month's attendance (the third day in a row): two days stamped, today's stamp played, the rest not yet
			Assert.Contains("DayLabel  [UILabel text=\"7\"]", output);
			// Today's stamp has its Animation; the earlier days' stamps are shown as marked.
			Assert.Contains("Label  [UILabel text=\"50\"]\n    Mark  [Animation]\n", output);
			// A day to come keeps its mark inactive.
			Assert.Contains("Label  [UILabel text=\"3,000\"]\n    Mark (inactive)\n", output);
		}

		[Fact]
		public void TheEventListShowsBothEventsAndTheirRewards()
		{
			string output = Session.Play("tester",
				"frames 30",
				"show 00_Common/EventIconList",
				"call MainViewController.showEventListPopup",
				"frames 20",
				"show 99_PopUp/Popup_EventList",
				"call 99_PopUp/Popup_EventList/PlayTime/TicketGrid/Reward_02/EventRewardSlotController.getReward",
				"frames 20",
				"show 99_PopUp/Popup_EventList/PlayTime/TicketGrid/Reward_02").Replace("\r", "");

			Assert.Contains("EventLayer\n", output);
			Assert.Contains("FirstChargeLayer (inactive)", output);
			Assert.Contains("PlayTime  [PlayTimeEventController", output);
			// The tickets spent, summed over the event: 45.
			Assert.Contains("SumTicketLabel  [UILabel text=\"45\"]", output);
			Assert.Contains("DescriptionLabel  [UILabel text=\"Winter Festival: play and spend tickets for rewards\"]", output);
			Assert.Contains("GoalLabel  [UILabel text=\"120\"]", output);
			// the second reward's goal is reached: ready to receive
			Assert.Contains("GoalLabel  [UILabel text=\"60\"]\n        ReceivableLayer\n", output);
			// its reward taken (user_resource/get_user_event_reward): the answer's state redraws the slot, received
			string taken = output.Substring(output.LastIndexOf("Reward_02  [EventRewardSlotController]"));
			// StartsWith checks the slot's first children right after the take, in the order the
			// dump gives them.
			Assert.StartsWith("Reward_02  [EventRewardSlotController]\n  GoalLabel  [UILabel text=\"60\"]\n  ReceivableLayer (inactive)\n  ReceivedLayer\n", taken);
		}

		[Fact]
		public void TheLevelRewardsAreShownForTheAccountLevel()
		{
			// setLevelUpInfo is called twice with 10 frames between, so the second call finds the
			// level_reward table that the first one asked for.
			string output = Session.Play("tester",
				"call AccountLevelUpPopupController.setLevelUpInfo",
				"frames 10",
				"call AccountLevelUpPopupController.setLevelUpInfo",
				"show 99_PopUp/03_Center_PopUp/Popup_Account_LVUP/Grid",
				"call MembershipRewardController.setLevel 5",
				"call MembershipRewardController.nextLevel",
				"show 99_PopUp/Popup_LevelReward/RewardGrid");

			// the table comes with the first look (resource/level_reward): the account's level 5
			Assert.Contains("Label  [UILabel text=\"보석 [00c8ff]100[-]개를 보상으로 받았습니다.\"]", output);
			// The bag's size grows by 1 at this level.
			Assert.Contains("Label  [UILabel text=\"모험티켓 가방이 [00c8ff]1[-]개 늘어났습니다.\"]", output);
			// the next level's one reward
			Assert.Contains("valueLabel  [UILabel text=\"보석 [FFFF6B]150[-]개 획득\"]", output);
			// The next level has one reward, so no second slot is made.
			Assert.DoesNotContain("Slot_001  [LevelUpRewardValueController]", output);
		}
	}
}
