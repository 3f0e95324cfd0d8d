/*
 * One page of PNB rows; LIST stays null until assigned.
 */
using System.Collections.Generic;

namespace A
{
	public sealed class NNB : BLB
	{
		public int page;

		public List<PNB> LIST;
	}
}
