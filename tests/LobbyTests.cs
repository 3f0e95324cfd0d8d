using Xunit;

namespace Tests
{
	// The lobby (issue 13): its layers, the account layer, the settings, the name change and the language, from the log-in.
	public class LobbyTests
	{
		[Fact]
		public void TheAccountLayerShowsThePointsAndTheHeroesOutsideTheMainPartyAndTheLobbyComesBack()
		{
			// "captain" (users.json) has four heroes, two of them (LV10, LV12) in the main party (unit/attacklist)
			string output = Session.Play("captain",
				"call MenuController.setAccountInfoLayer",
				"frames 20",
				"show 00_Common/AccountInfoLayer/AccountInfo",
				"show 00_Common/MenuTitleLabel",
				"call APtHeroListController.exchangeApt",
				"show Camera/Message_Toast(Clone)/PopUp/Label",
				"call MenuController.setLobbyLayer",
				"frames 20",
				"show Camera/01_Lobby/09_BottomLeft/Grid/05_Button_Shop",
				"show 00_Common/AccountInfoLayer");

			Assert.Contains("AccountPtLabel  [UILabel text=\"1,200\"]", output);
			Assert.Contains("HeroNameLabel  [UILabel text=\"Archer\"]", output);
			Assert.Contains("UnitLevelLabel  [UILabel text=\"LV8\"]", output);
			Assert.DoesNotContain("LV10", output);
			Assert.DoesNotContain("LV12", output);
			Assert.Contains("MenuTitleLabel  [UILabel text=\"회원\"]", output);
			Assert.Contains("Label  [UILabel text=\"영웅을 선택하세요.\"]", output);
			// the lobby is back, its shop badge lit by the black market's IS_NEW, the account layer off
			Assert.Contains("05_Button_Shop  [ShopBtnNewController]\n  NewIcon\n", output.Replace("\r", ""));
			Assert.Contains("AccountInfoLayer (inactive)  [MembershipMainController]", output);
			Assert.DoesNotContain("exception", output);
		}

		[Fact]
		public void TheSoundSwitchesAreSaved()
		{
			string output = Session.Play("tester",
				"call MembershipConfigController.setSoundConfigLayer",
				"call BGMConfigOnOffController.toggleConfig",
				"show 00_Common/Popup_Config/SoundConfigLayer/BGM");
			string bgmAfterOff = UnityEngine.PlayerPrefs.GetString("CONFIG_BGM_SOUND");
			output += Session.Play("tester",
				"call BGMConfigOnOffController.toggleConfig",
				"call EffectSoundConfigOnOffController.toggleConfig");
			string effectAfterOff = UnityEngine.PlayerPrefs.GetString("CONFIG_EFFECT_SOUND");
			Session.Play("tester", "call EffectSoundConfigOnOffController.toggleConfig");

			Assert.Equal("OFF", bgmAfterOff);
			Assert.Contains("BGM  [BGMConfigOnOffController]\n  On (inactive)\n  Off\n", output.Replace("\r", ""));
			Assert.Equal("OFF", effectAfterOff);
			Assert.Equal("ON", UnityEngine.PlayerPrefs.GetString("CONFIG_BGM_SOUND"));
			Assert.Equal("ON", UnityEngine.PlayerPrefs.GetString("CONFIG_EFFECT_SOUND"));
			Assert.DoesNotContain("exception", output);
		}

		[Fact]
		public void TheNameChangesTwiceAndAnEmptyNameGetsTheCodesMessage()
		{
			string output = Session.Play("tester",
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

			Assert.Contains("Label  [UILabel text=\"변경 이름을 입력해 주세요.\"]", output);
			Assert.Contains("nicknameLabel  [UILabel text=\"hero\"]", output);
			Assert.Contains("nicknameLabel  [UILabel text=\"knight\"]", output);
			Assert.DoesNotContain("exception", output);
		}

		[Fact]
		public void TheLanguageSwitchRestartsTheGameInEnglish()
		{
			try
			{
				string output = Session.Play("tester",
					"call MembershipConfigController.setGameConfigLayer",
					"call UserLangTypeController.setLangType_en",
					"call MessageController.clickConfirm",
					"frames 300",
					"type MainLoadingScene_dev/userIdInput tester",
					"call MainLoadingScene_dev.EnterGameDev2003",
					"frames 400",
					"call MenuController.setAccountInfoLayer",
					"show 00_Common/MenuTitleLabel");

				Assert.Contains("scene Start", output);
				Assert.Contains("MenuTitleLabel  [UILabel text=\"Member\"]", output);
				Assert.DoesNotContain("exception", output);
			}
			finally
			{
				UnityEngine.PlayerPrefs.SetString("LANG_TYPE", "ko");
				GameCore.Localizer.dict = null;
			}
		}
	}
}
