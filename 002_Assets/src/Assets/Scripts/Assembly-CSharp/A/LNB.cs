/*
 * Recipe data: target hero and item, source item and accessory, three pairs of essence index and
 * count, and description text.
 */
namespace A
{
	public sealed class LNB : BLB
	{
		public int RECIPE_IDX;

		public int HERO_IDX;

		public int ITEM_IDX;

		public int SRC_ITEM_IDX;

		public int SRC_ACC_IDX;

		public int SRC_ESSENCE_1_IDX;

		public int SRC_ESSENCE_1_CNT;

		public int SRC_ESSENCE_2_IDX;

		public int SRC_ESSENCE_2_CNT;

		public int SRC_ESSENCE_3_IDX;

		public int SRC_ESSENCE_3_CNT;

		public string DESCRIPTION = string.Empty;
	}
}
