// Stand-in for UnityEngine.Collider: the shape that touches hit.
namespace UnityEngine
{
	public class Collider : Component
	{

		public bool isTrigger { get; set; }

		// A disabled collider takes no touch.
		public bool enabled { get; set; } = true;
	}
}
