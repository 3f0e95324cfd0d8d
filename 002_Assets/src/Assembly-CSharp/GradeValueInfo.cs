/*
 * Data row pairing a typed key with an integer value; GetKey turns the key parts into one string.
 */
namespace A
{
	public sealed class GradeValueInfo : BLB
	{
		public int IDX;

		public int GRADE;

		public string KEY_TYPE = string.Empty;

		public int KEY_IDX;

		public string VALUE_TYPE = string.Empty;

		public int INT_VALUE;

		/// <summary>
		/// Joins KEY_TYPE and KEY_IDX with an underscore, so type "A" with index 3 gives "A_3".
		/// </summary>
		public string GetKey()
		{
			return string.Concat(new string[]
			{
				this.KEY_TYPE,
				"_",
				this.KEY_IDX.ToString()
			});
		}
	}
}
