// Stand-in for UnityEngine.Texture2D: a picture of a given size, blank.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
		}
	}
}
