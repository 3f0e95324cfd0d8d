// 가진 것 (장비, 정수, 영웅) 이 바뀌었다는 알림의 이름 (MainDataManager.AddEvent / NotifyView)
public static class ItemDataEvent
{
	public const string ITEM_UPDATE = "ITEM_UPDATE";
	public const string ESSENCE_UPDATE = "ESSENCE_UPDATE";
	public const string HERO_UPDATE = "HERO_UPDATE";
}
