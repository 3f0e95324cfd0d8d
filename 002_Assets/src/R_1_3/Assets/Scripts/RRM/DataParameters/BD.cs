/*
 * Holds a language string and a country string, with no logic.
 */
namespace A
{
	public sealed class BD
	{
		
		public string language { get; set; }
		
		public string country { get; set; }
		
	}
}
