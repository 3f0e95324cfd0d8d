/*
 * Checks the shop screens end to end through Session.Play, which logs a user in against the local
 * game server and replays a list of console commands. Each test builds one command list, runs it
 * in a fresh game, and asserts on the text dump that the show commands print. Lines that begin
 * with "until" only poll and add nothing to the output, so a show follows any state a test checks.
 * The user ID chosen ("tester", "summoner", "poor") selects which recorded server answers the
 * session gets.
 */
using Xunit;

namespace Tests
{
	// Shop, from the lobby's buttons: the shop layer, gold and tickets bought with gems or gold, the black market,
	// the package icon's package, the account layer's VIP screen, a gift from the mailbox, gems for money refused.
	public class ShopTests
	{
		/// <summary>
		/// Slot path prefix that the tests finish with one digit: Gold + "0" is Slot_00, Gold + "2"
		/// is Slot_02 and Gold + "3" is Slot_03.
		/// </summary>
		const string Gold = "Popup_Purchase_Gem(Clone)/GoldLayer/grid/Slot_0";

		[Fact]
		public void TheShopListsTheStandInsProductsAndBuysWithGemsAndGoldOrRefuses()
		{
			// Buys Slot_00 and then waits with "until" for the top bar's gold to read 20000,
			// because the server's answer arrives some frames later. Slot_02 and Slot_03 are then
			// tried without enough gold, and the "show Camera" after each one prints the popup
			// that results.
			string output = Session.Play("tester", "call MenuController.setShopLayer", "frames 10", "call ShopTabController.setTab3", "show 07_Shop",
				"call UserResourceController.goExchangeGold", "frames 10", "show Popup_Purchase_Gem(Clone)/GoldLayer",
				"call " + Gold + "0/BuyProductSlotController.purchase", "show 00_Common/messagePopup/messageLabel",
				"call MessageController.clickConfirm", "frames 10", "show Camera",
				"until 00_Common/TopMenu/goldLabel 20000", "show 00_Common/TopMenu",
				"call " + Gold + "2/BuyProductSlotController.purchase", "call MessageController.clickConfirm", "frames 10", "show Camera",
				"call " + Gold + "3/BuyProductSlotController.purchase", "call MessageController.clickConfirm", "frames 10", "show Camera");

			// The show dump prints each object's name, two spaces, and its components in brackets.
			// An object printed without "(inactive)" is active.
			Assert.Contains("07_Shop  [MenuStoreInitializer]", output);
			// The assertion expects setTab3 to leave the checkbox numbered 2 checked.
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
			// Every call and show that follows goes through this same product slot path, both
			// before and after the market is refreshed.
			const string Slot = "07_Shop/BlackMarket/Panel/ProductGrid/ProductSlotPrefab(Clone)";
			// The first purchase shows the gold confirmation, and the slot's SoldLayer is printed
			// after it. Then refreshMarket is confirmed, the same slot is bought again for gems,
			// and SoldLayer is printed once more at the very end.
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
			// An active SoldLayer has no child objects or components, so its name is followed
			// directly by a newline.
			Assert.Contains("SoldLayer\n", output.Replace("\r", ""));
			Assert.Contains("messageLabel  [UILabel text=\"이 상품을 보석 900개로 구매하시겠습니까?\"]", output);
			// The last command is a show of SoldLayer, so EndsWith checks the state after the
			// second purchase only.
			Assert.EndsWith("SoldLayer (inactive)\n", output.Replace("\r", ""));
		}

		[Fact]
		public void APackagesInfoShowsFromTheLobbysPackageIconAndItsPurchaseIsRefused()
		{
			// the package list loads from the log-in alone (PackageIconController, once the tutorial's dialogue panel is hidden)
			string output = Session.Play("tester", "until 00_Common/packageProductPopup 구매횟수", "show 99_PopUp/03_Center_PopUp/Popup_PackageList/Grid",
				"show 00_Common/packageProductPopup", "call 00_Common/packageProductPopup/PackageProductController.buyProduct",
				"call MessageController.clickConfirm", "frames 10", "show Camera");

			// store/package_list: the starter package is sold out (1 / 1), so the info shows the hero package
			Assert.Contains("ProductInfo(Clone)  [PackageProductController]", output);
			// asked three times at the log-in, the list holds each of its four packages once
			string grid = output.Substring(output.IndexOf("\nGrid  [UIGrid]"));
			// The text is sliced from the grid's header line to the next show's root line
			// "packageProductPopup  [", so only the grid's children are counted. An entry
			// duplicated by the repeated loads would make the count exceed 4.
			Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(grid.Substring(0, grid.IndexOf("packageProductPopup  [")), "ProductInfo\\(Clone\\)").Count);
			// The popup is reached by waiting for this same "구매횟수" text, so the label has already
			// been filled in by the time it is shown.
			Assert.Contains("PurchaseCntLabel  [UILabel text=\"구매횟수 : 1 / 3\"]", output);
			Assert.Contains("Label  [UILabel text=\"PAYMENT_REFUSED\"]", output);
		}

		[Fact]
		public void TheAccountLayersVipScreenShowsEachLevelsBenefitsAndThePackagePopupTheVipPoints()
		{
			const string Account = "00_Common/AccountInfoLayer/AccountInfo";
			// nextLevel moves the VIP info one level forward, and the screen is then shown.
			// show_package_gem opens the package purchase panel that carries the user's own VIP
			// progress.
			string output = Session.Play("tester", "call MenuController.setAccountInfoLayer", "frames 5",
				"call VIPInfoController.nextLevel", "frames 2", "show " + Account + "/UserAccountInfo/VIPInfo",
				"call UserAccountInfoController.show_package_gem", "frames 10", "show " + Account + "/PackagePurchase");

			Assert.Contains("curVIPTitleLabel  [UILabel text=\"2\"]", output);
			Assert.Contains("누적 충전 500보석에 도달하면", output);
			Assert.Contains("upgradeLabel  [UILabel text=\"+10%\"]", output);
			// The user's own progress is level 0 with 0 of 100 points, which is why the next level
			// named here is VIP 1.
			Assert.Contains("userVipLevelLeftToNextLabel  [UILabel text=\"¥10 구매시 VIP 1\"]", output);
			Assert.Contains("userVipLevelExpLabel  [UILabel text=\"0/100\"]", output);
		}

		[Fact]
		public void AGiftsAttachmentIsReceivedFromTheMailboxsGiftTab()
		{
			// Only the mail slot MSG_2 has its attachment taken. The toast under Camera carries
			// the result.
			string output = Session.Play("summoner", "call MenuController.setMailLayer", "frames 20",
				"call MessageMainController.setGiftMessageLayer", "frames 10",
				"call Popup_Message/03_Gift/List/slotGrid/MSG_2/MessageInfoController.getAttach", "frames 20", "show Camera");

			Assert.Contains("Label  [UILabel text=\"보석 50개를 선물 받았습니다.\"]", output);
		}

		[Fact]
		public void GemsForMoneyAreRefusedAndNoGemIsAdded()
		{
			// This is a fresh log-in, so the gem label starts from tester's log-in value rather
			// than from another test's purchases.
			string output = Session.Play("tester", "call UserResourceController.showPurchaseGem", "frames 10",
				"show Popup_Purchase_Gem(Clone)/GemLayer",
				"call Popup_Purchase_Gem(Clone)/GemLayer/grid/Slot_01/PaymentGemSlotController.purchase",
				"call MessageController.clickConfirm", "frames 10", "show Camera", "show 00_Common/TopMenu/gemLabel");

			Assert.Contains("productValueLabel  [UILabel text=\"Gem 1,000+200\"]", output);
			Assert.Contains("Label  [UILabel text=\"PAYMENT_REFUSED\"]", output);
			Assert.DoesNotContain("구매를 완료했습니다", output);
			// The last command shows gemLabel, so this label is the gem count after the refused
			// payment.
			Assert.Contains("label  [UILabel text=\"500\"]", output);
		}

		// The screens that no code reaches stand on their layer (scenes.txt): the resource exchange and the store package on
		// the shop layer, the coupon on the account layer.
		[Fact]
		public void AResourceExchangeBuysGoldWithGemsOrIsRefusedOnceTodaysCountIsUsedUp()
		{
			// setType GOLD is called before the frames, so the exchange screen shows the gold
			// offer when it is printed. The two "until" lines wait for the toast and then for the
			// gold total that the server answers.
			string output = Session.Play("tester", "call MenuController.setShopLayer", "call ResourceExchangeController.setType GOLD",
				"frames 10", "show 07_Shop/ResourceExchange", "call ResourceExchangeController.doExchangeResource",
				"until Camera/Message_Toast(Clone) 구매에", "show Camera/Message_Toast(Clone)", "until 00_Common/TopMenu/goldLabel 15000",
				"show 07_Shop", "show 00_Common/TopMenu");
			// poor has exchanged 3 of 3 today (data/poor/user_resource/get_resource_exchange_info)
			string refused = Session.Play("poor", "call MenuController.setShopLayer", "call ResourceExchangeController.setType GOLD",
				"frames 10", "show 07_Shop/ResourceExchange", "call ResourceExchangeController.doExchangeResource",
				"show Camera/Message_Toast(Clone)");

			Assert.Contains("ResourceCountLabel  [UILabel text=\"x5,000\"]", output);
			Assert.Contains("CostLabel  [UILabel text=\"50\"]", output);
			Assert.Contains("(오늘 구입가능: 3)", output);
			Assert.Contains("Label  [UILabel text=\"구매에 성공하였습니다.\"]", output);
			// A successful exchange leaves the ResourceExchange panel inactive under 07_Shop.
			Assert.Contains("ResourceExchange (inactive)", output);
			// the top bar as the stand-in answers after the exchange (data/tester/after/user_resource/exchange_resource/)
			Assert.Contains("gemLabel  [UILabel text=\"\"; NumberSpinner]\n    label  [UILabel text=\"450\"]", output.Replace("\r", ""));
			// Both lines come from the toast shown immediately after doExchangeResource, with no
			// frames in between.
			Assert.Contains("TitleLabel  [UILabel text=\"오늘 구입할 수 있는 횟수를 모두 사용하셨습니다.\"]", refused);
			Assert.Contains("Label  [UILabel text=\"오늘은 더 이상 구입할 수 없습니다.\"]", refused);
		}

		[Fact]
		public void ACouponIsProcessedOrRefusedAsTheServerAnswers()
		{
			const string Coupon = "00_Common/AccountInfoLayer/Coupon";
			// processCoupon is called first with the input still empty, which produces the prompt.
			// It is called again after the code has been typed.
			string output = Session.Play("tester", "call MenuController.setAccountInfoLayer", "call PromotionController.processCoupon",
				"show Camera/Message_Toast(Clone)", "type " + Coupon + "/couponCode SPRING2026", "call PromotionController.processCoupon",
				"until Camera/Message_Toast(Clone) 쿠폰에", "show Camera/Message_Toast(Clone)", "show " + Coupon);
			string refused = Session.Play("poor", "call MenuController.setAccountInfoLayer", "type " + Coupon + "/couponCode SPRING2026",
				"call PromotionController.processCoupon", "until Camera/Message_Toast(Clone) 유저별", "show Camera/Message_Toast(Clone)",
				"show " + Coupon);

			Assert.Contains("Label  [UILabel text=\"쿠폰 코드를 입력해 주세요.\"]", output);
			Assert.Contains("Label  [UILabel text=\"쿠폰에 따른 보상을 완료하였습니다. 편지함을 확인해 주세요.\"]", output);
			Assert.Contains("Coupon (inactive)", output);
			Assert.Contains("Label  [UILabel text=\"유저별 지급할 수 있는 최대 개수를 초과하였습니다.\"]", refused);
			Assert.Contains("couponCode  [UIInput text=\"SPRING2026\"]", refused);
		}

		// Its second product is package 5 of store/package_list (which the package icon loads): the purchase goes to the
		// billing stand-in, which answers unpaid, and the code's toast shows.
		[Fact]
		public void TheStorePackagePopupShowsItsImageAndClosesOnceConfirmed()
		{
			// loadPackage runs before the shop layer opens, so the package list that
			// StorePackageController reads is already there. StorePackage is shown once before
			// showProduct and once after it.
			string output = Session.Play("tester", "call PackageIconController.loadPackage", "frames 20",
				"call MenuController.setShopLayer", "show 07_Shop/StorePackage",
				"call StorePackageController.showProduct", "show 07_Shop/StorePackage",
				"call StorePackageController.buyProduct2", "call MessageController.clickConfirm", "frames 10",
				"show Camera/Message_Toast(Clone)", "call StorePackageController.closePopup",
				"show 00_Common/messagePopup/messageLabel", "call MessageController.clickConfirm", "show 07_Shop/StorePackage");

			// shown only where setting/info names its image (STORE_PACKAGE_AOS_IMG)
			Assert.True(output.IndexOf("StorePackage  [StorePackageController]") > output.IndexOf("StorePackage (inactive)"));
			Assert.Contains("Label  [UILabel text=\"정보를 불러오는 중 에러가 발생했습니다.\"]", output);
			// closePopup asks this question first. The popup closes only after clickConfirm.
			Assert.Contains("정말 팝업을 닫으시겠습니까?", output);
			// The final show is of StorePackage, so the dump ends with the closed popup and its
			// one image child.
			Assert.EndsWith("StorePackage (inactive)  [StorePackageController]\n  imageTexture  [UITexture]\n", output.Replace("\r", ""));
		}
	}
}
