// Stand-in for UnityEngine.Animation: plays its clips; there is nothing to animate, so a clip ends as it
// starts. The state of a clip (animation["name"]) is made when first asked for and keeps what is set on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state))
				{
					state = new AnimationState { name = name };
					states[name] = state;
				}
				return state;
			}
		}

		public bool Play()
		{
			return false;
		}

		public bool Play(string animation)
		{
			return false;
		}

		public void Stop(string name)
		{
		}

		// Stops every clip.
		public void Stop()
		{
		}
	}
}
