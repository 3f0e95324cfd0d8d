using Xunit;

namespace Tests
{
	// League (issue 28), from the lobby's league button, with the server stand-in's league data.
	public class LeagueTests
	{
		// the code's messages are checked in Korean, whatever language an earlier test left set
		public LeagueTests()
		{
			UnityEngine.PlayerPrefs.SetString("LANG_TYPE", "ko");
			GameCore.Localizer.dict = null;
		}

		// The league layer shows the user's league (from the user's LEAGUE_IDX and resource/league_list), its point
		// range, the record and the continuous victories of league/user_league_info, the ticket as the search cost;
		// its second tab lists the leagues, the highest first.
		[Fact]
		public void TheLeagueLayerShowsTheUsersLeague()
		{
			string output = Session.Play("tester",
				"call MenuController.setLeagueLayer", "frames 20",
				"show Camera/03_Plunder",
				"call LeagueInitController.setMenu2", "frames 2",
				"show Camera/03_Plunder/02_League/gridSlot");

			string layer = output.Substring(output.IndexOf("03_Plunder  [LeagueInitController]"));
			Assert.Contains("leagueNameLabel  [UILabel text=\"Bronze\"]", layer);
			Assert.Contains("leaguePointRangeLabel  [UILabel text=\"0 - 999\"]", layer);
			Assert.Contains("rankLabel  [UILabel text=\"12 위 (8%)\"]", layer);
			Assert.Contains("continueVictoryLabel  [UILabel text=\"3\"]", layer);
			Assert.Contains("continueGoldLabel  [UILabel text=\"+300\"]", layer);
			Assert.Contains("costTypeSprite  [UISprite spriteName=\"Icon_Money_LeagueTicket\"]", layer);
			Assert.Contains("costLabel  [UILabel text=\"100\"]", layer);
			string list = output.Substring(output.IndexOf("gridSlot  [UIGrid]"));
			Assert.Matches("LEAGUE_INFO3[\\s\\S]*LEAGUE_INFO2[\\s\\S]*LEAGUE_INFO1", list);
			Assert.Contains("leaguePointRangeLabel  [UILabel text=\"1000 - 1999\"]", list);
			Assert.DoesNotMatch("at (League|A\\.EU|A\\.PW)\\w*\\.", output);
		}
	}
}
