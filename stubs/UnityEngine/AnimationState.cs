// Stand-in for UnityEngine.AnimationState: how one clip of an Animation plays (its time, normalized time and
// speed, as set by the scripts; nothing advances them since there is nothing to animate).
namespace UnityEngine
{
	public class AnimationState
	{
		public float speed = 1f;

		public string name { get; set; } = "";

		public float time { get; set; }

		public float normalizedTime { get; set; }
	}
}
