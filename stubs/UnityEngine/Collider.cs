// Stand-in for UnityEngine.Collider: the shape that touches hit.
namespace UnityEngine
{
	public class Collider : Component
	{

		public bool isTrigger { get; set; }
	}
}
