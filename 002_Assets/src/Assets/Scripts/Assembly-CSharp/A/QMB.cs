/*
 * Pairs a PMB event with its RMB reward tiers. Both fields start null.
 */
using System.Collections.Generic;

namespace A
{
	public sealed class QMB : BLB
	{
		public PMB EVENT_INFO;

		public List<RMB> REWARDS;
	}
}
