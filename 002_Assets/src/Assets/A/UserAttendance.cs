/*
 * Holds a user's attendance for one event: the consecutive-day count, the first attendance day and
 * a status string for each of the seven rewards.
 */
namespace A
{
	public sealed class UserAttendance : BLB
	{
		public UserAttendance()
		{
		}

		public long USER_SEQ;
		public int EVENT_IDX;
		public int CONTINUE_DAY;
		public string FIRST_ATTEND_DAY = string.Empty;
		public string RW_1_STATUS = string.Empty;
		public string RW_2_STATUS = string.Empty;
		public string RW_3_STATUS = string.Empty;
		public string RW_4_STATUS = string.Empty;
		public string RW_5_STATUS = string.Empty;
		public string RW_6_STATUS = string.Empty;
		public string RW_7_STATUS = string.Empty;
	}
}
