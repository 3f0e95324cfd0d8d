// 아이템 정보 팝업과 가방 목록 (PopupItemInfoController, PopupItemListController) 이 MainDataManager.AddEvent 로 듣는 일 (A.TBB 가 알린다)
public static class DATA_EVENT_TYPE
{
	// 나의 아이템 목록이 바뀜, 나의 유닛 (파티) 목록이 바뀜
	public const A.TBB.HZ USER_INFO = A.TBB.HZ.H;
	public const A.TBB.HZ PARTY_INFO = A.TBB.HZ.B;
}
