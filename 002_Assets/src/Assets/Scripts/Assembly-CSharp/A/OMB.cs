/*
 * Attendance state: index, month string, consecutive and received counts, and two flags.
 */
namespace A
{
	public sealed class OMB : BLB
	{
		public int ATTEND_IDX;

		public string MONTH = string.Empty;

		public int CONTINUE_ATTEND;

		public int RECEIVED_CNT;

		public bool NO_MORE_REWARD;

		public bool IS_FIRST;
	}
}
