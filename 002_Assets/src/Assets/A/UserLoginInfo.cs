/*
 * Carries a user's login result as plain fields: result code, identity, profile, channel,
 * punishment and purchase flags. GetSurpriseProductSeq picks one random product sequence from a
 * comma-separated list chosen by kind, using a Random owned by this instance.
 */
using System;
using UnityEngine;


namespace A
{
	public sealed class UserLoginInfo : BLB
	{
		public int GetSurpriseProductSeq(string kindName)
		{
			var idxList = string.Empty;
			// Only STAGE and LEAGUE select a list; any other kind, or an empty list, returns -1.
			switch (kindName)
			{
				case "STAGE":
					idxList = this.SURPRISE_STAGE_PRODUCT_SEQ_LIST;
					break;
				case "LEAGUE":
					idxList = this.SURPRISE_LEAGUE_PRODUCT_SEQ_LIST;
					break;
			}
			var idxResult = -1;
			if (!string.IsNullOrEmpty(idxList)) {
				var idxParsed = idxList.Split(new char[] { ',' });
				// Each entry is equally likely: for "11,12,13", Next(3) gives 0 to 2 and the
				// result is 11, 12 or 13. An entry that is not a number makes Convert.ToInt32
				// throw.
				idxResult = System.Convert.ToInt32(idxParsed[this.random.Next( idxParsed.Length )]);
			}
			return idxResult;
		}

		public bool IS_LINE_MESSAGE_ON
		{
			get
			{
				// Case-insensitive, so y and Y both turn it on; anything else, including empty,
				// means off.
				return this.LINE_MESSAGE_YN.ToUpper() == "Y";
			}
		}

		public string CHANNEL_NAME
		{
			get
			{
				// Joins location and channel number with a dash; with an empty LOCATION and the
				// default NEW_CHANNEL of 1 the result is "-1".
				return this.LOCATION + "-" + this.NEW_CHANNEL;
			}
		}

		public string RESULT_CODE = string.Empty;
		public bool RESULT;
		public long USER_SEQ;
		public string MEMBER_NO = string.Empty;
		public string NICKNAME = string.Empty;
		public string UUID = string.Empty;
		public string CHECKSUM = string.Empty;
		public string USER_ID = string.Empty;
		public string USER_NAME = string.Empty;
		public bool isNew;
		public string MESSAGE_BLOCKED = string.Empty;
		public string LINE_MESSAGE_YN = string.Empty;
		public string PHOTO_YN = string.Empty;
		public string IMG_URL = string.Empty;
		public string CHANNEL = string.Empty;
		public string CHARGE_ENABLE = string.Empty;
		public string IS_WITHDRAW = string.Empty;
		public string WITHDRAW_AT = string.Empty;
		public string PUNISH_TYPE = string.Empty;
		public string PUNISH_END_AT = string.Empty;
		public string SURPRISE_STAGE_PRODUCT_SEQ_LIST = string.Empty;
		public string SURPRISE_LEAGUE_PRODUCT_SEQ_LIST = string.Empty;
		public string BUY_SPECIAL_CASH_PRD_PRE = string.Empty;
		public string BUY_SPECIAL_CASH_PRD_POST = string.Empty;
		public int M_BUY_CASH_PRD;
		public string POSSIBLE_CHANGE_NAME_YN = string.Empty;
		public string HAS_EXTERNAL = "N";
		public int ACCOUNT_LV;
		public int VIP_LV;
		public string LOCATION = string.Empty;
		public int NEW_CHANNEL = 1;
		public string LANG_TYPE = string.Empty;

		private System.Random random = new System.Random();
	}
}
