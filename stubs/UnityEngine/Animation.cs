// Stand-in for UnityEngine.Animation: there is nothing to animate, so it holds no clip states.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public AnimationState this[string name]
		{
			get { return null; }
		}
	}
}
