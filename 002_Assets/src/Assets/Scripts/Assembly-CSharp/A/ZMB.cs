/*
 * Same reward tier layout as RMB but without REWARD_DESC: EVENT_IDX and GOAL, six slots each split
 * into RW_n_TYPE, RW_n_VALUE and RW_n_CNT, and OPEN_GEM_COST. XMB lists these next to its WMB
 * header.
 */
namespace A
{
	public sealed class ZMB : BLB
	{
		public int EVENT_IDX;

		public int GOAL;

		public int RW_1_VALUE;

		public int RW_1_CNT;

		public int RW_2_VALUE;

		public int RW_2_CNT;

		public int RW_3_VALUE;

		public int RW_3_CNT;

		public int RW_4_VALUE;

		public int RW_4_CNT;

		public int RW_5_VALUE;

		public int RW_5_CNT;

		public int RW_6_VALUE;

		public int RW_6_CNT;

		public int OPEN_GEM_COST;

		public string RW_1_TYPE = string.Empty;

		public string RW_2_TYPE = string.Empty;

		public string RW_3_TYPE = string.Empty;

		public string RW_4_TYPE = string.Empty;

		public string RW_5_TYPE = string.Empty;

		public string RW_6_TYPE = string.Empty;
	}
}
