/*
 * Enchant data for one unit: integer success rate, float bonus rate, compound points and cost.
 */
namespace A
{
	public sealed class NMB : BLB
	{
		public long UNIT_SEQ;

		public int UNIT_COMPOUND_PT;

		public int SUCCESS_RATE;

		public float BONUS_RATE;

		public int COMPOUND_PT;

		public int USER_COMPOUND_PT;

		public int ENCHANT_COST;
	}
}
