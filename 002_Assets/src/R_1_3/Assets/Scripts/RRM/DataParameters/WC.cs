namespace A
{
	/// <summary>
	/// リクエスト情報構造体.
	/// </summary>
	public sealed class WC
	{
		/// <summary>
		/// サービスID.
		/// </summary>
		public string serviceId { get; set; }
		/// <summary>
		/// リクエスト登録日時.
		/// </summary>
		public long registTime { get; set; }
		/// <summary>
		/// トランザクションID.
		/// </summary>
		public string transactionId { get; set; }
		/// <summary>
		/// ゲームオブジェクト名.
		/// </summary>
		public string gameObjectName { get; set; }
		/// <summary>
		/// コールバック関数名.
		/// </summary>
		public string callbackName { get; set; }
		/// <summary>
		/// LINEチャンネルID. 
		/// </summary>
		public string lineChannelId { get; set; }
		/// <summary>
		/// LINEアプリID.
		/// </summary>
		public string lineAppId { get; set; }
		/// <summary>
		/// LINE言語設定.
		/// </summary>
		public string language { get; set; }
		/// <summary>
		/// LINE国設定.
		/// </summary>
		public string country { get; set; }
		/// <summary>
		/// データ構造体.
		/// </summary>
		public string request { get; set; }
	}
}
