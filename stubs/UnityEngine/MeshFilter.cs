// Stand-in for UnityEngine.MeshFilter: holds the mesh of its object.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		Mesh meshValue;

		public Mesh mesh
		{
			get { return meshValue ?? (meshValue = new Mesh()); }
			set { meshValue = value; }
		}
	}
}
