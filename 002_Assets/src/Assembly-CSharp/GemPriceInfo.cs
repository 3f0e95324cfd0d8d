/*
 * Plain data row holding an index, a grade, two float amounts and an integer gem count.
 */
namespace A
{
	public sealed class GemPriceInfo : BLB
	{
		public int IDX;

		public int GRADE;

		public float CNY;

		public float USD;

		public int GEM;
	}
}
