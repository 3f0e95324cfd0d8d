namespace A
{
	/// <summary>
	/// レスポンス情報構造体.
	/// </summary>
	public sealed class XC
	{
		/// <summary>
		/// サービスID.
		/// </summary>
		public string serviceId { get; set; }
		/// <summary>
		/// トランザクションID.
		/// </summary>
		public string transactionId { get; set; }
		/// <summary>
		/// コマンドライン結果ステータス.
		/// </summary>
		public int status { get; set; }
		/// <summary>
		/// コマンドライン.
		/// </summary>
		public int command { get; set; }
		/// <summary>
		/// メッセージデータ.
		/// </summary>
		public XB RstMsg { get; set; }
		/// <summary>
		/// 処理モード.
		/// </summary>
		public bool isCache { get; set; }
	}
}
