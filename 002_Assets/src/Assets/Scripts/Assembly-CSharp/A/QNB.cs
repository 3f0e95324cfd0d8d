/*
 * Same shape as NNB: a page number and a list of PNB rows that is null until set.
 */
using System.Collections.Generic;

namespace A
{
	public sealed class QNB : BLB
	{
		public int page;

		public List<PNB> LIST;
	}
}
