using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	// Messages, mail, tickets and notices, from the log-in through the lobby's buttons.
	public class MailTests
	{
		[Fact]
		public void TheMailboxListsTheMessagesTakesOneAndTakesAll()
		{
			// The lines run in order for the user "tester"; each "frames N" lets N frames pass, so
			// an answer can arrive before the next show.
			string output = Session.Play("tester",
				"show Camera/01_Lobby/01_TopRight/Buttons/01_Button_Mail/NewIcon",
				"call MenuController.setMailLayer",
				"frames 20",
				"show Popup_Message/03_Gift",
				"call MessageMainController.setTicketMessageLayer",
				"frames 20",
				"call MessageInfoController.getAttach",
				"frames 20",
				"show Camera",
				"frames 60",
				"show 00_Common/TopMenu/goldLabel",
				"call MessageMainController.setGiftMessageLayer",
				"frames 20",
				"call MessageMainController.BTN_receiveAll",
				"show 00_Common/messagePopup/messageLabel",
				"call MessageController.clickConfirm",
				"frames 60",
				"show 00_Common/TopMenu/gemLabel",
				"call MessageMainController.BTN_close",
				"show Camera/01_Lobby/01_TopRight/Buttons/01_Button_Mail/NewIcon");

			// the badge counts the messages (user_resource/message_cnt)
			Assert.Contains("\nNewIcon\n", output.Replace("\r", ""));
			// the list: each message with its sender and its time left (the code's rule: a year or more is "no limit")
			Assert.Contains("CntLabel  [UILabel text=\"총 4건\"]", output);
			Assert.Contains("messageLabel  [UILabel text=\"접속 보상: 골드 5,000\"]", output);
			Assert.Contains("remainTimeLabel  [UILabel text=\"기간 제한 없음\"]", output);
			// A message with three and a half hours left gets its time spelled out, not "no
			// limit".
			Assert.Contains("remainTimeLabel  [UILabel text=\"3시간 30분 남음\"]", output);
			Assert.Contains("senderNameLabel  [UILabel text=\"friend\"]", output);
			// one taken: the code's toast of the stand-in's attachment
			Assert.Contains("Label  [UILabel text=\"5000 골드를 선물 받았습니다.\"]", output);
			// take all: the code's confirmation, then the stand-in's answer
			Assert.Contains("messageLabel  [UILabel text=\"모든 편지를 받으시겠습니까?", output);
			// the top bar shows the resources the server gives after each: 5,000 gold more, then 100 gems more
			Assert.Contains("goldLabel  [UILabel text=\"\"; NumberSpinner]\n  label  [UILabel text=\"15000\"]", output.Replace("\r", ""));
			// 600 gems after the take-all, 100 more than before it.
			Assert.Contains("gemLabel  [UILabel text=\"\"; NumberSpinner]\n  label  [UILabel text=\"600\"]", output.Replace("\r", ""));
			// the mailbox emptied: the server's MESSAGE_CNT push turns the badge off
			Assert.EndsWith("NewIcon (inactive)\n", output.Replace("\r", ""));
			// "xception" without its first letter matches both "Exception" and "exception".
			Assert.DoesNotContain("xception", output);
		}

		[Fact]
		public void TheTopBarShowsTheTicketsAndAFullBagRefusesAHero()
		{
			string output = Session.Play("mailer", "show 00_Common/TopMenu",
				"call MenuController.setMailLayer",
				"call MessageMainController.setSummonMessageLayer",
				"frames 20",
				"call MessageListController.summonFirst",
				"show 00_Common/checkHeroInventoryPopup");

			// 27 tickets held of the 30 that ticketMaxLabel shows.
			Assert.Contains("label  [UILabel text=\"27\"]", output);
			Assert.Contains("ticketMaxLabel  [UILabel text=\"/30\"]", output);
			// 10 minutes a ticket, the last one 5 minutes ago by the server's clock: a little under 5 minutes left
			Assert.Matches(new Regex("ticketTimeLabel  \\[UILabel text=\"04:5\\d\"\\]"), output);
			// Time until the bag is full: 3 missing tickets × 10 minutes = 30 minutes, less the 5
			// already gone, is just under 25:00. The last digit is left open so a few seconds of
			// run time still match.
			Assert.Matches(new Regex("l_ticketTimeLabel  \\[UILabel text=\"24:5\\d\"\\]"), output);
			// mailer's hero bag is full: the first-summon gift's hero is refused with the code's popup, one free slot asked for
			Assert.Contains("extendDescLabel  [UILabel text=\"최소 1칸 이상의 빈 슬롯이 필요합니다.", output);
		}

		[Fact]
		public void TheDefenceLogShows()
		{
			string output = Session.Play("tester",
				"frames 30",
				"show 00_Common/defenceLogPopup",
				"show 00_Common/messagePopup/messageLabel").Replace("\r", "");

			// the log check at the first entry: defence logs open the popup, the help log its alert
			Assert.Contains("defenceLogPopup  [NoticeLogController]\n", output);
			// The help log's alert counts the friends helped: 2 here.
			Assert.Contains("소환사님! 총 2명의 친구에게 도움을 주었습니다.", output);
		}

		[Fact]
		public void TheGMNoticesAndTheLobbyNoticesShow()
		{
			// The popup is shown before each click and after the last, so each notice's state is
			// dumped.
			const string Notice = "show 99_PopUp/03_Center_PopUp/Popup_Package_Purchase2";
			// "until <path> <text>" waits for that object to show the text. The closing "frames
			// 310" lets the layer's 10-second hide run before the last show.
			string output = Session.Play("mailer",
				"until ChattingManager/GM_NoticeLayer 점검 보상",
				"show ChattingManager/GM_NoticeLayer",
				"show ChattingManager/MessageGrid",
				// the lobby's package icon: mailer's packages are sold out, so the code goes on to the notices
				"call PackageIconController.loadPackage",
				"until 99_PopUp/03_Center_PopUp/Popup_Package_Purchase2 Popup_Package_Purchase2  [NotiController",
				"frames 30",
				Notice, "call NotiController.BTN_startDisplayPopup",
				Notice, "call NotiController.BTN_startDisplayPopup",
				Notice,
				"frames 310",
				"show ChattingManager/GM_NoticeLayer").Replace("\r", "");

			// the stand-in's two NOTICE pushes (data/mailer/socket/push.json), in the game's language: the layer shows the
			// last one, the chat both, and the layer hides after 10 s
			Assert.Contains("GM_NoticeLayer  [GMNoticeMessageController]\n  MessageLabel  [UILabel text=\"점검 보상으로 티켓 10장을 우편으로 보냅니다.\"]", output);
			Assert.Contains("MessageLabel  [UILabel text=\"*공지* 오늘 밤 12시에 서버 점검이 있습니다.\"]", output);
			Assert.Contains("MessageLabel  [UILabel text=\"*공지* 점검 보상으로 티켓 10장을 우편으로 보냅니다.\"]", output);
			Assert.Contains("GM_NoticeLayer (inactive)  [GMNoticeMessageController]", output);
			// two notices of this store (user_resource/get_noti_list), one after the other: the first links to a notice page,
			// the other store's is left out, so the popup closes after the second
			Assert.Contains("Popup_Package_Purchase2  [NotiController; NoticeBoardController]\n  noticePopupLayer\n", output);
			// The first notice's layer, with its "not today" box unchecked.
			Assert.Contains("  noticePopupLayer\n  noticeTexture  [UITexture]\n  noTodayCheck1  [UICheckbox isChecked=False]\n  GoBtnLayer (inactive)\n", output);
			// Closed after the second notice, since only this store's notices are shown.
			Assert.Contains("noticePopupLayer (inactive)", output);
			Assert.DoesNotContain("xception", output);
		}
	}
}
