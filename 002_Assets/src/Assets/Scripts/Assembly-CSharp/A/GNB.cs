/*
 * One guild member's entry: daily and weekly point and donation totals, ranking, honor, grade and
 * status, plus name, image and member count. Every string starts empty, and times such as
 * LAST_LOGIN_AT stay unparsed strings.
 */
namespace A
{
	public sealed class GNB : BLB
	{
		public long GUILD_SEQ;

		public long USER_SEQ;

		public int POINT_DAILY;

		public int POINT_WEEKLY;

		public int DONATION_DAILY;

		public int DONATION_WEEKLY;

		public int USER_RANKING;

		public string STATUS = string.Empty;

		public int HONOR;

		public string GRADE = string.Empty;

		public string P_D = string.Empty;

		public string P_W = string.Empty;

		public string USER_NAME = string.Empty;

		public string IMG_URL = string.Empty;

		public string LAST_LOGIN_AT = string.Empty;

		public string CURRENT_AT = string.Empty;

		public int MEMBER_CNT;

		public string INVITE_USER_NAME = string.Empty;
	}
}
