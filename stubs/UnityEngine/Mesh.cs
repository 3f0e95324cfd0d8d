// Stand-in for UnityEngine.Mesh: the shape a renderer would draw; it holds its data, nothing is drawn.
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];

		public Vector2[] uv { get; set; } = new Vector2[0];

		public int[] triangles { get; set; } = new int[0];

		public Color32[] colors32 { get; set; } = new Color32[0];

		public int vertexCount
		{
			get { return vertices.Length; }
		}

		/// <summary>
		/// Does nothing here; Unity recomputes the mesh's bounds from its vertices.
		/// </summary>
		public void RecalculateBounds()
		{
		}

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			triangles = new int[0];
			colors32 = new Color32[0];
		}
	}
}
