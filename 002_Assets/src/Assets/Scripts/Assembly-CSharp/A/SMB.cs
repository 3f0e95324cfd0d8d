/*
 * The same resource counters as CNB without its result fields. RECEIVED here defaults to false
 * rather than true.
 */
namespace A
{
	public sealed class SMB : BLB
	{
		public int GEM;

		public int GOLD;

		public int TICKET;

		public int L_TICKET;

		public int BADGE;

		public int F_PT;

		public int A_BADGE;

		public int A_PT;

		public int HERO;

		public int ITEM;

		public int ACCESSORY;

		public int ESSENCE;

		public int ESSENCE_IDX;

		public bool RECEIVED;
	}
}
