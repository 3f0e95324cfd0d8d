/*
 * One reward tier tied to KILL_CNT, with type, value and message.
 */
namespace A
{
	public sealed class ONB : BLB
	{
		public int REWARD_IDX;

		public int KILL_CNT;

		public string REWARD_TYPE = string.Empty;

		public int REWARD_VALUE;

		public string REWARD_MSG = string.Empty;
	}
}
