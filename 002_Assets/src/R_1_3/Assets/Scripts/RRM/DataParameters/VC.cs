/*
 * Gathers ranking-query parameters and turns them into one request string through getJsonString.
 * That method writes the scalar keys first, adds each list or profile key only when its property
 * is non-null, and always ends with isPrev and score. Each list is serialized by its own helper
 * into a separate StringBuilder, and the resulting string is passed in as the value of its key.
 */
using System.Text;

namespace A
{
	/// <summary>
	/// ランキング情報取得用データ.
	/// </summary>
	public sealed class VC
	{
		/// <summary>
		/// ランキング係数.
		/// </summary>
		public int factor { get; set; }
		/// <summary>
		/// ランキング取得開始番目.
		/// </summary>
		public int index { get; set; }
		/// <summary>
		/// ランキング取得件数.
		/// </summary>
		public int count { get; set; }
		/// <summary>
		/// :ランキング取得対象期間
		/// </summary>
		public string gameToken { get; set; }
		/// <summary>
		/// :前期間ランキング取得対象期間
		/// </summary>
		public string isPrev { get; set; }
		/// <summary>
		/// ランキング更新用スコア
		/// </summary>
		public string score { get; set; }
		/// <summary>
		/// リクエストID
		/// </summary>
		public string requestId { get; set; }
        /// <summary>
        /// 複数ランキング取得用プロパティ
        /// </summary>
        public System.Collections.ArrayList rankingDataWithFactor { get; set; }
        /// <summary>
        /// 複数ランキング取得用プロパティ
        /// </summary>
        public string factorList { get; set; }
		/// <summary>
		/// Elements must be SB instances: getJsonFromSB_List casts each one and writes its mid,
		/// displayName and pictureUrl.
		/// </summary>
		public System.Collections.ArrayList friendes { get; set; }
		/// <summary>
		/// Elements must be YC instances, which getJsonFromYC_List casts.
		/// </summary>
		public System.Collections.ArrayList scores { get; set; }
		public string myProfile{ get; set; }
		/// <summary>
		/// JSON文字列の取得
		/// </summary>
		/// <returns>JSON文字列</returns>
		public string getJsonString ()
		{
			var buf = new StringBuilder();
			var json = new KB( buf );
			
			json.Obj();
			
			json.Key( "factor" );
			json.Value( this.factor );
			
			json.Key( "index" );
			json.Value( this.index );
			
			json.Key( "count" );
			json.Value( this.count );
			
			json.Key( "gameToken" );
			json.Value( this.gameToken );
			
			json.Key( "requestId" );
			json.Value( this.requestId );

			// This key is written even when factorList is null, unlike the guarded keys below.
			json.Key("factorList");
			json.Value(this.factorList);

			// The key name differs from the property: rankingDataWithFactor is sent as
			// ReqScoreDataWithFactorTypeList.
			if (this.rankingDataWithFactor != null) {
				json.Key("ReqScoreDataWithFactorTypeList");
				json.Value(getJsonFromUC_List(this.rankingDataWithFactor));
			}
			
			if (this.friendes != null)
			{
				json.Key("friendsList");
				json.Value(getJsonFromSB_List(this.friendes));

			}

			if (this.scores != null)
			{
				json.Key("ScoreWithId");
				json.Value(getJsonFromYC_List(this.scores));
			}

			if(this.myProfile != null)
			{
				json.Key ("myProfile");
				json.Value (this.myProfile);
			}

			// These two keys always come last, after any optional keys that were written.
			json.Key( "isPrev" );
			json.Value( this.isPrev );
			json.Key( "score" );
			json.Value( this.score );
			json.ObjE();
			
			return buf.ToString();
		}
		/// <summary>
		/// Writes one object per element with factor, factorType and score, the same keys and order
		/// as UC.getJsonString. An element that is not a UC throws InvalidCastException, and an
		/// empty list produces only the Ary and AryE calls.
		/// </summary>
		string getJsonFromUC_List(System.Collections.ArrayList results)
		{
			var buf = new StringBuilder();
			var json = new KB( buf );
			json.Ary();
			for(int i =0; i < results.Count; i++)
			{
				json.Obj();
				UC rankingResp = (UC)results[i];
				
				json.Key("factor");
				json.Value(rankingResp.factor);
				
				json.Key("factorType");
				json.Value(rankingResp.factorType);
				
				json.Key("score");
				json.Value(rankingResp.score);
				
				json.ObjE();
			}
			json.AryE();
			return buf.ToString();
		}
		/// <summary>
		/// Each element is cast to SB, so an element of any other type throws InvalidCastException.
		/// </summary>
		string getJsonFromSB_List(System.Collections.ArrayList friendes)
		{
			var buf = new StringBuilder();
			var json = new KB( buf );
			json.Ary();
			for(int i = 0;i< friendes.Count;i++){
				json.Obj();
				
				SB friend = (SB)friendes[i];
				
				json.Key("mid");
				json.Value(friend.mid);
				
				json.Key("displayName");
				json.Value(friend.displayName);
				
				json.Key("pictureUrl");
				json.Value(friend.pictureUrl);
				
				json.ObjE();
			}
			json.AryE();
			
			return buf.ToString();
		}
		/// <summary>
		/// Writes mid and score for each YC, the same keys YC.getJsonString uses. getJsonString
		/// places the result under the key ScoreWithId.
		/// </summary>
		string getJsonFromYC_List(System.Collections.ArrayList scores)
		{
			var buf = new StringBuilder();
			var json = new KB( buf );
			json.Ary();
			for (int i = 0; i < scores.Count; i++) {
				json.Obj();

				YC scoreReq = (YC)scores [i];
				
				json.Key ("mid");
				json.Value (scoreReq.mid);
				
				json.Key ("score");
				json.Value (scoreReq.score);

				json.ObjE();
			}
			json.AryE();
			return buf.ToString();
		}


	}
}
