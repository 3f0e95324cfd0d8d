using Xunit;

namespace Tests
{
	// Shop (issue 18): the shop layer, gold and tickets bought with gems or gold, gems for money refused.
	public class ShopTests : InKorean
	{
		const string Gold = "Popup_Purchase_Gem(Clone)/GoldLayer/grid/Slot_0";

		[Fact]
		public void TheShopListsTheStandInsProductsAndBuysWithGemsAndGoldOrRefuses()
		{
			string output = Session.Play("tester", "call MenuController.setShopLayer", "frames 10", "call ShopTabController.setTab3", "show 07_Shop",
				"call UserResourceController.goExchangeGold", "frames 10", "show Popup_Purchase_Gem(Clone)/GoldLayer",
				"call " + Gold + "0/BuyProductSlotController.purchase", "show 00_Common/messagePopup/messageLabel",
				"call MessageController.clickConfirm", "frames 10", "show Camera",
				"call " + Gold + "2/BuyProductSlotController.purchase", "call MessageController.clickConfirm", "frames 10", "show Camera",
				"call " + Gold + "3/BuyProductSlotController.purchase", "call MessageController.clickConfirm", "frames 10", "show Camera");

			Assert.Contains("07_Shop  [MenuStoreInitializer]", output);
			Assert.Contains("tabCheckboxs2  [UICheckbox isChecked=True]", output);
			Assert.Contains("productValueLabel  [UILabel text=\"Gold 100,000\"]", output);
			Assert.Contains("paymentValueLabel  [UILabel text=\"50,000\"]", output);
			Assert.Contains("messageLabel  [UILabel text=\"골드 10000개를 구매하시겠습니까?\"]", output);
			Assert.Contains("Label  [UILabel text=\"구매를 완료했습니다.\"]", output);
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
		public void AResourceExchangeShowsItsOfferAndRuns()
		{
			string output = Session.Play("tester", "call MenuController.setShopLayer", "open ResourceExchangeController",
				"call ResourceExchangeController.setType TICKET", "frames 10", "show ResourceExchangeController",
				"call ResourceExchangeController.doExchangeResource", "frames 20", "show Camera");

			Assert.Contains("ResourceCountLabel  [UILabel text=\"x10\"]", output);
			Assert.Contains("(오늘 구입가능: 3)", output);
			Assert.Contains("Label  [UILabel text=\"구매에 성공하였습니다.\"]", output);
		}

		[Fact]
		public void APackagesInfoShowsAndItsPurchaseIsRefused()
		{
			string output = Session.Play("tester", "call MenuController.setShopLayer", "open PackageProductListController", "frames 10",
				"show 00_Common/packageProductPopup", "call PackageProductController.buyProduct", "call MessageController.clickConfirm",
				"frames 10", "show Camera");

			Assert.Contains("PurchaseCntLabel  [UILabel text=\"구매횟수 : 1 / 3\"]", output);
			Assert.Contains("Label  [UILabel text=\"PAYMENT_REFUSED\"]", output);
		}

		[Fact]
		public void TheVipScreenShowsEachLevelsBenefitsAndTheGemsToReachIt()
		{
			string output = Session.Play("tester", "call MenuController.setShopLayer", "open VIPInfoController",
				"call VIPInfoController.setVipInfo 1", "frames 2", "call VIPInfoController.nextLevel", "frames 2", "show VIPInfoController",
				"open PackagePurchaseController", "frames 10", "show PackagePurchaseController");

			Assert.Contains("curVIPTitleLabel  [UILabel text=\"2\"]", output);
			Assert.Contains("누적 충전 500보석에 도달하면", output);
			Assert.Contains("upgradeLabel  [UILabel text=\"+10%\"]", output);
			Assert.Contains("userVipLevelExpLabel  [UILabel text=\"0/100\"]", output);
		}

		[Fact]
		public void ACouponWantsItsCodeThenIsProcessed()
		{
			string output = Session.Play("tester", "open PromotionController", "call PromotionController.processCoupon", "frames 2",
				"show Camera", "type PromotionController/couponCode WELCOME2026", "call PromotionController.processCoupon", "frames 10",
				"show Camera");

			Assert.Contains("Label  [UILabel text=\"쿠폰 코드를 입력해 주세요.\"]", output);
			Assert.Contains("Label  [UILabel text=\"쿠폰에 따른 보상을 완료하였습니다. 편지함을 확인해 주세요.\"]", output);
		}

		[Fact]
		public void AGiftsAttachmentIsReceivedWithTheCodesMessage()
		{
			string output = Session.Play("summoner", "open GiftController", "call GiftController.getAttach 1", "frames 20", "show Camera");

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

		[Fact]
		public void AStorePackageForMoneyIsRefusedByTheLineSdk()
		{
			string output = Session.Play("tester", "open PackageProductListController", "frames 10", "open StorePackageController",
				"call StorePackageController.buyProduct 2", "call MessageController.clickConfirm", "frames 20", "show Camera");

			Assert.Contains("Label  [UILabel text=\"정보를 불러오는 중 에러가 발생했습니다.\"]", output);
			Assert.DoesNotContain("아이템 구매를 완료하였습니다", output);
		}
	}
}
