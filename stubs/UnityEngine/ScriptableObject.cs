// Stand-in for UnityEngine.ScriptableObject: a data asset of the game's own type.
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
	}
}
