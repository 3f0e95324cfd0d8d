// Stand-in for UnityEngine.AnimationClip: an animation asset (missing art: blank).
namespace UnityEngine
{
	public class AnimationClip : Object
	{
	}
}
