using System.Text;

namespace A
{
	/// <summary>
	/// スコア送信用データ.
	/// </summary>
	public sealed class YC
	{
		/// <summary>
		/// スコア送信対象のマッチングID.
		/// </summary>
		public string mid { get; set; }
		/// <summary>
		/// スコア情報.
		/// </summary>
		public string score { get; set; }
		/// <summary>
		/// JSON文字列の取得
		/// </summary>
		/// <returns>JSON文字列</returns>
		public string getJsonString ()
		{
			// Writes mid then score, the same two keys VC writes for each ScoreWithId entry.
			var buf = new StringBuilder();
			var json = new KB( buf );
			
			json.Obj();
			
			json.Key( "mid" );
			json.Value( mid );
			
			json.Key( "score" );
			json.Value( score );
			
			json.ObjE();
			
			return buf.ToString();
		}

	}
}
