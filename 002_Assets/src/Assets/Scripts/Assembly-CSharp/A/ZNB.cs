/*
 * A page of ANB entries. count_per_page defaults to 50 and LIST starts null.
 */
using System.Collections.Generic;

namespace A
{
	public sealed class ZNB : BLB
	{
		public int page;

		public int count_per_page = 50;

		public List<ANB> LIST;
	}
}
