/*
 * Four boolean flags: first purchase, consecutive attendance, attendance and event open.
 */
namespace A
{
	public sealed class YMB : BLB
	{
		public bool FIRST_PURCHASE;

		public bool CONTINUE_ATTEND;

		public bool ATTEND;

		public bool EVENT_OPEN;
	}
}
