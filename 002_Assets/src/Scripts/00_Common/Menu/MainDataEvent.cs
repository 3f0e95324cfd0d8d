// 일일 던전 화면들이 주고받는 알림의 이름 (MainDataManager.AddEvent / NotifyView)
public static class MainDataEvent
{
	// 도전 횟수를 다시 받음 (A.MEB 가 알린다)
	public const A.MEB.WBB DAILY_UPDATE = A.MEB.WBB.I;
	// 일일 던전의 스테이지들을 다 그림 (DailyStageThemeController 가 알린다)
	public const string DAILY_SET_FINISH = "DAILY_SET_FINISH";
}
