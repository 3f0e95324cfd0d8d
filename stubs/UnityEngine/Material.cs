// Stand-in for UnityEngine.Material: what a renderer draws with; it holds its texture.
namespace UnityEngine
{
	public class Material : Object
	{
		public Texture mainTexture { get; set; }

		public Vector2 mainTextureOffset { get; set; }
	}
}
