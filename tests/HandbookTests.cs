using Xunit;

namespace Tests
{
	// The handbook (issue 26): the handbook popup of a hero, its comments and recommendations; the book layer.
	public class HandbookTests
	{
		[Fact]
		public void TheHandbookPopupShowsTwoHeroesTakesACommentAndOneRecommendation()
		{
			string output = Session.Play("tester",
				"frames 30",
				"call MainViewController.showHandbookPopup HERO 2",
				"frames 30",
				"show 00_Common/Popup_handbookLayer",
				"call HandbookController.comment",
				"show Camera/Message_Toast(Clone)/PopUp/Label",
				"type 00_Common/Popup_handbookLayer/CommentInput Strong archer",
				"call HandbookController.comment",
				"frames 30",
				"show Camera/Message_Toast(Clone)/PopUp/Label",
				"call HandbookController.recommend",
				"frames 30",
				"show 00_Common/Popup_handbookLayer/RecommendCountLabel",
				"call HandbookController.recommend",
				"show Camera/Message_Toast(Clone)/PopUp/Label",
				"call MainViewController.showHandbookPopup HERO 1",
				"frames 30",
				"show 00_Common/Popup_handbookLayer/TargetNameLabel",
				"call MenuController.setBookLayer",
				"call MenuController.setItemBookLayerFromEmpty",
				"frames 60",
				"show 00_Common/BookLayer");

			LobbyTests.Shows(output,
				"TargetNameLabel  [UILabel text=\"Archer\"]",
				"CommentLabel  [UILabel text=\"Good with a healer.\"]",
				"BestCommentUserLabel  [UILabel text=\"rider\"]",
				"Label  [UILabel text=\"내용을 입력해 주세요.\"]",
				"Label  [UILabel text=\"의견을 남겼습니다.\"]",
				"RecommendCountLabel  [UILabel text=\"13\"]",
				"Label  [UILabel text=\"이미 추천한 항목입니다.\"]",
				"TargetNameLabel  [UILabel text=\"Knight\"]",
				"  ItemBookLayer\n",
				"  HeroBookLayer (inactive)\n",
				// the item book: the table's weapons by category (none of the two owned), in a row of slots
				"typeLabel  [UILabel text=\"방어계열 무기 ([FEF668]0[-]/2)\"]",
				"itemImgSprite  [UISprite spriteName=\"0104\"]");
			Assert.DoesNotContain("exception", output);
		}

		// The hero book from the lobby's book button: a job type's category (HeroBookCategoryController, on the hero book
		// layer that setBookLayer shows) named and counted as its handlers set it; smith has one of the table's two
		// defenders (Knight of Knight and Squire, resource/hero_list and job_list). No compiled code calls these handlers.
		[Fact]
		public void TheHeroBookCountsTheUsersHeroesOfAJobType()
		{
			string output = Session.Play("smith",
				"call MenuController.setBookLayer",
				"call HeroBookCategoryController.setCategory 1",
				"call HeroBookCategoryController.setAllCount 2",
				"call HeroBookCategoryController.addMine",
				"show 00_Common/BookLayer");

			LobbyTests.Shows(output,
				"  ItemBookLayer (inactive)\n",
				"jobIconSprite  [UISprite spriteName=\"Icon_Job_Tanker\"]",
				"categoryLabel  [UILabel text=\"방어계열\"]",
				"heroCountLabel  [UILabel text=\"1/2\"]");
			Assert.DoesNotContain("exception", output);
		}

		// what a comment sends: the forbidden words of Common/ProhibiteWords masked, a mask a letter, any case
		[Fact]
		public void ForbiddenWordsAreMaskedLetterByLetter()
		{
			Assert.Equal("you □□□□□, so □□□□□□", A.NiceWordFilter.ReplaceProhibiteWords("you idiot, so STUPID", "□"));
			Assert.Equal("a fine hero", A.NiceWordFilter.ReplaceProhibiteWords("a fine hero", "□"));
		}
	}
}
