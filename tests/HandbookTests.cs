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
				"show 00_Common/BookLayer");

			Assert.Contains("TargetNameLabel  [UILabel text=\"Archer\"]", output);
			Assert.Contains("CommentLabel  [UILabel text=\"Good with a healer.\"]", output);
			Assert.Contains("BestCommentUserLabel  [UILabel text=\"rider\"]", output);
			Assert.Contains("Label  [UILabel text=\"내용을 입력해 주세요.\"]", output);
			Assert.Contains("Label  [UILabel text=\"의견을 남겼습니다.\"]", output);
			Assert.Contains("RecommendCountLabel  [UILabel text=\"13\"]", output);
			Assert.Contains("Label  [UILabel text=\"이미 추천한 항목입니다.\"]", output);
			Assert.Contains("TargetNameLabel  [UILabel text=\"Knight\"]", output);
			Assert.Contains("  ItemBookLayer\n", output.Replace("\r", ""));
			Assert.Contains("  HeroBookLayer (inactive)\n", output.Replace("\r", ""));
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
