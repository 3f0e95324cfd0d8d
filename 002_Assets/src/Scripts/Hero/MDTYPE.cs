// MainDataManager 가 알리는 것의 다른 이름 (AddEventHandler 로 듣는다): 나의 영웅들이 바뀜 (A.TBB 의 영웅 목록)
public static class MDTYPE
{
	public const A.TBB.HZ UNIT_OWNED = A.TBB.HZ.B;
}
