/*
 * Drives the gacha layer through Session.Play scripts and asserts on the text they dump, where
 * each string is one command: call a method, wait some frames or show a subtree. Layer opens the
 * gacha layer, and Slot is the prefix of the product slots' paths, completed by a slot number and
 * a method name. The purchase test chains a single summon, a pack summon and a third product in
 * one session, so later steps see the gems and gold spent by earlier ones. The last test goes
 * through BattleTests.Play, which reaches the victory screen's summon card.
 */
using Xunit;

namespace Tests
{
	// Summon: the gacha layer's products, one and ten summons with their result screens, the code's checks.
	public class SummonTests
	{
		const string Layer = "call MenuController.setGachaLayer";
		/// <summary>
		/// Slot plus "1/GachaHero.doSummon" gives 05_Gacha/gachaGrid/GACHA_01/GachaHero.doSummon,
		/// the method called on that slot's GachaHero.
		/// </summary>
		const string Slot = "05_Gacha/gachaGrid/GACHA_0";

		[Fact]
		public void TheGachaLayerListsTheStandInsProductsWithTheirPrices()
		{
			string output = Session.Play("summoner", Layer, "frames 10", "show 05_Gacha");

			Assert.Contains("ProductNameLabel  [UILabel text=\"Hero summon\"]", output);
			Assert.Contains("ProductNameLabel  [UILabel text=\"Equipment summon\"]", output);
			Assert.Contains("CostLabel  [UILabel text=\"1,000\"]", output);
			Assert.Contains("CostTypeIcon  [UISprite spriteName=\"Icon_Money_Gold\"]", output);
			Assert.Contains("PackCostLabel  [UILabel text=\"450\"]", output);
		}

		[Fact]
		public void OneAndTenSummonsShowTheirResultsAndTooDearOneIsRefused()
		{
			string output = Session.Play("summoner", Layer, "frames 10",
				"call " + Slot + "1/GachaHero.doSummon", "show 00_Common/messagePopup/messageLabel",
				"call MessageController.clickConfirm", "frames 20", "show RESULT_GACHA", "frames 60", "show 00_Common/TopMenu/gemLabel",
				"call SummonHeroResultController.close", "frames 2",
				"call " + Slot + "2/GachaHero.doSummonPack", "call MessageController.clickConfirm", "frames 20", "show RESULT_GACHA",
				"frames 60", "show 00_Common/TopMenu/goldLabel",
				"call " + Slot + "3/GachaHero.doSummon", "frames 2", "show Camera");

			Assert.Contains("messageLabel  [UILabel text=\"보석 50개를 사용하여 영웅을 뽑으시겠습니까?\"]", output);
			Assert.Contains("RESULT_GACHA  [SummonHeroResultController]", output);
			Assert.Contains("HeroNameLabel  [UILabel text=\"Archer\"]", output);
			Assert.Contains("RESULT_GACHA  [Summon10HeroResultController]", output);
			Assert.Contains("Rank  [UISlider sliderValue=0.2857143", output);
			// the top bar shows what the server says is left: 500 - 50 gems, then 10,000 - 9,000 gold
			Assert.Contains("gemLabel  [UILabel text=\"\"; NumberSpinner]\n  label  [UILabel text=\"450\"]", output.Replace("\r", ""));
			// Carriage returns are removed from the output so that the expected text, which joins
			// its two lines with \n, matches whatever line endings the dump uses.
			Assert.Contains("goldLabel  [UILabel text=\"\"; NumberSpinner]\n  label  [UILabel text=\"1000\"]", output.Replace("\r", ""));
			Assert.Contains("Label  [UILabel text=\"구매 비용이 부족합니다.\"]", output);
		}

		[Fact]
		public void AFullHeroInventoryShowsTheCheckPopupInsteadOfSummoning()
		{
			// For summoner, slot 1's pack summon opens the hero inventory check popup, with its
			// expand count, and no summon confirmation message appears.
			string output = Session.Play("summoner", Layer, "frames 10",
				"call " + Slot + "1/GachaHero.doSummonPack", "frames 2", "show 00_Common/checkHeroInventoryPopup", "show 00_Common/messagePopup");

			Assert.Contains("checkHeroInventoryPopup  [CheckHeroInventoryController]", output);
			Assert.Contains("extendCountLabel  [UILabel text=\"3 칸 확장\"]", output);
			Assert.DoesNotContain("뽑으시겠습니까", output);
		}

		// The summon after a victory (VictorySummonController): one more costs 1,000 gold, which `broke` (500 gold) lacks:
		// the code's toast, and the picked card stays with its buttons (no second draw).
		[Fact]
		public void OneMoreSummonAfterAVictoryWithoutEnoughGoldIsRefused()
		{
			// The battle runs for 400 frames before setSelectCard2 picks a card, and oneMoreSummon
			// is then tried on the victory screen.
			string output = BattleTests.Play("broke", 1, "frames 400",
				"call VictorySummonController.setSelectCard2", "frames 10",
				"call VictorySummonController.oneMoreSummon", "frames 2",
				"show 00_Common/Message_Toast(Clone)", "show New_Result_Victory(Clone)/02_Summon_Card");

			Assert.Contains("Label  [UILabel text=\"골드가 부족합니다.\"]", output);
			string cards = output.Substring(output.LastIndexOf("02_Summon_Card  [VictorySummonController]"));
			Assert.Contains("01_Reward_Card_Back (inactive)", cards);
			Assert.Matches("\\n  01_Buttons\\n", cards);
		}
	}
}
