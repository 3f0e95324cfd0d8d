// 화면들이 주고받는 알림의 이름 (MainDataManager.Subscribe / NotifyView)
public static class Defines
{
	public enum MPEvent
	{
		SELECT_USER_ACCESSORY,
		UPGRADE_ITEM,
	}
}
