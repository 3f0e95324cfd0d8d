using Xunit;

namespace Tests
{
	// Shop (issue 18), from the lobby's buttons: the shop layer, gold and tickets bought with gems or gold, the black market,
	// the package icon's package, the account layer's VIP screen, a gift from the mailbox, gems for money refused.
	public class ShopTests
	{
		const string Gold = "Popup_Purchase_Gem(Clone)/GoldLayer/grid/Slot_0";

		[Fact]
		public void TheShopListsTheStandInsProductsAndBuysWithGemsAndGoldOrRefuses()
		{
			string output = Session.Play("tester", "call MenuController.setShopLayer", "frames 10", "call ShopTabController.setTab3", "show 07_Shop",
				"call UserResourceController.goExchangeGold", "frames 10", "show Popup_Purchase_Gem(Clone)/GoldLayer",
				"call " + Gold + "0/BuyProductSlotController.purchase", "show 00_Common/messagePopup/messageLabel",
				"call MessageController.clickConfirm", "frames 10", "show Camera",
				"until 00_Common/TopMenu/goldLabel 20000", "show 00_Common/TopMenu",
				"call " + Gold + "2/BuyProductSlotController.purchase", "call MessageController.clickConfirm", "frames 10", "show Camera",
				"call " + Gold + "3/BuyProductSlotController.purchase", "call MessageController.clickConfirm", "frames 10", "show Camera");

			Assert.Contains("07_Shop  [MenuStoreInitializer]", output);
			Assert.Contains("tabCheckboxs2  [UICheckbox isChecked=True]", output);
			Assert.Contains("productValueLabel  [UILabel text=\"Gold 100,000\"]", output);
			Assert.Contains("paymentValueLabel  [UILabel text=\"50,000\"]", output);
			Assert.Contains("messageLabel  [UILabel text=\"골드 10000개를 구매하시겠습니까?\"]", output);
			Assert.Contains("Label  [UILabel text=\"구매를 완료했습니다.\"]", output);
			// the top bar as the stand-in answers after store/buy_product (data/tester/after/store/buy_product/): 100 gems for 10,000 gold
			Assert.Contains("gemLabel  [UILabel text=\"\"; NumberSpinner]\n    label  [UILabel text=\"400\"]", output.Replace("\r", ""));
			Assert.Contains("goldLabel  [UILabel text=\"\"; NumberSpinner]\n    label  [UILabel text=\"20000\"]", output.Replace("\r", ""));
			Assert.Contains("Label  [UILabel text=\"골드가 부족합니다.\"]", output);
		}

		[Fact]
		public void TheBlackMarketShowsBuysRefusesAndRefreshes()
		{
			const string Slot = "07_Shop/BlackMarket/Panel/ProductGrid/ProductSlotPrefab(Clone)";
			string output = Session.Play("summoner", "call MenuController.setShopLayer", "frames 10", "show 07_Shop/BlackMarket/Panel",
				"call " + Slot + "/MarketProductSlotController.selectProduct", "frames 2", "show 07_Shop/BlackMarket/BuyMarketPopup",
				"call MarketPopupController.buyProduct", "show 00_Common/messagePopup/messageLabel",
				"call MessageController.clickConfirm", "frames 20", "show " + Slot + "/SoldLayer",
				"call MarketController.refreshMarket", "call MessageController.clickConfirm", "frames 20", "show 07_Shop/BlackMarket/Panel",
				"call " + Slot + "/MarketProductSlotController.selectProduct", "call MarketPopupController.buyProduct",
				"show 00_Common/messagePopup/messageLabel", "call MessageController.clickConfirm", "frames 10", "show " + Slot + "/SoldLayer");

			Assert.Contains("Label  [UILabel text=\"Archer\"]", output);
			Assert.Contains("CostLabel  [UILabel text=\"900\"]", output);
			Assert.Contains("JobNameLabel  [UILabel text=\"Knight\"]", output);
			Assert.Contains("messageLabel  [UILabel text=\"이 상품을 골드 3,000개로 구매하시겠습니까?\"]", output);
			Assert.Contains("SoldLayer\n", output.Replace("\r", ""));
			Assert.Contains("messageLabel  [UILabel text=\"이 상품을 보석 900개로 구매하시겠습니까?\"]", output);
			Assert.EndsWith("SoldLayer (inactive)\n", output.Replace("\r", ""));
		}

		[Fact]
		public void APackagesInfoShowsFromTheLobbysPackageIconAndItsPurchaseIsRefused()
		{
			string output = Session.Play("tester", "call PackageIconController.loadPackage",
				"until 00_Common/packageProductPopup 구매횟수", "show 99_PopUp/03_Center_PopUp/Popup_PackageList/Grid",
				"show 00_Common/packageProductPopup", "call 00_Common/packageProductPopup/PackageProductController.buyProduct",
				"call MessageController.clickConfirm", "frames 10", "show Camera");

			// store/package_list: the starter package is sold out (1 / 1), so the info shows the hero package
			Assert.Contains("ProductInfo(Clone)  [PackageProductController]", output);
			Assert.Contains("PurchaseCntLabel  [UILabel text=\"구매횟수 : 1 / 3\"]", output);
			Assert.Contains("Label  [UILabel text=\"PAYMENT_REFUSED\"]", output);
		}

		[Fact]
		public void TheAccountLayersVipScreenShowsEachLevelsBenefitsAndThePackagePopupTheVipPoints()
		{
			const string Account = "00_Common/AccountInfoLayer/AccountInfo";
			string output = Session.Play("tester", "call MenuController.setAccountInfoLayer", "frames 5",
				"call VIPInfoController.nextLevel", "frames 2", "show " + Account + "/UserAccountInfo/VIPInfo",
				"call UserAccountInfoController.show_package_gem", "frames 10", "show " + Account + "/PackagePurchase");

			Assert.Contains("curVIPTitleLabel  [UILabel text=\"2\"]", output);
			Assert.Contains("누적 충전 500보석에 도달하면", output);
			Assert.Contains("upgradeLabel  [UILabel text=\"+10%\"]", output);
			Assert.Contains("userVipLevelLeftToNextLabel  [UILabel text=\"¥10 구매시 VIP 1\"]", output);
			Assert.Contains("userVipLevelExpLabel  [UILabel text=\"0/100\"]", output);
		}

		[Fact]
		public void AGiftsAttachmentIsReceivedFromTheMailboxsGiftTab()
		{
			string output = Session.Play("summoner", "call MenuController.setMailLayer", "frames 20",
				"call MessageMainController.setGiftMessageLayer", "frames 10",
				"call Popup_Message/03_Gift/List/slotGrid/MSG_2/MessageInfoController.getAttach", "frames 20", "show Camera");

			Assert.Contains("Label  [UILabel text=\"보석 50개를 선물 받았습니다.\"]", output);
		}

		[Fact]
		public void GemsForMoneyAreRefusedAndNoGemIsAdded()
		{
			string output = Session.Play("tester", "call UserResourceController.showPurchaseGem", "frames 10",
				"show Popup_Purchase_Gem(Clone)/GemLayer",
				"call Popup_Purchase_Gem(Clone)/GemLayer/grid/Slot_01/PaymentGemSlotController.purchase",
				"call MessageController.clickConfirm", "frames 10", "show Camera", "show 00_Common/TopMenu/gemLabel");

			Assert.Contains("productValueLabel  [UILabel text=\"Gem 1,000+200\"]", output);
			Assert.Contains("Label  [UILabel text=\"PAYMENT_REFUSED\"]", output);
			Assert.DoesNotContain("구매를 완료했습니다", output);
			Assert.Contains("label  [UILabel text=\"500\"]", output);
		}
	}
}
