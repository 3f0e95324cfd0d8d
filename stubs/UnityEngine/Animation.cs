// Stand-in for UnityEngine.Animation: plays its clips; there is nothing to animate, so a clip ends as it
// starts and the animation holds no clip states.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public AnimationState this[string name]
		{
			get { return null; }
		}

		public bool Play()
		{
			return false;
		}

		public bool Play(string animation)
		{
			return false;
		}

		public void Stop()
		{
		}

		public void Stop(string name)
		{
		}
	}
}
