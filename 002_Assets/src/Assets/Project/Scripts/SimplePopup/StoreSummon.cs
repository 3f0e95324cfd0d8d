namespace A
{
	/// <summary>
	/// 상점 소환 표 ("store_summon") 의 한 줄: A.GlobalData 가 "소환종류_등급" 마다 받아 둔다. 그 필드는 아무도 읽지 않는다.
	/// </summary>
	public sealed class StoreSummon : BLB
	{
	}
}
