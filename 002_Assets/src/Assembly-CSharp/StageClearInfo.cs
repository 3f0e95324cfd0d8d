/*
 * Data row holding a stage and theme number, a clear flag and a reset type string.
 */
namespace A
{
	public sealed class StageClearInfo : BLB
	{
		public int STAGE;

		public int THEME;

		public bool IS_CLEAR;

		public string RESET_TYPE = string.Empty;
	}
}
