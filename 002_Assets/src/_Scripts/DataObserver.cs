// 화면들이 듣는 알림의 이름 (MainDataManager.Subscribe / NotifyView): 유닛에 아이템을 끼우는 화면의 것
public static class DataObserver
{
	public enum Type
	{
		UNIT_ITEM_MANAGE,
	}
}
