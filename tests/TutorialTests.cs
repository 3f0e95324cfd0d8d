using Xunit;

namespace Tests
{
	// The tutorial: a new user's first steps from the log-in, as the server's tutorial/now_tutorial names them.
	public class TutorialTests
	{
		// the game's log (its "request form: …" lines): what the session sent to the stand-in
		static readonly System.Text.StringBuilder log = new System.Text.StringBuilder();

		/// <summary>
		/// The callback is registered once for the class, and every message from any thread is
		/// appended to the shared log.
		/// </summary>
		static TutorialTests()
		{
			UnityEngine.Application.RegisterLogCallbackThreaded(delegate(string message, string stackTrace, UnityEngine.LogType type)
			{
				// Messages can arrive from other threads, so every use of the log takes the lock.
				lock (log)
					log.AppendLine(message);
			});
		}

		[Fact]
		public void ANewUserChoosesTwoHeroesSetsANameGetsTheGiftAndReachesTheLobby()
		{
			// The log is static and outlives each test, so it is cleared first. The check below
			// then sees only this session's requests.
			lock (log)
				log.Clear();
			// "newbie" (users.json, data/newbie/tutorial/now_tutorial) is at the first step: the step prefab
			// NewTutorial/c_TutorialManager_01_NoUnit runs as "TutorialManager"
			string output = Session.Play("newbie",
				"frames 60",
				"show TutorialManager/01_Dialog/Dialog",
				"click TutorialManager/01_Dialog/NextTouch",
				"frames 20",
				"show TutorialManager/02_FirstHero/HeroGrid/Hero3/nameLabel",
				"click TutorialManager/02_FirstHero/HeroGrid/Hero1",
				"click TutorialManager/02_FirstHero/StartButton",
				"click TutorialManager/02_FirstHero/HeroGrid/Hero3",
				// another pair first (Archer and Mage), sent by the start button's handler; then back to Knight and Mage
				"click TutorialManager/02_FirstHero/HeroGrid/Hero1",
				"click TutorialManager/02_FirstHero/HeroGrid/Hero2",
				"call TutorialManager/02_FirstHero/FirstHeroListController.chooseFirstHero",
				"click TutorialManager/02_FirstHero/HeroGrid/Hero2",
				"click TutorialManager/02_FirstHero/HeroGrid/Hero1",
				"click TutorialManager/02_FirstHero/StartButton",
				"frames 20",
				"click TutorialManager/03_Name/NameButton",
				"show TutorialManager/03_Name/Message",
				"type TutorialManager/03_Name/NameInput Lancelot",
				"click TutorialManager/03_Name/NameButton",
				"show TutorialManager/03_Name/Popup/Message",
				"click TutorialManager/03_Name/Popup/Confirm/OkButton",
				"frames 60",
				"show TutorialManager/04_Gift",
				"show TutorialManager/05_End/Dialog",
				"click TutorialManager/05_End/NextTouch",
				"frames 20",
				"show TutorialManager",
				"show 00_Common/TopMenu/nicknameLabel");

			// the greeting; the third hero of tutorial/get_first_hero_list; one hero chosen leaves the start button hidden,
			// two show it; an empty name gets the code's message, a name its confirmation; the gift (the name saved) goes on
			// by its own code, with no touch, to the farewell, whose touch ends the tutorial (the manager is gone); the lobby
			// shows the name set
			LobbyTests.Shows(output,
				"Dialog  [UILabel text=\"어서 와요! 함께 싸울 영웅 둘을 골라 주세요.\"]",
				"nameLabel  [UILabel text=\"Mage\"]",
				"TutorialManager/02_FirstHero/StartButton is not active",
				"Message  [UILabel text=\"당신의 이름이 궁금해요...\"]",
				"Message  [UILabel text=\"[00FF00]Lancelot[-]\n이 이름으로 결정하시겠습니까?\"]",
				"04_Gift (inactive)  [TutorialMailController; SendFirstGiftController; NextTutoBtnController; TutorialBasicController]\n  Dialog  [UILabel text=\"첫 선물과 동료가 도착했어요.\"]",
				"Dialog  [UILabel text=\"선물을 우편함에 넣어 두었어요. 이제 모험을 떠나요!\"]",
				"no object TutorialManager",
				"nicknameLabel  [UILabel text=\"Lancelot\"]");
			// Only the start button, hidden while a single hero is chosen, may print "is not
			// active". Any other hidden target would add a second match.
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "is not active"));
			// tutorial/choose_first_hero carries the HERO_IDX of the two checked: Archer 2 and Mage 3, then Knight 1 and Mage 3
			string sent;
			// The log is read under the same lock the callback appends under.
			lock (log)
				sent = log.ToString();
			// The two requests must appear in this order, with [\s\S]* spanning the lines between
			// them.
			Assert.Matches("\\[hero_idx, 2\\] \\[hero2_idx, 3\\][\\s\\S]*\\[hero_idx, 1\\] \\[hero2_idx, 3\\]", sent);
		}

		/// <summary>
		/// The quest guide runs from the quest popup. Then a stage past the user's last guide stage
		/// opens its own guide. Each guide ends on a touch.
		/// </summary>
		[Fact]
		public void TheQuestGuideAndAStagesGuideTakeTheUserThroughTheirStepsAndEnd()
		{
			// "guide" (users.json) is on quest 3 (DOING), whose TUTORIAL_PREFAB is NewTutorial/Quest/Quest_Hero
			string output = Session.Play("guide",
				"frames 30",
				"call MainViewController.showQuestPopup",
				"frames 20",
				"show 99_PopUp/Popup_Quest/QuestGuideLayer",
				"call QuestPopupController.checkQuestGuide",
				"frames 10",
				"show TutorialManager/02_Team/Dialog",
				"click TutorialManager/02_Team/NextTouch",
				"frames 5",
				"click TutorialManager/03_Hero/Grid/Hero2",
				"frames 5",
				"show TutorialManager/04_End/Dialog",
				"click TutorialManager/04_End/NextTouch",
				"frames 10",
				"show TutorialManager",
				"call MenuController.setAdventureLayer",
				"call MenuController.setStage 3",
				"frames 10",
				"call MenuController.setStage 3",
				"frames 20",
				"show TutorialManager/01_Guide/Dialog",
				"click TutorialManager/01_Guide/NextTouch",
				"frames 10",
				"show TutorialManager");
			// the quest guide's steps, then none; stage 3 (past guide's last guide stage 2, not cleared) opens the guide that
			// its level_open_list row names, which a touch ends
			LobbyTests.Shows(output,
				"QuestGuideLayer\n",
				"Dialog  [UILabel text=\"함께 싸울 영웅들을 만나 볼까요?\"]",
				"Dialog  [UILabel text=\"영웅을 키우면 더 멀리 갈 수 있어요.\"]",
				"Dialog  [UILabel text=\"이 스테이지를 깨면 새 길이 열려요.\"]");
			// One match after the quest guide's end and one after the stage guide's: the manager
			// is gone both times.
			Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(output, "no object TutorialManager").Count);
			// the quest guide is over: the lobby does not load it again
			Assert.Equal("N", GameCore.PlayerPrefsUtil.GetString("QuestGuide", null, false, false));
		}

		[Fact]
		public void AUserWhoseTutorialIsDoneGoesStraightToTheLobby()
		{
			// tester's tutorial/now_tutorial (the shared file) is at -99: no step prefab is loaded
			string output = Session.Play("tester",
				"frames 60",
				"show TutorialManager",
				"show 00_Common/TopMenu/nicknameLabel");
			// With no step prefab loaded, there is no TutorialManager, and the lobby shows
			// tester's name.
			LobbyTests.Shows(output, "no object TutorialManager", "nicknameLabel  [UILabel text=\"tester\"]");
		}
	}
}
