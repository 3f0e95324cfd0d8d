using System.Linq;
using System.Text;
using Xunit;

namespace Tests
{
	// Accessories (issue 16, job 2), from the inventory's button as the README runs it: the user "jeweler" (smith's two
	// heroes and 600 gold, data/jeweler/accessory/list: a Ruby Ring and a Sapphire Amulet) and the stand-in's items.
	public class AccessoryTests : InKorean
	{
		const string Inventory = "Camera/06_New_Inventory/02_Main/01_Inventory";
		const string Grid = Inventory + "/EquipGrid";

		// the game's log (its "request: <url>" lines) while the session runs
		static readonly StringBuilder log = new StringBuilder();

		static AccessoryTests()
		{
			UnityEngine.Application.RegisterLogCallbackThreaded(delegate(string message, string stackTrace, UnityEngine.LogType type)
			{
				lock (log)
					log.AppendLine(message);
			});
		}

		static int Sent(string path)
		{
			lock (log)
				return log.ToString().Split('\n').Count(l => l.TrimEnd().EndsWith("sqnd/" + path));
		}

		// The two accessories are listed among the items; the amulet goes on the knight (accessory/add_unit) and comes
		// off again (accessory/clear_unit_accessory); the ring is sold at its price (grade² × 50 × level: 50 gold).
		[Fact]
		public void TwoAccessoriesAreListedOneGoesOnAHeroAndComesOffOneIsSold()
		{
			lock (log)
				log.Clear();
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
			Assert.Equal(1, Sent("accessory/add_unit"));
			Assert.Equal(1, Sent("accessory/clear_unit_accessory"));
			Assert.Contains("<Ruby Ring>\n[FFFF00]50 골드[-]에 판매하시겠습니까?", output.Replace("\r", ""));
			Assert.Equal(1, Sent("accessory/sell_accessory"));
		}
	}
}
