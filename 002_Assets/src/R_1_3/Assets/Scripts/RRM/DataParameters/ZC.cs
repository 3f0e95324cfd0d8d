/*
 * Holds a name string and a valueStr string, with no logic.
 */
namespace A
{
	public sealed class ZC
	{
		
		public string name { get; set; }
		
		public string valueStr { get; set; }
		
	}
}
