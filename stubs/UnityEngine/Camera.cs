// Stand-in for UnityEngine.Camera: a camera has no view here; it keeps its order and layers.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float depth { get; set; }

		public int cullingMask { get; set; } = -1;

		// Half the height of the view in world units (an orthographic camera, as NGUI's are).
		public float orthographicSize { get; set; } = 1f;

		// A screen point (pixels, origin at the bottom left) to the world, through the camera's orthographic view
		// centred on its position; z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unitsPerPixel = 2f * orthographicSize / Screen.height;
			Vector3 at = transform.position;
			return new Vector3(at.x + (position.x - Screen.width * 0.5f) * unitsPerPixel,
				at.y + (position.y - Screen.height * 0.5f) * unitsPerPixel, at.z + position.z);
		}

		// The part of the screen it draws to, from (0, 0) to (1, 1).
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		// The enabled cameras of the loaded scenes.
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> cameras = new List<Camera>();
				foreach (Object o in Host.FindAll(typeof(Camera), false))
					if (((Camera)o).enabled)
						cameras.Add((Camera)o);
				return cameras.ToArray();
			}
		}

		// A world point to the viewport, through the camera's orthographic view centred on its position: (0, 0) at the
		// bottom left, (1, 1) at the top right; z is the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 at = transform.position;
			float height = 2f * orthographicSize;
			float width = height * Screen.width / Screen.height;
			return new Vector3(0.5f + (position.x - at.x) / width, 0.5f + (position.y - at.y) / height, position.z - at.z);
		}
	}
}
