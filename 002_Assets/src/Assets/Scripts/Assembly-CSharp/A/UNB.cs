/*
 * Parent job, job and hero indices, all set by the constructor.
 */
namespace A
{
	public sealed class UNB : BLB
	{
		public UNB(int parentJobIdx, int jobIdx, int heroIdx)
		{
			this.PARENT_JOB_IDX = parentJobIdx;
			this.JOB_IDX = jobIdx;
			this.HERO_IDX = heroIdx;
		}

		public int PARENT_JOB_IDX;

		public int JOB_IDX;

		public int HERO_IDX;
	}
}
