/*
 * Holds factor, factorType and score for one score request, and writes them through KB into a
 * StringBuilder in that key order. VC.getJsonFromUC_List writes the same three keys for each UC.
 */
using System.Text;

namespace A
{
	/// <summary>
	/// リクエストスコアデータ
	/// </summary>
	public sealed class UC
	{
		/// <summary>
		/// 係数
		/// </summary>
		public int factor { get; set; }
		/// <summary>
		/// 係数タイプ
		/// </summary>
		public int factorType { get; set; }
		/// <summary>
		/// スコア指定
		/// </summary>
		public string score { get; set; }

		public string getJsonString() {
			StringBuilder stringBuilder = new StringBuilder();
			KB kB = new KB(stringBuilder);
			kB.Obj();
			kB.Key("factor");
			kB.Value(factor);
			kB.Key("factorType");
			kB.Value(factorType);
			kB.Key("score");
			kB.Value(score);
			kB.ObjE();
			return stringBuilder.ToString();
		}
	}
}
