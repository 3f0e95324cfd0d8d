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
	}
}
