namespace EnumDefine
{
	// MainDataManager.callEvent 로 부르는 이벤트: 같은 이름의 eEventType 을 듣는 화면들이 불린다
	public enum eCallEventType
	{
		RefreshEquip,
	}
}
