// Stand-in for UnityEngine.SkinnedMeshRenderer: a renderer of a skinned mesh; it holds the mesh, nothing is drawn.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
	}
}
