/*
 * Data row for one user's stage progress, holding identifiers, theme and stage numbers, status and
 * grade strings, a clear time, try and reset counts, and string timestamps.
 */
namespace A
{
	public sealed class UserStageInfo : BLB
	{
		public long SEQ;

		public long USER_SEQ;

		public int STAGE_SEQ;

		public int THEME;

		public int STAGE;

		public string STATUS = string.Empty;

		public string GRADE = string.Empty;

		public int CLEAR_TIME;

		public int TRY_CNT;

		public string CREATE_AT = string.Empty;

		public int RESET_CNT;

		public string RESET_TIME = string.Empty;
	}
}
