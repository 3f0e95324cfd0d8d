// Stand-in for UnityEngine.Collider: the shape that touches hit.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public bool isTrigger { get; set; }
	}
}
