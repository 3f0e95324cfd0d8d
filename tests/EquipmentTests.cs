using System.IO;
using System.Text;
using Player;
using Xunit;

namespace Tests
{
	// The inventory, from the lobby's menu button, as the README runs it: the user "smith" (two heroes,
	// 600 gold) and the stand-in's four items.
	public class EquipmentTests
	{
		const string Inventory = "Camera/06_New_Inventory/02_Main/01_Inventory";
		const string Grid = Inventory + "/EquipGrid";
		const string Info = Inventory + "/Info_Equipment";
		const string LevelUp = Info + "/PopupParent/Popup_EquipLevelUp/ListController";

		// the game's log (its "request: <url>" lines, its exceptions) while the commands run
		static readonly StringBuilder log = new StringBuilder();

		/// <summary>
		/// The callback is threaded, so every append and the reads in Play lock the same
		/// StringBuilder; the log is static and shared by every Play call.
		/// </summary>
		static EquipmentTests()
		{
			UnityEngine.Application.RegisterLogCallbackThreaded(delegate(string message, string stackTrace, UnityEngine.LogType type)
			{
				lock (log)
					log.AppendLine(type + ": " + message);
			});
		}

		// As Session.Play, as smith, from the inventory button; the output of the commands and the game's log meanwhile
		static string Play(params string[] lines)
		{
			// One server for each Play call, disposed when the commands are done; its own output
			// goes to TextWriter.Null.
			using (GameServer.Server server = GameServer.Server.Start(TextWriter.Null))
			{
				StringWriter output = new StringWriter();
				ScenePlayer player = Session.LogIn("smith", output, 30);
				// The login settles over these frames; then the log and the output are emptied so
				// the request counts and texts come only from the commands below.
				player.Frames(300);
				lock (log)
					log.Clear();
				output.GetStringBuilder().Clear();
				Commands commands = new Commands(player, output);
				commands.Run("call MenuController.setInventoryLayerFromLobby");
				commands.Run("frames 10");
				foreach (string line in lines)
					commands.Run(line);
				// The log follows all the command output, so a position in the log says nothing
				// about when the line came relative to the output.
				lock (log)
					return output + log.ToString();
			}
		}

		[Fact]
		public void TheInventoryListsTheItemsHighestGradeFirst()
		{
			string output = Play("show Camera/06_New_Inventory",
				"call NewInvenEquipListController.OnOrderChange \"등급 낮은 순\"", "show " + Grid, "show " + Info + "/EquipNameLabel");
			// Without its first letter this matches both "Exception" and "exception".
			Assert.DoesNotContain("xception", output);
			// four items, sorted by EquipSort2's first choice (grade high): the boots (grade 3) first and shown
			Assert.Contains("EquipSort2  [UIPopupList selection=\"등급 높은 순\"]", output);
			Assert.Contains("RANK_0007_1_0999_0103_1003  [UserEquipMiniInfoController", output);
			Assert.Contains("RANK_0009_1_0999_0101_1004  [UserEquipMiniInfoController", output);
			// IndexOf takes first occurrences, which lie in the first dump, before the order
			// change: 1003, then 1002, then 1001.
			Assert.True(output.IndexOf("_0103_1003") < output.IndexOf("_0102_1002") && output.IndexOf("_0102_1002") < output.IndexOf("_0101_1001"));
			Assert.Contains("EquipNameLabel  [UILabel text=\"Swift Boots\"]", output);
			Assert.Contains("JobTypeLabel  [UILabel text=\"방어계열 신발\"]", output);
			Assert.Contains("Label  [UILabel text=\"민첩\"]", output);
			// Four items held of the inventory's 30.
			Assert.Contains("ItemCountLabel  [UILabel text=\"4 / 30\"]", output);
			// grade low first (EquipSort2's second choice): the slots renamed, the first iron sword (1001) shown
			Assert.Contains("RANK_0001_1_0995_0101_1001  [UserEquipMiniInfoController", output);
			Assert.Contains("RANK_0003_1_0999_0103_1003  [UserEquipMiniInfoController", output);
			Assert.Contains("EquipNameLabel  [UILabel text=\"Iron Sword\"]", output);
		}

		[Fact]
		public void TwoItemsGoOnAHeroAndOneComesOff()
		{
			string output = Play(
				"call InvenEquipInfoController.addEquip",
				"frames 5",
				"show " + Inventory + "/Popup_EquipHero/HeroGrid",
				"call ItemToHeroListController.selectUnit 501",
				"frames 30",
				"call " + Grid + "/RANK_0009_1_0995_0101_1001/UserEquipMiniInfoController.selectItem3",
				"call InvenEquipInfoController.addEquip",
				"call ItemToHeroListController.selectUnit 501",
				"frames 30",
				"show " + Inventory + "/Popup_EquipHero",
				"call InvenEquipInfoController.clearEquip",
				"frames 30");
			// Matches both "Exception" and "exception".
			Assert.DoesNotContain("xception", output);
			// the heroes that can wear the boots (defence, grade 3 or more): the knight, unit 501 (level 10), not the archer
			Assert.Contains("RANK_01_0007_0990_000001_501  [UnitForItemInfoController]", output);
			Assert.Contains("HeroLevelLabel  [UILabel text=\"10\"]", output);
			Assert.DoesNotContain("_502  [UnitForItemInfoController]", output);
			// Two addEquip and selectUnit pairs, so two add_unit requests; the login's requests
			// were cleared in Play.
			Assert.Equal(2, Count(output, "request: http://localhost:7000/sqnd/item/add_unit"));
			Assert.Contains("Popup_EquipHero (inactive)", output);
			Assert.Contains("request: http://localhost:7000/sqnd/item/clear_unit_item", output);
		}

		[Fact]
		public void ALevelUpCostsGoldAndTooLittleGoldGetsTheMessage()
		{
			string output = Play(
				"call InvenEquipInfoController.showGoldLvUpLayer",
				"frames 5",
				"call " + LevelUp + "/Panel/Scroll/EquipGrid/RANK_0001_1_0999_0101_1004/UserEquipMiniInfoController.selectLvSrcSell",
				"show " + LevelUp + "/CostLabel",
				"show " + LevelUp + "/ExpPercLabel",
				"call LvUpSrcEquipListController.LevelUpItem",
				"frames 30",
				"call " + LevelUp + "/Panel/Scroll/EquipGrid/RANK_0002_1_0998_0102_1002/UserEquipMiniInfoController.selectLvSrcSell",
				"show " + LevelUp + "/CostLabel",
				"call LvUpSrcEquipListController.LevelUpItem",
				"frames 5",
				"show Camera/Message_Toast(Clone)/PopUp/Label");
			Assert.DoesNotContain("xception", output);
			// a grade 1 material costs 500 (equipLevelUpCostByRank): the 600 gold pay it, a grade 2 one (1,000) not
			Assert.Contains("CostLabel  [UILabel text=\"500\"]", output);
			// the preview: the grade 1 sword gives 1 exp of the grade 3 boots' 4 a level (2^(grade-1), max_exps' BUILD_EXP)
			Assert.Contains("ExpPercLabel  [UILabel text=\"[00b4ff]25%[-]\"]", output);
			// After paying 500 of the 600 gold, 1,000 cannot be paid, so the second level-up sends
			// no request and gets the toast instead.
			Assert.Equal(1, Count(output, "request: http://localhost:7000/sqnd/item/equip_level_up"));
			Assert.Contains("CostLabel  [UILabel text=\"1,000\"]", output);
			Assert.Contains("Label  [UILabel text=\"골드가 부족합니다.\"]", output);
		}

		[Fact]
		public void TwoItemsAreSold()
		{
			string output = Play(
				"call " + Grid + "/RANK_0008_1_0998_0102_1002/UserEquipMiniInfoController.selectItem3",
				"call InvenEquipInfoController.sellEquip",
				"show 00_Common/messagePopup/messageLabel",
				"call MessageController.clickConfirm",
				"frames 30",
				"call " + Grid + "/RANK_0009_1_0999_0101_1004/UserEquipMiniInfoController.selectItem3",
				"call InvenEquipInfoController.sellEquip",
				"show 00_Common/messagePopup/messageLabel",
				"call MessageController.clickConfirm",
				"frames 30");
			Assert.DoesNotContain("xception", output);
			// the price is UserItem.SELL_COST (grade² x 50 x level)
			Assert.Contains("<Leather Armor>\n[FFFF00]400 골드[-]에 판매하시겠습니까?", output.Replace("\r", ""));
			Assert.Contains("<Iron Sword>\n[FFFF00]50 골드[-]에 판매하시겠습니까?", output.Replace("\r", ""));
			Assert.Equal(2, Count(output, "request: http://localhost:7000/sqnd/item/sell_item"));
		}

		[Fact]
		public void AnUpgradeShowsItsMaterialsDropPlacesAndMakesTheItem()
		{
			string drops = Info + "/PopupParent/Popup_EquipUpgrade/DropLocation/Panel/LocationGrid";
			string output = Play(
				"call " + Grid + "/RANK_0009_1_0995_0101_1001/UserEquipMiniInfoController.selectItem3",
				"call InvenEquipInfoController.showUpgradeInfo",
				"frames 10",
				"show " + Info + "/PopupParent/Popup_EquipUpgrade",
				"call EquipUpgradeController.UpgradeEquip",
				"frames 40");
			Assert.DoesNotContain("xception", output);
			// the recipe that takes the iron sword (max level) makes the steel sword for 500 gold
			Assert.Contains("NameLabel  [UILabel text=\"Steel Sword\"]", output);
			Assert.Contains("CostLabel  [UILabel text=\"500\"]", output);
			// its one material row, the iron sword; the second row, which the recipe lacks, is off
			Assert.Contains("Material1Controller  [RecipeMaterialController; UICheckbox isChecked=True]\n    MaterialSprite  [UISprite spriteName=\"0101\"]", output);
			Assert.Contains("Material2Controller (inactive)  [RecipeMaterialController]", output);
			// the iron sword's drop places (drop_list, boss_drop_list): stages 1 and 2 (stage 2 once, though the
			// table names it at two grades) and the boss of stage 2
			Assert.Contains("ITEM_0  [DropInfoController]", output);
			Assert.Contains("Label_2  [UILabel text=\"Forest 1\"]", output);
			Assert.Contains("ITEM_2  [DropInfoController]", output);
			// No fourth entry: ITEM_0 to ITEM_2 are stage 1, stage 2 once, and the boss.
			Assert.DoesNotContain("ITEM_3  [DropInfoController]", output);
			Assert.Contains("Boss", output);
			Assert.Contains("request: http://localhost:7000/sqnd/recipe/do_recipe", output);
		}

		/// <summary>
		/// Counts non-overlapping occurrences, resuming after each match; part must not be empty.
		/// </summary>
		static int Count(string text, string part)
		{
			int n = 0;
			for (int at = text.IndexOf(part); at >= 0; at = text.IndexOf(part, at + part.Length))
				n++;
			return n;
		}
	}
}
