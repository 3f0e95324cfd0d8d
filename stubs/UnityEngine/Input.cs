// Stand-in for UnityEngine.Input: there is no touch screen, mouse or keyboard; the host's commands reach
// the widgets instead, so no key is down and no finger touches.
namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition
		{
			get { return Vector3.zero; }
		}

		public static int touchCount
		{
			get { return 0; }
		}

		public static Touch[] touches
		{
			get { return new Touch[0]; }
		}

		// A key by its name ("s", "escape"…); there is no keyboard, so no key is held.
		public static bool GetKey(string name)
		{
			return false;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return false;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return false;
		}

		// The finger of that index; no finger touches (touchCount is 0), so any index is out of range.
		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetMouseButton(int button)
		{
			return false;
		}
	}
}
