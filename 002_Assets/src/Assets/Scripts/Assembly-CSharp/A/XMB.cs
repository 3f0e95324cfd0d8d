/*
 * Pairs a WMB event header with its ZMB reward list. Both fields start null.
 */
using System.Collections.Generic;

namespace A
{
	public sealed class XMB : BLB
	{
		public WMB EVENT_INFO;

		public List<ZMB> REWARDS;
	}
}
