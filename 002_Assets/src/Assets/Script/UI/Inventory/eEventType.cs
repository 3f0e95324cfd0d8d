namespace EnumDefine
{
	// 화면이 MainDataManager.setListener 로 듣는 이벤트
	public enum eEventType
	{
		Inven,
		EquipInfo,
		AcCEquipInfo,
		RefreshEquip,
	}
}
