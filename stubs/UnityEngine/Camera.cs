// Stand-in for UnityEngine.Camera: a camera has no view here; it keeps its order and layers.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float depth { get; set; }

		public int cullingMask { get; set; } = -1;

		// The part of the screen it draws to, from (0, 0) to (1, 1).
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
	}
}
