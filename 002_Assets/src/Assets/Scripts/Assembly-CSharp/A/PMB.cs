/*
 * Event window: index, start and end strings, and an OPEN_YN flag string.
 */
namespace A
{
	public sealed class PMB : BLB
	{
		public int EVENT_IDX;

		public string START_AT = string.Empty;

		public string END_AT = string.Empty;

		public string OPEN_YN = string.Empty;
	}
}
