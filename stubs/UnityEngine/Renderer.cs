// Stand-in for UnityEngine.Renderer: what would draw its object; it holds its material, nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material materialValue;

		public Material material
		{
			get { return materialValue ?? (materialValue = new Material()); }
			set { materialValue = value; }
		}
	}
}
