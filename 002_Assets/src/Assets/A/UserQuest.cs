/*
 * Holds one quest record for a user: its index, status text and acceptance time.
 */
namespace A
{
	public sealed class UserQuest : BLB
	{
		public UserQuest()
		{
		}

		public long USER_SEQ;
		public int QUEST_IDX;
		public string QUEST_STATUS = string.Empty;
		public long ACCEPT_AT;
	}
}
