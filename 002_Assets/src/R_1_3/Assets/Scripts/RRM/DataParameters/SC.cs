using System.Text;

namespace A
{
	/// <summary>
	/// 商品購入用データ.
	/// </summary>
	public sealed class SC
	{
		/// <summary>
		/// プロダクトID.
		/// </summary>
		public string productID { get; set; }
		/// <summary>
		/// プロダクト値段(ロケールなし).
		/// </summary>
		public string location { get; set; }
		/// <summary>
		/// ストアクレンシー.
		/// </summary>
		public string currency { get; set; }
		/// <summary>
		/// プロダクト値段(ロケールあり).
		/// </summary>
		public string price { get; set; }
		/// <summary>
		/// プロダクトの購入時、デベロッパーが識別の為に使用するトランザクションID.
		/// </summary>
		public string orderID { get; set; }
		/// <summary>
		/// 購入完了チェック端末情報.
		/// </summary>
		public string cpID { get; set; }
		/// <summary>
		/// 予約ステータス.
		/// </summary>
		public int reservationStatus { get; set; }
		/// <summary>
		/// 予約オーダーID.
		/// </summary>
		public string reservationOrderID { get; set; }
		/// <summary>
		/// JSON文字列の取得
		/// </summary>
		/// <returns>JSON文字列</returns>
		public string getJsonString ()
		{
			// All eight keys are always written, in this fixed order, whatever their values.
			var buf = new StringBuilder();
			var json = new KB( buf );
			
			json.Obj();
			
			json.Key( "productID" );
			json.Value( this.productID );
			
			json.Key( "location" );
			json.Value( this.location );
			
			json.Key( "currency" );
			json.Value( this.currency );

			json.Key( "price" );
			json.Value( this.price );

			json.Key( "orderID" );
			json.Value( this.orderID );

			json.Key( "cpID" );
			json.Value( this.cpID );

			json.Key( "reservationStatus" );
			// Concatenation turns the int into its decimal text, e.g. 2 becomes "2", so it goes
			// through the string Value overload, unlike the ints in UC and VC.
			json.Value( "" + this.reservationStatus );
			
			json.Key( "reservationOrderID" );
			json.Value( this.reservationOrderID );

			json.ObjE();
			
			return buf.ToString();
		}

	}
}
