/*
 * One invite reward tier tied to INVITE_CNT, with type, value and message.
 */
namespace A
{
	public sealed class RNB : BLB
	{
		public int REWARD_SEQ;

		public int INVITE_CNT;

		public string REWARD_TYPE = string.Empty;

		public int REWARD_VALUE;

		public string REWARD_MSG = string.Empty;
	}
}
