// Stand-in for UnityEngine.Material: what a renderer draws with; it holds its texture.
namespace UnityEngine
{
	public class Material : Object
	{
		public Vector2 mainTextureOffset { get; set; }
	}
}
