/*
 * Plain holder for one public string field, key.
 */
namespace A
{
	public sealed class KeepedKey
	{
		public string key;
	}
}
