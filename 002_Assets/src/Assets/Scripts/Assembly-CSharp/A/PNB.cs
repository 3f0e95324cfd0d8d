/*
 * One ranking row: user key, name, level, image URL, MAX_KILL and a long RANK.
 */
namespace A
{
	public sealed class PNB : BLB
	{
		public long USER_SEQ;

		public string USER_NAME = string.Empty;

		public int MAX_KILL;

		public int ACCOUNT_LV;

		public string IMG_URL = string.Empty;

		public long RANK;
	}
}
