// Stand-in for UnityEngine.Camera: a camera has no view here; it keeps its order and layers.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float depth { get; set; }

		public int cullingMask { get; set; } = -1;

		// The part of the screen it draws to, from (0, 0) to (1, 1).
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		// The enabled cameras of the loaded scenes.
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> found = new List<Camera>();
				foreach (Object o in Host.FindAll(typeof(Camera), false))
					if (((Camera)o).enabled)
						found.Add((Camera)o);
				return found.ToArray();
			}
		}
	}
}
