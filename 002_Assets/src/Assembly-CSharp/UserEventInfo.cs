/*
 * Data row for one user's event, holding sequence and event indexes, an event type, an integer
 * value and seven numbered status strings.
 */
namespace A
{
	public sealed class UserEventInfo : BLB
	{
		public long USER_SEQ;

		public int EVENT_IDX;

		public string EVENT_TYPE = string.Empty;

		public int INT_VALUE;

		/// <summary>
		/// The seven status fields run in parallel, one per numbered slot, and each starts as an
		/// empty string.
		/// </summary>
		public string RW_1_STATUS = string.Empty;

		public string RW_2_STATUS = string.Empty;

		public string RW_3_STATUS = string.Empty;

		public string RW_4_STATUS = string.Empty;

		public string RW_5_STATUS = string.Empty;

		public string RW_6_STATUS = string.Empty;

		public string RW_7_STATUS = string.Empty;
	}
}
