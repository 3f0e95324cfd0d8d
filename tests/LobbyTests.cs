using Xunit;

namespace Tests
{
	// The lobby: its layers, the account layer, the settings, the name change and the language, from the log-in.
	public class LobbyTests
	{
		// each text in the output of a session
		internal static void Shows(string output, params string[] texts)
		{
			foreach (string text in texts)
				Assert.Contains(text, output.Replace("\r", ""));
		}

		[Fact]
		public void TheAccountLayerShowsThePointsAndTheHeroesOutsideTheMainPartyAndTheLobbyComesBack()
		{
			// "captain" (users.json) has four heroes, two of them (LV10, LV12) in the main party (unit/attacklist)
			string output = Session.Play("captain",
				"frames 100",
				"call MenuController.setAccountInfoLayer",
				"frames 100",
				"show 00_Common/AccountInfoLayer/AccountInfo",
				"show 00_Common/MenuTitleLabel",
				"call APtHeroListController.exchangeApt",
				"show Camera/Message_Toast(Clone)/PopUp/Label",
				"call MenuController.setLobbyLayer",
				"frames 100",
				"show Camera/01_Lobby/09_BottomLeft/Grid/05_Button_Shop",
				"show 00_Common/AccountInfoLayer");

			// the heroes outside the main party, the toast of an exchange with none chosen; the lobby back, its shop badge
			// lit by the black market's IS_NEW, the account layer off
			Shows(output,
				"AccountPtLabel  [UILabel text=\"1,200\"]",
				// its level and experience (LV4: 200 of 1,600), VIP 1 with 150 of the 500 gems to VIP 2
				"userAccountLevelLabel  [UILabel text=\"4\"]",
				"userAccountLevelExpLabel  [UILabel text=\"12%\"]",
				"userVipLevelExpLabel  [UILabel text=\"150/500\"]",
				"HeroNameLabel  [UILabel text=\"Archer\"]",
				"UnitLevelLabel  [UILabel text=\"LV8\"]",
				"MenuTitleLabel  [UILabel text=\"회원\"]",
				"Label  [UILabel text=\"영웅을 선택하세요.\"]",
				"05_Button_Shop  [ShopBtnNewController]\n  NewIcon\n",
				"AccountInfoLayer (inactive)  [MembershipMainController]");
			// LV10 and LV12 belong to the main party's two heroes, which must appear nowhere in
			// the output.
			Assert.DoesNotContain("LV10", output);
			Assert.DoesNotContain("LV12", output);
			Assert.DoesNotContain("exception", output);
		}

		// The account points' exchange (captain): the Archer chosen from the list (its card sends selectHero four parents
		// up) adds its points (rank 3: exchangeAPTPerRank, 25) to the points after; the exchange sends unit/exchange_apt,
		// and the list drawn again from unit/list (data/captain/after/unit/exchange_apt/) is without the Archer.
		[Fact]
		public void ChoosingAHeroForAccountPointsShowsThePointsAfterAndTheExchangeTakesItFromTheList()
		{
			const string Info = "00_Common/AccountInfoLayer/AccountInfo";
			// Choosing the Archer adds its 25 points to the 1,200 held, so AfterLabel reads 1,225.
			string output = Session.Play("captain", "frames 100", "call MenuController.setAccountInfoLayer", "frames 100",
				"call " + Info + "/HeroList/Panel/HeroGrid/RANK_01_0003_0992_000002_202/UnitCardController.selectAptSrc",
				"show " + Info + "/AfterLabel", "call APtHeroListController.exchangeApt", "frames 20", "show " + Info + "/HeroList");
			// (the list after the exchange: the stand-in answers it once unit/exchange_apt was asked)
			Shows(output, "AfterLabel  [UILabel text=\"1,225\"]", "HeroList\n  Panel\n    HeroGrid  [UIGrid]\n");
			// The search starts from the last HeroList dump, the one after the exchange. A RANK_
			// line directly under the grid there would be a card left in the list.
			Assert.DoesNotContain("HeroGrid  [UIGrid]\n      RANK_", output.Substring(output.LastIndexOf("HeroList\n")));
		}

		// Entering the world map and a layer with a list drawn on its OnEnable (the infinite dungeon's heroes) throws
		// nothing there: the exceptions of the game's scripts go to the error output, not to the session's (an earlier
		// session's screens, torn down or answered late, may throw there too: not this test's).
		[Fact]
		public void TheWorldMapLoadsWithNoException()
		{
			System.IO.TextWriter error = System.Console.Error;
			System.IO.StringWriter errors = new System.IO.StringWriter();
			// Console.Error is swapped only for this session and restored in finally, so later
			// tests never write into this StringWriter.
			System.Console.SetError(errors);
			try
			{
				Session.Play("tester",
					"frames 60",
					"call MenuController.setInfiniteLayer",
					"frames 30",
					"call MenuController.setLobbyLayer");
			}
			finally
			{
				System.Console.SetError(error);
			}
			// Only these three types' frames count, since traces from earlier sessions' screens
			// may land in the same error output.
			Assert.DoesNotMatch("at (InfiniteHeroListController|InfiniteCardController|GuildRankingController)\\.", errors.ToString());
		}

		// A growth hero's card in the team list (in grade order, whose names the path takes) opens its own popup (UpboyPopupController): its name and grade; its sale
		// asks unit/sell_cost for the price, confirmed it sells (unit/sell_unit) and the popup closes.
		[Fact]
		public void TheGrowthHerosPopupShowsItAndSellsIt()
		{
			string output = Session.Play("tester",
				"call MenuController.setTeamLayerFromLobby",
				"frames 30",
				"call AllUnitListController.OnOrderChange \"등급 높은 순\"",
				"call Camera/04_Team/01_List/00_Unit_All_New/UnitGrid/RANK_01_0009_0999_000005_106/UnitCardController.showHeroInfo",
				"show Camera/04_Team/99_Popup/Popup_Grow",
				"call UpboyPopupController.sellHero",
				"frames 10",
				"show 00_Common/messagePopup/messageLabel",
				"call MessageController.clickConfirm",
				"frames 10",
				"show Camera/04_Team/99_Popup/Popup_Grow",
				"frames 50",
				"show Camera/04_Team/01_List/00_Unit_All_New/UnitGrid/RANK_01_0009_0999_000005_106",
				"show 00_Common/TopMenu/goldLabel");

			// then the list and the gold asked again: the hero gone, 300 gold more (tester's after/unit/sell_unit)
			Shows(output,
				"Popup_Grow  [UpboyPopupController]\n  HeroNameLabel  [UILabel text=\"Growth Slime\"]",
				"[FFFF00]300 골드[-]에 판매하시겠습니까?",
				"Popup_Grow (inactive)  [UpboyPopupController]",
				"no object Camera/04_Team/01_List/00_Unit_All_New/UnitGrid/RANK_01_0009_0999_000005_106",
				"label  [UILabel text=\"10300\"]");
		}

		// A victory whose answer asks for a review (REVIEW): back in the lobby the review popup opens
		// (ReviewRequireController.showPopup); closing it asks first; the review opens the server's review page and closes it
		// when tutorial/review_reward answers.
		[Fact]
		public void AVictoryThatAsksForAReviewOpensTheReviewPopup()
		{
			// the review page that goReview opens (the server's REVIEW_URL, setting/info)
			System.Text.StringBuilder opened = new System.Text.StringBuilder();
			// Only "Open URL" lines are kept. The lock is needed because a threaded callback may
			// run on other threads.
			UnityEngine.Application.RegisterLogCallbackThreaded(delegate(string message, string stackTrace, UnityEngine.LogType type)
			{
				if (message.StartsWith("Open URL"))
					lock (opened)
						opened.AppendLine(message);
			});
			string output = BattleTests.Play("tester", 1, "frames 400",
				"call VictorySummonController.setSelectCard2", "frames 10",
				"call NewResultVictoryController.goSummary1", "frames 60",
				"call NewResultVictoryController.confirmStage", "frames 300",
				"call ReviewRequireController.showPopup",
				"show 00_Common/Popup_ReviewRequire",
				"call ReviewRequireController.closePopup",
				"show 00_Common/messagePopup/messageLabel",
				"call MessageController.clickConfirm",
				"show 00_Common/Popup_ReviewRequire",
				"call ReviewRequireController.showPopup",
				"call ReviewRequireController.goReview", "frames 10",
				"show 00_Common/Popup_ReviewRequire");

			// The check starts from the last Worldmap load, which is the lobby after the victory
			// and not the one at log-in.
			string after = output.Substring(output.LastIndexOf("scene Worldmap"));
			Shows(after,
				"Popup_ReviewRequire  [ReviewRequireController]",
				"리뷰를 작성하시면 [FF00FF]보석 10개[-]를 보상으로 받을 수 있어요!");
			Assert.Contains("Open URL: http://localhost:7000/review", opened.ToString());
			// The last show, after goReview and ten frames, must find the popup closed by
			// review_reward's answer.
			Assert.EndsWith("Popup_ReviewRequire (inactive)  [ReviewRequireController]\n  imageTexture  [UITexture]\n", after.Replace("\r", ""));
		}

		[Fact]
		public void TheSoundSwitchesGoOffAndOnAndAreSaved()
		{
			string output = Session.Play("tester",
				"frames 30",
				"call MembershipConfigController.setSoundConfigLayer",
				"call BGMConfigOnOffController.toggleConfig",
				"call EffectSoundConfigOnOffController.toggleConfig",
				"show 00_Common/Popup_Config/SoundConfigLayer",
				"call BGMConfigOnOffController.toggleConfig",
				"show 00_Common/Popup_Config/SoundConfigLayer/BGM");
			// BGM, toggled twice, ends ON, and the effect sound, toggled once, ends OFF. The
			// effect sound is then set back to ON so later sessions do not start with it off.
			string bgm = UnityEngine.PlayerPrefs.GetString("CONFIG_BGM_SOUND");
			string effect = UnityEngine.PlayerPrefs.GetString("CONFIG_EFFECT_SOUND");
			UnityEngine.PlayerPrefs.SetString("CONFIG_EFFECT_SOUND", "ON");

			// The first two texts come from the layer's dump with children indented four spaces.
			// The last comes from BGM's own dump, after its second toggle turned it back on.
			Shows(output,
				"BGM  [BGMConfigOnOffController]\n    On (inactive)\n    Off\n",
				"Effect  [EffectSoundConfigOnOffController]\n    On (inactive)\n    Off\n",
				"BGM  [BGMConfigOnOffController]\n  On\n  Off (inactive)\n");
			Assert.Equal("ON", bgm);
			Assert.Equal("OFF", effect);
			Assert.DoesNotContain("exception", output);
		}

		[Fact]
		public void TheNameChangesTwiceAndAnEmptyNameGetsTheCodesMessage()
		{
			// The first type leaves the input empty, which the code refuses with its toast.
			string output = Session.Play("tester",
				"frames 30",
				"call MainViewController.showChangeNamePopup",
				"type 00_Common/changeNamePopup/UserNameInput",
				"call ChangeNameController.changeUserName",
				"show Camera/Message_Toast(Clone)/PopUp/Label",
				"type 00_Common/changeNamePopup/UserNameInput hero",
				"call ChangeNameController.changeUserName",
				"frames 60",
				"show 00_Common/TopMenu/nicknameLabel",
				"call MainViewController.showChangeNamePopup",
				"type 00_Common/changeNamePopup/UserNameInput knight",
				"call ChangeNameController.changeUserName",
				"frames 60",
				"show 00_Common/TopMenu/nicknameLabel");

			Shows(output,
				"Label  [UILabel text=\"변경 이름을 입력해 주세요.\"]",
				"nicknameLabel  [UILabel text=\"hero\"]",
				"nicknameLabel  [UILabel text=\"knight\"]");
			Assert.DoesNotContain("exception", output);
		}

		[Fact]
		public void TheLanguageSwitchRestartsTheGameInEnglish()
		{
			// The language switch restarts the game at the Start scene, which needs a fresh log-in
			// before the title reads in English.
			string output = Session.Play("tester",
			"frames 30",
				"call MembershipConfigController.setGameConfigLayer",
				"call UserLangTypeController.setLangType_en",
				"call MessageController.clickConfirm",
				"frames 300",
				"type MainLoadingScene_dev/userIdInput tester",
				"call MainLoadingScene_dev.EnterGameDev2003",
				"frames 400",
				"call MenuController.setAccountInfoLayer",
				"show 00_Common/MenuTitleLabel");

			Shows(output,
				"scene Start",
				"MenuTitleLabel  [UILabel text=\"Member\"]");
			Assert.DoesNotContain("exception", output);
		}

		// The game's global data (A.GlobalData, which StageManager's load starts): the game's settings ("default_config")
		// that the lobby reads are its table's: the no-guild screen's creation cost is the table's 5,000 gold (the settings
		// class's own default is 100,000).
		[Fact]
		public void TheLobbyReadsTheSettingsOfTheGlobalDataTable()
		{
			string output = Session.Play("tester",
				"show 10_Guild/01_MyGuild/00_NoGuild/CreateCostLabel");

			Shows(output, "CreateCostLabel  [UILabel text=\"5,000\"]");
		}
	}
}
