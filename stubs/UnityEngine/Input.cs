// Stand-in for UnityEngine.Input: there is no touch screen or mouse; the host's commands reach the widgets
// instead, so the pointer stays at the corner.
namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition
		{
			get { return Vector3.zero; }
		}
	}
}
