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

	// 장신구, 장비, 정수 표 (StageManager 가 받은 표) 의 한 줄
	public A.BMB getAcc(int accessoryIdx) {
		return MainDataManager.GetStageManager().ghg(accessoryIdx);
	}

	public Item getItem(int itemIdx) {
		return MainDataManager.GetStageManager().ghb(itemIdx);
	}

	public A.VMB getEssence(int essenceIdx) {
		return MainDataManager.GetStageManager().ghi(essenceIdx);
	}

	// 결과물 (종류, 번호) 을 만드는 레시피
	public A.RecipeInfo getRecipe(string recipeType, int resultIdx) {
		return MainDataManager.GetStageManager().gia(recipeType, resultIdx);
	}
}
