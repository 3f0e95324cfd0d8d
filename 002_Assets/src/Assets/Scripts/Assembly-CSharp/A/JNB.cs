/*
 * One help entry: lookup key, title and body text.
 */
namespace A
{
	public sealed class JNB : BLB
	{
		public string HELP_KEY = string.Empty;

		public string TITLE = string.Empty;

		public string DESCRIPTION = string.Empty;
	}
}
