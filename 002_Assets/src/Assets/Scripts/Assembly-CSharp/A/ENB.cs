/*
 * Guild invitation data: guild identity, size, level and ranking, the master, and the inviter with
 * the invite time. All times are kept as unparsed strings.
 */
namespace A
{
	public sealed class ENB : BLB
	{
		public long GUILD_SEQ;

		public string GUILD_NAME = string.Empty;

		public string EMBLEM = string.Empty;

		public string MAIN_NOTICE = string.Empty;

		public long MASTER_USER_SEQ;

		public string MASTER_NAME = string.Empty;

		public int MEMBER_CNT;

		public int LEVEL;

		public int POINT;

		public int RANKING;

		public long INVITE_USER_SEQ;

		public string INVITER_NAME = string.Empty;

		public string CURRENT_AT = string.Empty;

		public string INVITE_AT = string.Empty;
	}
}
