/*
 * Links a record SEQ to a unit and a job index, with a creation time string.
 */
namespace A
{
	public sealed class TNB : BLB
	{
		public long SEQ;

		public long UNIT_SEQ;

		public int JOB_IDX;

		public string CREATE_AT = string.Empty;
	}
}
