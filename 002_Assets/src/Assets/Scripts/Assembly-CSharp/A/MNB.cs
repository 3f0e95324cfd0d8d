/*
 * Result holder. RESULT starts true, CURRENT_AT is the only string left null, and
 * CLIENT_CURRENT_AT records the local clock when the instance is constructed.
 */
using System;

namespace A
{
	public sealed class MNB : BLB
	{
		public bool RESULT = true;

		public string RESULT_CODE = string.Empty;

		public string RESULT_MSG = string.Empty;

		public string RESET_AT = string.Empty;

		public int MAX_KILL;

		public string CURRENT_AT;

		public int TICKET_COST;

		public bool ALERT;

		public DateTime CLIENT_CURRENT_AT = DateTime.Now;

		public bool IS_RELOAD_UNIT;
	}
}
