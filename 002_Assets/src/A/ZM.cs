namespace A
{
	/// <summary>
	/// 플레이 초기 데이터와 각 플레이어들의 액션 목록을 가집니다.
	/// </summary>
	[GameCore.GameData]
	public sealed class ZM
	{
		public RK playInitData;
		/// <summary>
		/// Recorded actions, each stamped with the tick it was taken on.
		/// </summary>
		public YM[] actions;
	}
}
