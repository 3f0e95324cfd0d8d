/*
 * Event header: index, start and end strings, an OPEN_YN flag, title, description and RESET_KEY.
 */
namespace A
{
	public sealed class WMB : BLB
	{
		public int EVENT_IDX;

		public string START_AT = string.Empty;

		public string END_AT = string.Empty;

		public string OPEN_YN = string.Empty;

		public string TITLE = string.Empty;

		public string DESCRIPTION = string.Empty;

		public string RESET_KEY = string.Empty;
	}
}
