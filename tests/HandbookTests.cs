using Xunit;

namespace Tests
{
	// The handbook: the handbook popup of a hero, its comments and recommendations; the book layer.
	public class HandbookTests
	{
		[Fact]
		public void TheHandbookPopupShowsTwoHeroesTakesACommentAndOneRecommendation()
		{
			// The first comment goes with an empty input and gets the toast; the typed one is
			// sent. The second recommendation is refused, so the count is shown after the first
			// only.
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

			// The texts must each appear somewhere in the output, in any order.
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
				// the item book: the table's weapons by category (none of the two owned), in a row of slots, copies of the
				// category and row prefabs (active)
				"CATEGORY_1  [ItemBookCategoryController]\n",
				"RowPrefab(Clone)  [RowItem]\n",
				"typeLabel  [UILabel text=\"방어계열 무기 ([FEF668]0[-]/2)\"]",
				"itemImgSprite  [UISprite spriteName=\"0104\"]");
			Assert.DoesNotContain("exception", output);
		}

		// The hero book from the lobby's book button: BookLayerController.setHeroBookLayer fills one category a job type
		// from the hero table (resource/hero_list, job types through job_list) and the user's heroes (unit/all_my_heroes):
		// smith has Knight of the two defenders and Archer of the two ranged (Archer, Growth Slime), none of the mages.
		[Fact]
		public void TheHeroBookCountsTheUsersHeroesOfAJobType()
		{
			string output = Session.Play("smith",
				"call MenuController.setBookLayer",
				"show 00_Common/BookLayer/HeroBookLayer");

			// Each count is the user's heroes of the type over the table's; a type with no hero in
			// the table still gets its category, as 0/0.
			LobbyTests.Shows(output,
				"jobIconSprite  [UISprite spriteName=\"Icon_Job_Tanker\"]\n    categoryLabel  [UILabel text=\"방어계열\"]\n    heroCountLabel  [UILabel text=\"1/2\"]",
				"categoryLabel  [UILabel text=\"타격계열\"]\n    heroCountLabel  [UILabel text=\"0/0\"]",
				"categoryLabel  [UILabel text=\"원거리계열\"]\n    heroCountLabel  [UILabel text=\"1/2\"]",
				"categoryLabel  [UILabel text=\"마법계열\"]\n    heroCountLabel  [UILabel text=\"0/1\"]");
			Assert.DoesNotContain("exception", output);
		}

		// what a comment sends: the forbidden words of Common/ProhibiteWords masked, a mask a letter, any case
		[Fact]
		public void ForbiddenWordsAreMaskedLetterByLetter()
		{
			// Each letter of a forbidden word becomes one mask, in any case: "idiot" gives five,
			// "STUPID" six.
			Assert.Equal("you □□□□□, so □□□□□□", A.NiceWordFilter.ReplaceProhibiteWords("you idiot, so STUPID", "□"));
			// Text with no forbidden word comes back unchanged.
			Assert.Equal("a fine hero", A.NiceWordFilter.ReplaceProhibiteWords("a fine hero", "□"));
		}
	}
}
