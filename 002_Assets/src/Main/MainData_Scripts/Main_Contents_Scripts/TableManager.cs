// 게임의 표들을 한 곳에서 찾는다: 스테이지와 테마 (A.QY 가 받은 표), 업적 (StageManager 가 받은 표).
public class TableManager
{
	public A.StageInfo getStage(int stage) {
		return MainDataManager.GetQuestManager().git(stage);
	}

	public A.ThemeInfo getThemeByTheme(int theme) {
		return MainDataManager.GetQuestManager().C(theme);
	}

	public A.CMB getAchieveObject(int achievementIdx) {
		return MainDataManager.GetStageManager().B(achievementIdx);
	}
}
