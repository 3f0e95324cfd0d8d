namespace A
{
	/// <summary>
	/// 友達情報 (ランキング取得用データ VC.friendes の一件).
	/// </summary>
	public sealed class SB
	{
		/// <summary>
		/// 友達のマッチングID.
		/// </summary>
		public string mid { get; set; }
		/// <summary>
		/// 表示名.
		/// </summary>
		public string displayName { get; set; }
		/// <summary>
		/// プロフィール画像のURL.
		/// </summary>
		public string pictureUrl { get; set; }
	}
}
