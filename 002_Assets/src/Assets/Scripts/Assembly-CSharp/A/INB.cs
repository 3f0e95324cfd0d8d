/*
 * Comments posted on one target. INB carries the target key, its recommendation count and a total
 * comment count, and each nested HNB holds one comment. COMMENT_LIST has no initializer, so it is
 * null until assigned. COMMENT_CNT is stored separately from the list's length.
 */
using System;
using System.Collections.Generic;

namespace A
{
	public sealed class INB : BLB
	{
		public sealed class HNB : BLB
		{
			public int CMT_SEQ;

			public int USER_SEQ;

			public int ACCOUNT_LV;

			public string USER_NAME = string.Empty;

			public string TARGET_TYPE = string.Empty;

			public int TARGET_KEY;

			public string COMMENT = string.Empty;

			public int RCMD_CNT;

			public bool DID_RCMD;

			/// <summary>
			/// Starts at DateTime.MinValue, so an unset time is distinguishable from any real one.
			/// </summary>
			public DateTime C_AT = DateTime.MinValue;

			public bool IS_BEST;
		}

		public string TARGET_TYPE = string.Empty;

		public int TARGET_KEY;

		public int RCMD_CNT;

		public bool DID_RCMD;

		public List<INB.HNB> COMMENT_LIST;

		public int COMMENT_CNT;
	}
}
