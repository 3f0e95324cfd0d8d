using Xunit;

namespace Tests
{
	// The item bag's extension, as the README runs it: smith (500 gems) extends it for the 100 gems that
	// user_resource/resource asks (ITEM_BAG_EXTEND_COST).
	public class ItemBagTests
	{
		[Fact]
		public void TheBagIsExtendedForGems()
		{
			// The thirty frames after the extension give its answer time to close the popup and
			// raise the toast before both are shown again.
			string output = Session.Play("smith", "frames 300",
				"call MenuController.setInventoryLayerFromLobby",
				"call MainViewController.showItemInvenExtendPopup",
				"show 00_Common/Popup_ItemInvenExtend",
				"call ItemInventoryExtendController.extendItemInventory",
				"frames 30",
				"show 00_Common/Popup_ItemInvenExtend",
				"show Camera/Message_Toast(Clone)/PopUp/Label");
			Assert.DoesNotContain("exception", output);
			Assert.Contains("costLabel  [UILabel text=\"100\"]", output);
			Assert.Contains("bagCountLabel  [UILabel text=\"(현재 30/최대 200)\"]", output);
			// The second show of the popup must find it inactive, because the extension closed it.
			Assert.Contains("Popup_ItemInvenExtend (inactive)  [ItemInventoryExtendController]", output);
			Assert.Contains("Label  [UILabel text=\"장비 가방을 3칸 확장하였습니다.\"]", output);
		}
	}
}
