// Stand-in for UnityEngine.AnimationState: how one clip of an Animation plays.
namespace UnityEngine
{
	public class AnimationState
	{
		public float speed = 1f;
	}
}
