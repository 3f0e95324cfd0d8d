using System.Linq;
using System.Text;
using Xunit;

namespace Tests
{
	// Recipes, accessories, essences and runes, from the lobby's buttons with the stand-in's data (tester:
	// growth essences 28 ×5 and 30 ×1 of user_resource/essence_list, the essence table resource/essence_list).
	public class RecipesTests
	{
		const string LevelUp = "Camera/04_Team/99_Popup/Popup_Hero/04_LevelUpLayer";

		// the game's log (its "request: <url>" lines): what the session sent to the stand-in
		static readonly StringBuilder log = new StringBuilder();

		/// <summary>
		/// Registered once per process in the static constructor; the callback can run on another
		/// thread, hence the lock.
		/// </summary>
		static RecipesTests()
		{
			UnityEngine.Application.RegisterLogCallbackThreaded(delegate(string message, string stackTrace, UnityEngine.LogType type)
			{
				lock (log)
					log.AppendLine(message);
			});
		}

		// how many times the session sent that path
		static int Sent(string path)
		{
			// Split('\n') leaves a trailing "\r" on Windows line ends; TrimEnd drops it before the
			// match at the line's end.
			lock (log)
				return log.ToString().Split('\n').Count(l => l.TrimEnd().EndsWith("sqnd/" + path));
		}

		// The hero's level-up with growth essences: the Knight's info, its level-up tab lists the four growth essences
		// (A.MEB's, none missing), a touch on one sends unit/levelup_material, whose answer (the Knight at level 6, one
		// essence less) the layer shows; one that the user has none of gets the code's toast.
		[Fact]
		public void AGrowthEssenceLevelsTheHeroUpAndOneThatIsUsedUpIsRefused()
		{
			// The log is static and outlives each test, so it is cleared to make Sent count this
			// session alone.
			lock (log)
				log.Clear();
			// A slot of an essence the user holds 5 of.
			string grow = LevelUp + "/GrowGrid/RANK_0009_0005_0028/GrowMiniSlotController.";
			// A slot of an essence the user holds none of.
			string none = LevelUp + "/GrowGrid/RANK_0006_0000_0031/GrowMiniSlotController.";
			// "frames 300" lets the log-in finish before the lobby's buttons are used.
			string output = Session.Play("tester", "frames 300", "call MenuController.setTeamLayerFromLobby", "frames 10",
				"call Camera/04_Team/02_Attack/Member_1/Card/TeamUnitCardController.showDetail",
				"call Camera/04_Team/02_Attack/Member_1/Card/TeamUnitCardController.selectMember", "frames 10",
				"call NewHeroInfoTabController.setLevelUpLayer", "frames 10", "show " + LevelUp,
				"call " + none + "addUnitExps", "call " + none + "endUnitExps", "call " + none + "addUnitExp",
				"show Camera/Message_Toast(Clone)/PopUp/Label",
				"call " + grow + "addUnitExps", "call " + grow + "endUnitExps", "call " + grow + "addUnitExp", "frames 20",
				"show " + LevelUp);

			// A call that reaches no object fails the test here, not as a later, less clear
			// mismatch.
			Assert.DoesNotContain("has no receiver", output);
			// The first dump of the layer, from before any touch.
			string before = output.Substring(output.IndexOf("04_LevelUpLayer  [LevelUpListController]"));
			// The last dump, from after the level-up's answer.
			string after = output.Substring(output.LastIndexOf("04_LevelUpLayer  [LevelUpListController]"));
			Assert.Contains("SelectUnitLevelLabel  [UILabel text=\"5\"]", before);
			Assert.Contains("NameLabel  [UILabel text=\"Small Growth Stone\"]\n      CountLabel  [UILabel text=\"5\"]", before);
			Assert.Contains("RANK_0006_0000_0031", before);
			Assert.Contains("Label  [UILabel text=\"성장재료를 모두 소비했습니다.\"]", output);
			// Only the held essence's touch sends the request: exactly once.
			Assert.Equal(1, Sent("unit/levelup_material"));
			// Level 5 before, 6 after, and the count goes from 5 to 4.
			Assert.Contains("SelectUnitLevelLabel  [UILabel text=\"6\"]", after);
			Assert.Contains("NameLabel  [UILabel text=\"Small Growth Stone\"]\n      CountLabel  [UILabel text=\"4\"]", after);
		}
			// The inventory's material tab: the essences that are not growth ones (Silver Ore ×2, Iron Ore ×4; grade high
		// first), the first one's info; its sell popup refuses a count of none with the code's toast, caps 3 at the 2 held
		// (2 × the 30 gold of item/sell_essence_cost), asks, and sends item/sell_essence on the confirmation.
		[Fact]
		public void TheMaterialTabListsTwoEssencesAndSellsOne()
		{
			const string Material = "Camera/06_New_Inventory/02_Main/02_Material";
			// "type" puts 3 into the count label before calcSellCost reads it.
			string output = Session.Play("tester", "frames 300", "call MenuController.setInventoryLayerFromLobby", "frames 10",
				"call NewMenuInvenInitializer.showEssenceList", "frames 20", "show " + Material,
				"call InvenEssenceInfoController.sellEssence", "frames 10", "call SellEssenceInfoController.sellEssence",
				"show Camera/Message_Toast(Clone)/PopUp/Label",
				"type " + Material + "/Popup_EssenceSell/SellCountLabel 3", "call SellEssenceInfoController.calcSellCost",
				"call SellEssenceInfoController.sellEssence", "show 00_Common/messagePopup/messageLabel",
				"call MessageController.clickConfirm", "frames 20", "show " + Material + "/Popup_EssenceSell");

			Assert.DoesNotContain("Exception", output);
			// The checked slot is the one whose info is shown, Silver Ore, which has the higher
			// grade.
			Assert.Contains("RANK_0008_0002_0002  [EssenceMiniSlotController; UICheckbox isChecked=True]\n      EssenceSprite  [UISprite spriteName=\"Essence_2\"]\n      NameLabel  [UILabel text=\"Silver Ore\"]", output);
			Assert.Contains("RANK_0009_0004_0001", output);
			// Growth essences belong to the level-up, not to this tab.
			Assert.DoesNotContain("Growth Stone", output);
			Assert.Contains("NameLabel  [UILabel text=\"Silver Ore\"]\n    EssenceSprite  [UISprite spriteName=\"Essence_2\"]\n    CountLabel  [UILabel text=\"보유 : 2\"]\n    TypeLabel  [UILabel text=\"장비제작재료\"]", output);
			Assert.Contains("Label  [UILabel text=\"판매할 재료의 갯수를 확인하세요.\"]", output);
			// 3 asked, capped at the 2 held: 2 × 30 = 60 gold.
			Assert.Contains("messageLabel  [UILabel text=\"60골드에 판매하시겠습니까?\"]", output);
			// The popup closes once the sale is confirmed.
			Assert.Contains("Popup_EssenceSell (inactive)  [SellEssenceInfoController]", output);
		}
			// A recipe from the item book's accessory tab: the Ruby Ring's detail opens its recipe (Iron Ore 4 of 2, Silver Ore
		// 2 of 1, 100 gold), the make sends recipe/do_recipe and its close says it is done; the Sapphire Amulet's recipe lacks
		// materials (Silver Ore 2 of 5, no Ruby Ring): no make button, and the missing ore shows its drop places.
		[Fact]
		public void ARecipeOfTwoMaterialsIsMadeAndOneWithAMaterialMissingShowsWhereItDrops()
		{
			const string Book = "00_Common/BookLayer/ItemBookLayer/AccessoryBook";
			const string Combine = Book + "/AccInfo/Popup_Recipe/RecipeCombine";
			// Cleared so the counts of do_recipe and accessory/list below are this session's
			// alone.
			lock (log)
				log.Clear();
			string output = Session.Play("tester", "frames 300", "call MenuController.setBookLayer",
				"call MenuController.setItemBookLayerFromEmpty", "frames 10", "call AccDetailInfoController.showRecipe", "frames 10",
				"show " + Combine, "call RecipeCombineController.doRecipe", "frames 10", "call RecipeCombineController.closeRecipe",
				"show 00_Common/messagePopup/messageLabel", "call MessageController.clickConfirm",
				"call " + Book + "/RowPrefab(Clone)/itemControllers1/ItemBookInfoController.showDetail",
				"call AccDetailInfoController.showRecipe", "frames 10", "show " + Combine,
				"call RecipeCombineController.setNext1", "frames 10", "show " + Combine + "/RecipeDropLayer");

			// The amulet's name splits the output: before it only the ring's recipe shows.
			int second = output.IndexOf("NameLabel  [UILabel text=\"Sapphire Amulet\"]");
			// Greater than 0, so the ring's part can't be empty.
			Assert.True(second > 0);
			string first = output.Substring(0, second);
			// Held over needed: 4 of 2 is enough.
			Assert.Contains("NameLabel  [UILabel text=\"Iron Ore\"]\n    CountLabel  [UILabel text=\"4/2\"]", first);
			Assert.Contains("NameLabel  [UILabel text=\"Silver Ore\"]\n    CountLabel  [UILabel text=\"2/1\"]", first);
			Assert.Contains("  CombineBtnLayer\n", first);
			Assert.Contains("CostLabel  [UILabel text=\"100\"]", first);
			Assert.Contains("messageLabel  [UILabel text=\"장비 제작을 완료했습니다.\"]", first);
			Assert.Equal(1, Sent("recipe/do_recipe"));
			Assert.Equal(2, Sent("accessory/list"));  // the log-in's and the one that takes the made accessory in
			string rest = output.Substring(second);
			// 2 of 5: short of Silver Ore.
			Assert.Contains("NameLabel  [UILabel text=\"Silver Ore\"]\n    CountLabel  [UILabel text=\"2/5\"]", rest);
			Assert.Contains("NameLabel  [UILabel text=\"Ruby Ring\"]\n    CountLabel  [UILabel text=\"0/1\"]", rest);
			// With a material short, the make button's layer stays hidden.
			Assert.Contains("CombineBtnLayer (inactive)", rest);
			Assert.Contains("ITEM_0  [DropInfoController]", rest);
			Assert.Contains("Label_2  [UILabel text=\"Forest 1\"]", rest);
			Assert.Contains("Label_2  [UILabel text=\"Forest 2\"]", rest);
		}
			// Runes: the stage info's rune popup lists A.VY's two runes (resource/rune_list); choosing the Rune of Ice (kept in
		// the setting MY_RUNE_IDX) changes the rune that the stage info shows; the Rune of Fire is chosen again at the end,
		// as the other sessions of this process find it.
		[Fact]
		public void TheRunePopupListsTheRunesAndTheChosenOneShowsOnTheStageInfo()
		{
			const string Runes = "99_PopUp/03_Center_PopUp/Popup_Rune/RuneList/";
			const string Shown = "Camera/02_01_Adventure/Popup_StageInfo/RuneButton";
			string output = Session.Play("tester", "frames 300", "call MenuController.setAdventureLayer",
				"call MenuController.setStage 1", "frames 10", "call MenuController.setStage 1", "frames 20",
				"call StageInfoController.showRune", "call " + Runes + "Grid/RUNE_1/RuneDPController.changeRune",
				"show 99_PopUp/03_Center_PopUp/Popup_Rune", "show " + Shown,
				"call " + Runes + "Grid/RUNE_2/RuneDPController.changeRune", "show " + Shown, "show " + Runes + "Grid",
				"call " + Runes + "Grid/RUNE_1/RuneDPController.changeRune", "show " + Shown);

			// the copies of the rune prefab are active, and their marks follow the change (the Rune of Ice's, after it)
			Assert.Contains("RUNE_1  [RuneDPController]\n        runeIconSprite  [UISprite spriteName=\"rune_1\"]\n        runeNameLabel  [UILabel text=\"Rune of Fire\"]", output);
			Assert.Contains("RUNE_2  [RuneDPController]\n        runeIconSprite  [UISprite spriteName=\"rune_2\"]\n        runeNameLabel  [UILabel text=\"Rune of Ice\"]", output);
			// The grid's own dump, which starts with RUNE_1 at the top.
			string marks = output.Substring(output.IndexOf("Grid  [UIGrid]\n  RUNE_1"));
			Assert.Contains("Rune of Fire\"]\n    runeDescriptionLabel  [UILabel text=\"The party's attacks burn.\"]\n    ChangeButton\n    currentMarkLayer (inactive)", marks);
			Assert.Contains("Rune of Ice\"]\n    runeDescriptionLabel  [UILabel text=\"The party's attacks slow.\"]\n    ChangeButton (inactive)\n    currentMarkLayer\n", marks);
			// Each stage-info dump is cut at its first ChangeButton, so only that button's rune
			// name and description are compared; three shows give three parts.
			string[] shown = output.Split("RuneButton  [RuneDPController]").Skip(1).Select(t => t.Substring(0, t.IndexOf("ChangeButton"))).ToArray();
			Assert.Equal(3, shown.Length);
			Assert.Contains("Rune of Fire", shown[0]);
			Assert.Contains("runeNameLabel  [UILabel text=\"Rune of Ice\"]\n  runeDescriptionLabel  [UILabel text=\"The party's attacks slow.\"]", shown[1]);
			// Back to the Rune of Fire, the one the later sessions find chosen.
			Assert.Contains("Rune of Fire", shown[2]);
		}

		// Accessories, from the inventory's button as the user "jeweler" (smith's two heroes, data/jeweler/accessory/list:
		// a Ruby Ring and a Sapphire Amulet): the two are listed among the items; the amulet goes on the knight (accessory/add_unit) and comes
		// off again (accessory/clear_unit_accessory); the ring is sold at its price (grade² × 50 × level: 50 gold).
		[Fact]
		public void TwoAccessoriesAreListedOneGoesOnAHeroAndComesOffOneIsSold()
		{
			const string Inventory = "Camera/06_New_Inventory/02_Main/01_Inventory";
			const string Grid = Inventory + "/EquipGrid";
			lock (log)
				log.Clear();
			// selectUnit 501 picks the hero whose slot ends in 501.
			string output = Session.Play("jeweler", "frames 300", "call MenuController.setInventoryLayerFromLobby", "frames 10",
				"show " + Grid,
				"call " + Grid + "/RANK_0008_1_0998_0002_2002/UserEquipMiniInfoController.selectItem3",
				"show " + Inventory + "/Info_Equipment/JobTypeLabel",
				"call InvenEquipInfoController.addEquip", "frames 5", "show " + Inventory + "/Popup_EquipHero/HeroGrid",
				"call ItemToHeroListController.selectUnit 501", "frames 30",
				"call " + Grid + "/RANK_0008_1_0998_0002_2002/UserEquipMiniInfoController.selectItem3",
				"call InvenEquipInfoController.clearEquip", "frames 30",
				"call " + Grid + "/RANK_0009_1_0999_0001_2001/UserEquipMiniInfoController.selectItem3",
				"call InvenEquipInfoController.sellEquip", "frames 10", "show 00_Common/messagePopup/messageLabel",
				"call MessageController.clickConfirm", "frames 30");

			Assert.DoesNotContain("xception", output);
			Assert.Contains("RANK_0008_1_0998_0002_2002  [UserEquipMiniInfoController", output);
			Assert.Contains("NameLabel  [UILabel text=\"Sapphire Amulet\"]", output);
			Assert.Contains("RANK_0009_1_0999_0001_2001  [UserEquipMiniInfoController", output);
			Assert.Contains("NameLabel  [UILabel text=\"Ruby Ring\"]", output);
			Assert.Contains("JobTypeLabel  [UILabel text=\"장신구\"]", output);
			// both heroes (grade 3) may wear the grade 2 amulet
			Assert.Contains("RANK_01_0007_0990_000001_501  [UnitForItemInfoController]", output);
			Assert.Contains("RANK_01_0007_0992_000002_502  [UnitForItemInfoController]", output);
			// Put on and taken off again, once each.
			Assert.Equal(1, Sent("accessory/add_unit"));
			Assert.Equal(1, Sent("accessory/clear_unit_accessory"));
			// Only grade 1 at level 1 gives 50 gold: 1² × 50 × 1. The "\r" are dropped so the
			// two-line text matches on Windows too.
			Assert.Contains("<Ruby Ring>\n[FFFF00]50 골드[-]에 판매하시겠습니까?", output.Replace("\r", ""));
			Assert.Equal(1, Sent("accessory/sell_accessory"));
		}
	}
}
