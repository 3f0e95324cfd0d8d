using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	// The heroes: the team layer and its list, hero info, build-up, rank up and job change, from the lobby's
	// team button with the stand-in's heroes (unit/list: Knight 101, Archer 102 in the attack team, Mage 103; Squires 104,
	// 105 and Growth Slimes 106, 107 as materials).
	public class HeroTests
	{
		const string List = "Camera/04_Team/01_List/00_Unit_All_New/UnitGrid";
		const string Hero = "Camera/04_Team/99_Popup/Popup_Hero";

		static string Team(string userId, params string[] lines)
		{
			// Every run waits 300 frames after the login before opening the team layer.
			return Session.Play(userId, new[] { "frames 300", "call MenuController.setTeamLayerFromLobby", "frames 30" }.Concat(lines).ToArray());
		}

		static void Shows(string output, params string[] texts)
		{
			foreach (string text in texts)
				Assert.Contains(text, output);
		}

		// the card names of the list, in the order the grid sorts them (by name, as the code names them to be sorted)
		static string[] SortedCards(string output, string prefix)
		{
			// Only lines at two spaces of indent, the grid's own cards; Distinct because the grid
			// may be shown more than once; ordinal order, character by character, as the padded
			// numbers in the names are meant to sort.
			return Regex.Matches(output, "^  (" + prefix + "_[0-9_]+)  \\[UnitCardController\\]", RegexOptions.Multiline)
				.Select(m => m.Groups[1].Value).Distinct().OrderBy(n => n, StringComparer.Ordinal).ToArray();
		}

		[Fact]
		public void TheTeamButtonShowsTheHeroListSortedAsTheOrderButtonSaysAndTheAttackTeamChanged()
		{
			string output = Team("tester", "show Camera/04_Team/01_List/UnitCount", "show " + List, "call AllUnitListController.OnOrderChange \"레벨 높은 순\"",
				"show " + List, "show Camera/04_Team/02_Attack", "show Camera/04_Team/90_Team/Slot_2",
				"call " + List + "/RANK_00_0009_0995_000001_101/UnitCardController.showHeroInfo", "frames 5",
				"call UnitInfoController.setTeamPositionChangeMode", "show Camera/04_Team/02_Attack/Member_2",
				"call Camera/04_Team/02_Attack/Member_2/Card/TeamUnitCardController.selectMember", "frames 10",
				"show Camera/04_Team/02_Attack/Member_2", "show Camera/04_Team/01_List/UnitCount");

			// Unity logs this when a message finds no method to call, so every called name must
			// exist on its object.
			Assert.DoesNotContain("has no receiver", output);
			// the counts: five heroes (the slimes aside) of the bag's 100, the team's power (user_resource/get_team_power), after
			// the position change the sum of the team's computed powers
			Assert.Matches("unitLabel  \\[UILabel text=\"5/100\"\\]\\n  teamPowerLabel  \\[UILabel text=\"2210\"\\](.*\\n)*  teamPowerLabel  \\[UILabel text=\"6165\"\\]", output);
			Assert.DoesNotContain("exception", output);
			// grade first (team members, then rank, level): Knight, Archer, then the Squire of rank 2
			Assert.Equal(new[] { "RANK_00_0009_0995_000001_101", "RANK_00_0009_0995_000002_102", "RANK_01_0008_0999_000004_105" },
				SortedCards(output, "RANK").Take(3));
			// level first (team members first): Knight (5), Archer (5), then the Mage (20)
			Assert.Equal(new[] { "LV_00_0995_0009_000001_101", "LV_00_0995_0009_000002_102", "LV_01_0980_0009_000003_103" },
				SortedCards(output, "LV").Take(3));
			Shows(output,
				"JobNameLabel  [UILabel text=\"Archer \"]",
				"UnitLevelLabel  [UILabel text=\"LV20\"]");
			// The lazy group stops at the first nameLabel after Member_1, the member's own.
			Assert.Matches("Member_1  \\[TeamUnitController\\]\\n(.*\\n)*?      nameLabel  \\[UILabel text=\"Knight\"\\]", output);
			Assert.Contains("LvNameLabel  [UILabel text=\"[FBF467]LV5[-] Archer\"]", output);
			// the Knight's position change: the slots show their marks, the Archer's slot is chosen, the stand-in answers
			// (unit/change/attack_position) and the team, read again, hides them
			Assert.Matches("\\n  SELECT_POSITION\\n(.*\\n)*  SELECT_POSITION \\(inactive\\)", output);
		}

		// The position change ended (MenuController.endChangeMode): the four marks hidden, and the Archer's card then opens
		// the Archer's info, no change sent (the team's power as before)
		[Fact]
		public void EndingThePositionChangeHidesTheMarksWithNoChange()
		{
			string output = Team("tester",
				"call " + List + "/RANK_00_0009_0995_000001_101/UnitCardController.showHeroInfo", "frames 5",
				"call UnitInfoController.setTeamPositionChangeMode", "call MenuController.endChangeMode", "show Camera/04_Team/02_Attack",
				"call Camera/04_Team/02_Attack/Member_2/Card/TeamUnitCardController.selectMember", "frames 10",
				"show Camera/04_Team/01_List/UnitCount", "show " + Hero + "/HeroNameLabel");

			Assert.DoesNotContain("has no receiver", output);
			// All four position marks are hidden once the change mode ended.
			Assert.Equal(4, Regex.Matches(output, "SELECT_POSITION \\(inactive\\)").Count);
			Assert.Contains("teamPowerLabel  [UILabel text=\"2210\"]", output);
			Assert.Contains("HeroNameLabel  [UILabel text=\"Archer\"]", output);
		}

		[Fact]
		public void HeroInfoShowsTheStatsTheJobsFormulasComputeForTwoHeroes()
		{
			string output = Team("tester",
				"call " + List + "/RANK_00_0009_0995_000001_101/UnitCardController.showHeroInfo", "frames 5",
				"show " + Hero + "/statInfoController", "show " + Hero + "/PowerLabel", "call UnitInfoController.closeHeroPopup",
				"call " + List + "/RANK_00_0009_0995_000002_102/UnitCardController.showHeroInfo", "frames 5",
				"show " + Hero + "/statInfoController");

			Assert.DoesNotContain("exception", output);
			// Knight, level 5, rank 1: STR (20 + 2*5) * 1.15 = 34, STA (30 + 4*5) * 1.15 = 57; HP = STA * 10
			Shows(output,
				"StrengthLabel  [UILabel text=\"34\"]",
				"StaminaLabel  [UILabel text=\"57\"]",
				"HP_LABEL  [UILabel text=\"570\"]",
				// Archer, level 5, rank 1, +5: STR 5 * 1.15 * 1.10 = 6, AGI (15 + 5) * 1.265 = 25; physical attack STR*2 + AGI/2 = 24
				"StrengthLabel  [UILabel text=\"6\"]",
				"AgilityLabel  [UILabel text=\"25\"]",
				"HP_LABEL  [UILabel text=\"500\"]",
				"PHYSICAL_ATTACK_LABEL  [UILabel text=\"24\"]");
		}

		/// <summary>
		/// The Knight, Member_1, takes the Squires 104 and 105 as materials; the dumps follow the
		/// build-up.
		/// </summary>
		static readonly string[] BuildUp = {
			"call Camera/04_Team/02_Attack/Member_1/Card/TeamUnitCardController.showDetail",
			"call Camera/04_Team/02_Attack/Member_1/Card/TeamUnitCardController.selectMember", "frames 5",
			"call NewHeroInfoTabController.setBuildUpLayer", "frames 5",
			"call BuildUpMonsterListController.selectSrc 104", "call BuildUpMonsterListController.selectSrc 105", "frames 5",
			"show " + Hero + "/05_BuildUpLayer", "call BuildUpMonsterListController.enchantUnit", "frames 30",
			"show " + Hero + "/05_BuildUpLayer/MonsterCountLabel", "show Camera/Message_Toast(Clone)", "show " + Hero + "/BuildUpPtLabel",
			"show " + Hero + "/statInfoController/StrengthLabel" };

		[Fact]
		public void ALevelUpWithTwoMaterialsCostsTheirRanksAndGoesThroughOrIsRefusedForGold()
		{
			// The same commands for two users; only poor's gold differs, so the second run gets
			// refused.
			string rich = Team("tester", BuildUp);
			string poor = Team("poor", BuildUp);

			// materials of rank 1 and 2: 3 * 1,000 gold; the Knight's STR 34 would become 36 at +3
			Shows(rich,
				"GoldCostLabel  [UILabel text=\"3,000\"]",
				"NewStrengthLabel  [UILabel text=\"36\"]",
				"SelectUnitBuildUpLabel  [UILabel text=\"[00b4ff]+3[-]\"]",
				// the stand-in's answer (unit/buildup) reloads the list, and the list that the stand-in gives after a build-up
				// (data/tester/after/unit/buildup) takes the two Squires away (three materials left, none chosen) and makes the
				// Knight +3, its STR computed 36
				"MonsterCountLabel  [UILabel text=\"0 / 3\"]");
			// The anchored label, shown on its own at no indent, is +3, and the STR shown after it
			// is 36.
			Assert.Matches("\\nBuildUpPtLabel  \\[UILabel text=\"\\+3\"\\]\\n(.*\\n)*?StrengthLabel  \\[UILabel text=\"36\"\\]", rich);
			Assert.DoesNotContain("exception", rich);
			// 1,000 gold only
			Shows(poor,
				"GoldLabel  [UILabel text=\"1,000\"]",
				"Label  [UILabel text=\"강화 비용이 부족합니다.\"]",
				"MonsterCountLabel  [UILabel text=\"2 / 5\"]",
				"\nBuildUpPtLabel  [UILabel text=\"+0\"]");
		}

		[Fact]
		public void TalentRankUpJobChangeAndTheBagsExtensionGoThroughTheStandInsAnswers()
		{
			string output = Team("tester",
				"call " + List + "/RANK_00_0009_0995_000001_101/UnitCardController.showHeroInfo", "frames 5",
				"show " + Hero + "/SkillPointLabel", "call UnitInfoController.addTalentPt", "frames 20",
				"show " + Hero + "/SkillPointLabel", "call UnitInfoController.closeHeroPopup",
				"call Camera/04_Team/02_Attack/Member_2/Card/TeamUnitCardController.showDetail",
				"call Camera/04_Team/02_Attack/Member_2/Card/TeamUnitCardController.selectMember", "frames 5",
				"call NewHeroInfoTabController.setRankUpLayer", "frames 15",
				"call RankUpMonsterListController.selectMonster 106", "frames 10",
				"show " + Hero + "/06_CompoundRankUpLayer", "call RankUpMonsterListController.rankUpUnit", "frames 30",
				"show " + Hero + "/RankSlider",
				"call UnitInfoController.closeHeroPopup",
				"call Camera/04_Team/02_Attack/Member_1/Card/TeamUnitCardController.showDetail",
				"call Camera/04_Team/02_Attack/Member_1/Card/TeamUnitCardController.selectMember", "frames 5",
				"call NewHeroInfoTabController.setJobLayer", "frames 5", "call JobChangeTreeController.setJobInfo 4", "frames 10",
				"show " + Hero + "/JobLayer/jobChangeCostLabel", "call JobChangeTreeController.changeJob", "frames 30",
				"show Screen_Jobchange(Clone)", "show " + Hero + "/JobNameLabel", "show " + Hero + "/statInfoController/StrengthLabel", "call MainViewController.showHeroInvenExtendPopup", "frames 3",
				"show 00_Common/heroInventoryExtendPopup", "call HeroInventoryExtendController.extendHeroInventory", "frames 20",
				"show Camera/Message_Toast(Clone)");

			Assert.DoesNotContain("exception", output);
			Assert.DoesNotContain("Exception: System.IndexOutOfRange", output);
			// the Knight's talent: 2 points left of level 5, 1 after the stand-in's unit/skill_level_up (talent level 2)
			Assert.Matches("SkillPointLabel  \\[UILabel text=\"2\"\\](.*\\n)*SkillPointLabel  \\[UILabel text=\"1\"\\]", output);
			// the Archer (+5, rank 1) with a Growth Slime: the stand-in's unit/rankup_exp makes it rank 2 for 1,500 gold
			Shows(output,
				"MonsterCountLabel  [UILabel text=\"1 / 2\"]",
				"RankIconSprite  [UISprite spriteName=\"Icon_Star_02\"]",
				"GoldCostLabel  [UILabel text=\"1,500\"]",
				// the Knight to Paladin (job 4) for 2,000 gold: STR 34 -> 42, STA 57 -> 67, INT 5 -> 9
				"jobChangeCostLabel  [UILabel text=\"2,000\"]",
				"jobNameLabel  [UILabel text=\"Paladin\"]",
				"nextStrengthLabel  [UILabel text=\"42\"]",
				"nextStaminaLabel  [UILabel text=\"67\"]",
				"nextIntelligenceLabel  [UILabel text=\"9\"]",
				// the lists that the stand-in gives after them (data/tester/after/unit/rankup, …/job/unit_job_change): the Archer
				// of rank 2 (2 of 6 stars), the Knight a Paladin, its STR computed with the rank's 1.15: 34 + 8 * 1.15 = 43
				"\nRankSlider  [UISlider sliderValue=0.33333334",
				"\nJobNameLabel  [UILabel text=\"Paladin\"]",
				"\nStrengthLabel  [UILabel text=\"43\"]",
				// the hero bag: 100 of 200, 3 more for 100 gems, as the stand-in's user_resource/extend_hero_inventory answers
				"bagCountLabel  [UILabel text=\"(현재 100/최대 200)\"]",
				"Label  [UILabel text=\"영웅 가방을 3칸 확장하였습니다.\"]");
		}

		// A friend's team: from the friend list, Arthur's lobby (the friend's world, WORLDMAP_BUDDY) shows his
		// defence team (unit/defence_unit_list: the Knight, the Archer); a member touched shows that hero's info, its stats
		// computed from the job's formulas
		[Fact]
		public void AFriendsTeamShowsTheirHeroesAndATouchedOnesInfo()
		{
			// While this local is in scope the Team helper cannot be called by name, so this test
			// calls Session.Play.
			const string Team = "Camera/01_Lobby/Team";
			const string Info = "Camera/98_Popup/Popup_Hero";
			string output = Session.Play("tester", "frames 300", "call MenuController.setBuddyLayer", "frames 30",
				"call FriendSlotController.visitFriendLobby", "frames 40",
				"show " + Team + "/Slot_1", "show " + Team + "/Slot_3",
				"call FriendLobbyTeamUnitController.showHeroInfo1", "frames 5", "show " + Info,
				"call FriendLobbyTeamUnitController.showHeroInfo2", "frames 5", "show " + Info);

			Assert.DoesNotContain("xception", output);
			Shows(output,
				"jobLabel  [UILabel text=\"Knight\"]",
				"LvNameLabel  [UILabel text=\"[FBF467]LV15[-] Knight\"]",
				"HeroNameLabel  [UILabel text=\"Knight\"]",
				"StrengthLabel  [UILabel text=\"90\"]",
				"HP_LABEL  [UILabel text=\"1630\"]",
				"HeroNameLabel  [UILabel text=\"Archer\"]",
				"IntelligenceLabel  [UILabel text=\"66\"]");
			// two heroes: the third card stays hidden
			Assert.Contains("Slot_3 (inactive)  [LobbyTeamUnitCardController; IconLabelController]", output);
		}
	

		// Training (the account layer's training tab): the slots of the table (resource/training_slot), one opened by the
		// account level, one locked, one for gems the user lacks; a hero put to training (unit/start_training), then ended
		[Fact]
		public void TrainingSlotsShowTheirRulesAndAHeroIsTrainedAndTakenOut()
		{
			const string Training = "00_Common/AccountInfoLayer/Training";
			// SLOT_003 needs more gems than the user has, so it gets the toast; SLOT_001 is open
			// and takes the Mage (103).
			string output = Session.Play("tester", "frames 300", "call MenuController.setAccountInfoLayer", "frames 5",
				"call MembershipMainController.setTrainingLayer", "frames 20", "show " + Training + "/Panel",
				"call " + Training + "/Panel/Grid/SLOT_003/TrainingSlotController.clickTraining", "frames 5",
				"show Camera/Message_Toast(Clone)/PopUp/Label",
				"call " + Training + "/Panel/Grid/SLOT_001/TrainingSlotController.clickTraining", "frames 10",
				"call " + Training + "/HeroList/Panel/TrainingUnitGrid/RANK_01_0009_0980_000003_103/UnitCardController.setTrainingSlot",
				"frames 20", "show " + Training + "/Panel/Grid/SLOT_001",
				"call " + Training + "/Panel/Grid/SLOT_001/TrainingSlotController.clickTraining", "show 00_Common/messagePopup/messageLabel",
				"call MessageController.clickConfirm", "frames 20", "show " + Training + "/Panel/Grid/SLOT_001");

			// The slots and their progress are shown without a division by zero.
			Assert.DoesNotContain("Exception: System.DivideByZero", output);
			Assert.DoesNotContain("has no receiver", output);
			Shows(output,
				"ExpLabel  [UILabel text=\"100xp / 1시간\"]",
				"LockedDescLabel  [UILabel text=\"계정 레벨 10이상 오픈\"]",
				"CostLabel  [UILabel text=\"1000\"]",
				"Label  [UILabel text=\"보석이 부족합니다.\"]",
				"messageLabel  [UILabel text=\"훈련을 종료하시겠습니까?\"]");
			// the Mage in slot 1 while it trains, the slot open again once it ended
			Assert.Matches("SLOT_001  \\[TrainingSlotController\\]\\n  LockedLayer \\(inactive\\)\\n  OpenLayer \\(inactive\\)\\n  TrainingLayer\\n(.*\\n)*?  HeroNameLabel  \\[UILabel text=\"Mage\"\\]", output);
			// After the confirm the same slot shows its open layer again, its training layer
			// hidden.
			Assert.Matches("훈련을 종료하시겠습니까\\?(.*\\n)*SLOT_001  \\[TrainingSlotController\\]\\n  LockedLayer \\(inactive\\)\\n  OpenLayer\\n  TrainingLayer \\(inactive\\)", output);
		}
	

		// The heroes not owned yet ("smith" has the Knight and the Archer): the hero table's others, one's info (HeroInfoController)
		[Fact]
		public void TheHeroesNotOwnedAreListedAndOneShowsItsInfo()
		{
			const string Locked = "Camera/04_Team/01_List/01_Unit_Locked/LockedUnitGrid";
			string output = Team("smith", "show " + Locked,
				"call " + Locked + "/RANK_10_0009_1000_000003_0/UnitCardController.showHeroInfo", "frames 10",
				"show Camera/04_Team/99_Popup/Popup_HeroInfo", "call HeroInfoController.setJobChangLayer", "frames 5",
				"show Camera/04_Team/99_Popup/Popup_HeroInfo/JobChangeLayer");

			Assert.DoesNotContain("Exception: System.DivideByZero", output);
			// The Knight, owned by smith, must not appear among the heroes not owned.
			Assert.DoesNotContain("RANK_10_0009_1000_000001_0", output);
			Shows(output,
				"RANK_10_0009_1000_000004_0  [UnitCardController]",
				"HeroNameLabel2  [UILabel text=\"Growth Slime\"]",
				"Popup_HeroInfo  [HeroInfoController]",
				"HeroPortrait  [UISprite spriteName=\"hero_3_3\"; HeroPortraitController]",
				"SkillNameLabel  [UILabel text=\"Guard\"]");
			// The lazy group stops at the popup's first HeroNameLabel, the Mage's.
			Assert.Matches("Popup_HeroInfo  \\[HeroInfoController\\]\\n(.*\\n)*?  HeroNameLabel  \\[UILabel text=\"Mage\"\\]", output);
			// its job tree (NewJobChangeTreeController): the hero's start job from the hero table, what it asks without the
			// hero's own level (a hero not owned), no button to change
			Assert.Matches("JobChangeLayer  \\[NewJobChangeTreeController\\]\\n  JobIconSprite  \\[UISprite spriteName=\"Icon_Job_Magic\"\\]\\n  JobNameLabel  \\[UILabel text=\"Mage\"\\]\\n(.*\\n)*?  RequireLevelLabel  \\[UILabel text=\"0\"\\]\\n  UnitLevelLabel  \\[UILabel text=\"\"\\](.*\\n)*?  DisableBtnLayer \\(inactive\\)\\n  NoMaterialBtnLayer \\(inactive\\)\\n  CurrentBtnLayer \\(inactive\\)\\n  ChangeBtnLayer \\(inactive\\)", output);
		}
	

		// A hero out of the attack team (unit/remove_team) from its info; "newbie"'s team has one hero, whom the code keeps
		[Fact]
		public void AHeroLeavesTheAttackTeamButTheLastOneStays()
		{
			// The same removal for both users; newbie's team has only this one hero.
			string[] leave = { "call Camera/04_Team/02_Attack/Member_1/Card/TeamUnitCardController.showDetail",
				"call Camera/04_Team/02_Attack/Member_1/Card/TeamUnitCardController.selectMember", "frames 5",
				"call UnitInfoController.removeFromTeam", "frames 20", "show Camera/Message_Toast(Clone)/PopUp/Label" };
			string tester = Team("tester", leave);
			string newbie = Team("newbie", leave);

			Assert.Contains("Label  [UILabel text=\"팀 해제를 완료했습니다.\"]", tester);
			Assert.Contains("Label  [UILabel text=\"적어도 한 명 이상의 영웅이 팀에 배치되어야 합니다.\"]", newbie);
			// The refusal must not also show the success toast.
			Assert.DoesNotContain("팀 해제를 완료했습니다.", newbie);
		}
	

		// Skills: a Squire of level 1 has no level-up point for its active skill (the code's toast); the Knight's goes to it
		[Fact]
		public void AnActiveSkillTakesAPointAndAHeroWithoutPointsIsRefused()
		{
			// The Squire 105 is refused, then the Knight's point is spent, leaving 1.
			string output = Team("tester",
				"call " + List + "/RANK_01_0008_0999_000004_105/UnitCardController.showHeroInfo", "frames 5",
				"call UnitInfoController.addActiveSkillPt", "frames 10", "show Camera/Message_Toast(Clone)/PopUp/Label",
				"call UnitInfoController.closeHeroPopup",
				"call " + List + "/RANK_00_0009_0995_000001_101/UnitCardController.showHeroInfo", "frames 5",
				"call UnitInfoController.addActiveSkillPt", "frames 20", "show " + Hero + "/SkillPointLabel");

			Assert.Contains("Label  [UILabel text=\"레벨 업 포인트가 부족합니다.\"]", output);
			Assert.Contains("SkillPointLabel  [UILabel text=\"1\"]", output);
		}
	

		// The heroes to grow with a growth essence (the inventory's material info, LevelHeroListController): each hero up to
		// level 30, level low first as its sort popup says
		[Fact]
		public void TheHeroesToGrowAreListedLevelLowFirst()
		{
			string output = Session.Play("tester", "frames 300", "call MenuController.setInventoryLayerFromLobby", "frames 10",
				"call NewMenuInvenInitializer.showEssenceList", "frames 20", "call InvenEssenceInfoController.showLevelUpHeroes",
				"frames 20", "show Camera/06_New_Inventory/02_Main/02_Material/Info_Material/LevelUpHeroLayer/Panel/HeroGrid");

			// The Knight (level 5) must come before the Mage (level 20), low level first.
			Assert.Matches("LV_00_0005_0009__000001_101  \\[UnitForLevelupController\\](.*\\n)*?    HeroLevelLabel  \\[UILabel text=\"LV5\"\\]", output);
			Shows(output, "LV_01_0020_0009__000003_103  [UnitForLevelupController]", "ExpPercLabel  [UILabel text=\"3.1%\"]");
		}
	}
}
