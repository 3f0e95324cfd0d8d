// Stand-in for UnityEngine.TextMesh: the 3D text of an object (damage numbers); it holds its text, nothing is drawn.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text;
	}
}
