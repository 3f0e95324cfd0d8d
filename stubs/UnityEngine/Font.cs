// Stand-in for UnityEngine.Font: a dynamic font asset (blank).
namespace UnityEngine
{
	public class Font : Object
	{
	}
}
