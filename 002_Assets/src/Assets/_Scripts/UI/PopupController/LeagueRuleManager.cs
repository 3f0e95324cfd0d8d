/**
 * 리그의 규칙: 지금의 리그 (MainViewController.enterArena 가 들어가는 리그, 콘텐츠 열림 키 "LEAGUE").
 * MainDataManager.IsLeaguePlaying 이 그 리그가 열렸는지 본다.
 **/
public static class LeagueRuleManager {

	public const string LEAGUE = "LEAGUE";

	public static string GetCurrentLeagueType() {
		return LEAGUE;
	}
}
