/*
 * Holds one user's profile, league and messaging fields, with string fields starting empty rather
 * than null and IS_FIGHT starting at -1. B(ANB) orders entries for sorting. The B(GameObject) and
 * B() pair stores and returns a GameObject tied to the entry. gpv reports whether IS_FIGHT has
 * moved off its -1 default.
 */
using System;
using UnityEngine;

namespace A
{
	public sealed class ANB : BLB
	{
		/// <summary>
		/// Written only by B(GameObject) and read only by B(). ANB keeps the reference but never
		/// creates or destroys the object.
		/// </summary>
		private GameObject disposableObject;

		public int RANK;

		public string MSG = string.Empty;

		public string MEMBER_NO = string.Empty;

		public long USER_SEQ;

		public long FR_USER_SEQ;

		public int HONOR;

		public string USER_ID = string.Empty;

		public string USER_NAME = string.Empty;

		public int ACCOUNT_LV;

		public int LEAGUE_POINT;

		public int LEAGUE_IDX;

		public string IMG_URL = string.Empty;

		public string STATUS = string.Empty;

		public string CREATE_AT = string.Empty;

		public string CURRENT_AT = string.Empty;

		public string LAST_LOGIN_AT = string.Empty;

		public string SHIELD_END_AT = string.Empty;

		public int USER_BASE_CAMP_SEQ;

		public int LOGIN;

		public long LOGIN_READY_USER_SEQ;

		public string MESSAGE_BLOCKED = "N";

		public string LINE_MESSAGE_YN = "Y";

		public int IS_WAKE_UP_TARGET;

		public int SENT_GIFT;

		public int SENT_COMEBACK_MSG;

		public int IS_INVITED;

		public string LINE_ID = string.Empty;

		public string LINE_NICKNAME = string.Empty;

		public int IS_FIGHT = -1;

		public int MAIN_HERO;

		public string B_STATUS = string.Empty;

		public string ROUTE = string.Empty;

		public string PHOTO_YN = string.Empty;

		public int INT_VALUE;

		// 리그 (league): 복수전의 상대인가 (전투 장면이 준비 없이 바로 시작한다)
		public bool isRevenged;

		/// <summary>
		/// Sort comparison: higher LOGIN first, then B_STATUS in descending culture-sensitive
		/// string order, then ascending FR_USER_SEQ. Example: LOGIN 1 against 0 gives CompareTo 1,
		/// which is negated to -1, so this entry sorts first. other must be non-null.
		/// </summary>
		public int B(ANB other)
		{
			int comparison = this.LOGIN.CompareTo(other.LOGIN);
			if (comparison != 0)
			{
				return -comparison;
			}
			comparison = this.B_STATUS.CompareTo(other.B_STATUS);
			if (comparison != 0)
			{
				return -comparison;
			}
			comparison = this.FR_USER_SEQ.CompareTo(other.FR_USER_SEQ);
			return comparison;
		}

		public void B(GameObject target)
		{
			this.disposableObject = target;
		}

		public GameObject B()
		{
			return this.disposableObject;
		}

		/// <summary>
		/// -1 is the unset marker from the field initializer, so any other value, 0 included,
		/// counts as set.
		/// </summary>
		public bool gpv()
		{
			return this.IS_FIGHT != -1;
		}
	}
}
