namespace EM
{
	// 전투에서 돌아올 메뉴 (MainDataManager.setBackMenu)
	public enum MainMenuType
	{
		DUNGEON,
	}
}
