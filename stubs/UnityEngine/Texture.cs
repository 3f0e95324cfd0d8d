// Stand-in for UnityEngine.Texture: a picture; missing art is blank.
namespace UnityEngine
{
	public class Texture : Object
	{
	}
}
