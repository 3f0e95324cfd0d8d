// 로비 (WorldMap2) 가 그리기 전에 있어야 할 표들을 받아 둔다: 베이스캠프 표 (친구 기지의 배경)
public static class GameDataLoader
{
	public static void Prepare()
	{
		MainDataManager.GetBaseCampDataMng().Load();
	}
}
