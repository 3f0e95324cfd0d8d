// Stand-in for UnityEngine.Rigidbody: what the physics engine would move; there is no physics here, so it
// holds the velocity set on it and nothing moves its object.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
	}
}
