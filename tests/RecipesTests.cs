using System.Linq;
using Xunit;

namespace Tests
{
	// Recipes, accessories, essences and runes (issue 16), from the lobby's buttons with the stand-in's data (tester:
	// growth essences 28 ×5 and 30 ×1 of user_resource/essence_list, the essence table resource/essence_list).
	public class RecipesTests
	{
		const string LevelUp = "Camera/04_Team/99_Popup/Popup_Hero/04_LevelUpLayer";

		// The hero's level-up with growth essences: the Knight's info, its level-up tab lists the four growth essences
		// (A.MEB's, none missing), a touch on one sends unit/levelup_material, whose answer (the Knight at level 6, one
		// essence less) the layer shows; one that the user has none of gets the code's toast.
		[Fact]
		public void AGrowthEssenceLevelsTheHeroUpAndOneThatIsUsedUpIsRefused()
		{
			string grow = LevelUp + "/GrowGrid/RANK_0009_0005_0028/GrowMiniSlotController.";
			string none = LevelUp + "/GrowGrid/RANK_0006_0000_0031/GrowMiniSlotController.";
			string output = Session.Play("tester", "frames 300", "call MenuController.setTeamLayerFromLobby", "frames 10",
				"call Camera/04_Team/02_Attack/Member_1/Card/TeamUnitCardController.showDetail",
				"call Camera/04_Team/02_Attack/Member_1/Card/TeamUnitCardController.selectMember", "frames 10",
				"call NewHeroInfoTabController.setLevelUpLayer", "frames 10", "show " + LevelUp,
				"call " + none + "addUnitExps", "call " + none + "endUnitExps", "call " + none + "addUnitExp",
				"show Camera/Message_Toast(Clone)/PopUp/Label",
				"call " + grow + "addUnitExps", "call " + grow + "endUnitExps", "call " + grow + "addUnitExp", "frames 20",
				"show " + LevelUp);

			Assert.DoesNotContain("has no receiver", output);
			string before = output.Substring(output.IndexOf("04_LevelUpLayer  [LevelUpListController]"));
			string after = output.Substring(output.LastIndexOf("04_LevelUpLayer  [LevelUpListController]"));
			Assert.Contains("SelectUnitLevelLabel  [UILabel text=\"5\"]", before);
			Assert.Contains("NameLabel  [UILabel text=\"Small Growth Stone\"]\n      CountLabel  [UILabel text=\"5\"]", before);
			Assert.Contains("RANK_0006_0000_0031", before);
			Assert.Contains("Label  [UILabel text=\"성장재료를 모두 소비했습니다.\"]", output);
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
			string output = Session.Play("tester", "frames 300", "call MenuController.setInventoryLayerFromLobby", "frames 10",
				"call NewMenuInvenInitializer.showEssenceList", "frames 20", "show " + Material,
				"call InvenEssenceInfoController.sellEssence", "frames 10", "call SellEssenceInfoController.sellEssence",
				"show Camera/Message_Toast(Clone)/PopUp/Label",
				"type " + Material + "/Popup_EssenceSell/SellCountLabel 3", "call SellEssenceInfoController.calcSellCost",
				"call SellEssenceInfoController.sellEssence", "show 00_Common/messagePopup/messageLabel",
				"call MessageController.clickConfirm", "frames 20", "show " + Material + "/Popup_EssenceSell");

			Assert.DoesNotContain("Exception", output);
			Assert.Contains("RANK_0008_0002_0002 (inactive)  [EssenceMiniSlotController; UICheckbox isChecked=True]\n      EssenceSprite  [UISprite spriteName=\"Essence_2\"]\n      NameLabel  [UILabel text=\"Silver Ore\"]", output);
			Assert.Contains("RANK_0009_0004_0001", output);
			Assert.DoesNotContain("Growth Stone", output);
			Assert.Contains("NameLabel  [UILabel text=\"Silver Ore\"]\n    EssenceSprite  [UISprite spriteName=\"Essence_2\"]\n    CountLabel  [UILabel text=\"보유 : 2\"]\n    TypeLabel  [UILabel text=\"장비제작재료\"]", output);
			Assert.Contains("Label  [UILabel text=\"판매할 재료의 갯수를 확인하세요.\"]", output);
			Assert.Contains("messageLabel  [UILabel text=\"60골드에 판매하시겠습니까?\"]", output);
			Assert.Contains("Popup_EssenceSell (inactive)  [SellEssenceInfoController]", output);
		}
	}
}
