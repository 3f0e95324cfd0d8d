/*
 * Builds the product-lookup request text. getJsonString writes the key "products" through KB into
 * a StringBuilder, and passes it a string that getJsonStringFromArray builds separately from
 * productIds.
 */
using System.Text;

namespace A
{
	/// <summary>
	/// 商品情報取得用データ.
	/// </summary>
	public sealed class TC
	{
		/// <summary>
		/// データタイプ：プロダクトID文字列.
		/// </summary>
		public System.Collections.ArrayList productIds { get; set; }
		/// <summary>
		/// JSON文字列の取得
		/// </summary>
		/// <returns>JSON文字列</returns>
		public string getJsonString ()
		{
			var buf = new StringBuilder();
			var json = new KB( buf );
			
			json.Obj();
			
			json.Key( "products" );
			json.Value( getJsonStringFromArray( this.productIds ) );
			
			json.ObjE();

			return buf.ToString();
		}
		
		string getJsonStringFromArray( System.Collections.ArrayList list )
		{
			// A null list yields the literal "[]". Each element is written through ToString, so a
			// null element throws NullReferenceException.
			if( list == null ){ return "[]"; }
			
			var buf = new StringBuilder();
			var json = new KB( buf );
			
			json.Ary();
			for( int i = 0; i < list.Count; i++ )
			{
				json.Value( list[ i ].ToString () );
			}
			json.AryE();
			
			return buf.ToString();
		}
	}
}
