/*
 * KL is an OK that returns the team members, reward, icon and icon it was given, plus the fixed
 * values NK.C and 4. LL turns a UnitInfo array into UK entries through VK.B, keeping array order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	public sealed class KL : OK
	{
		private IEnumerable<UK> members;
		private GameObject icon;
		private float reward;

		public KL(IEnumerable<UK> teamMembers, float teamReward, GameObject teamIcon)
		{
			this.members = teamMembers;
			this.icon = teamIcon;
			this.reward = teamReward;
		}

		public GameObject B()
		{
			return icon;
		}

		public NK C()
		{
			return NK.C;
		}

		public float D()
		{
			return reward;
		}

		public float E()
		{
			return 4f;
		}

		public IEnumerable<UK> G()
		{
			return members;
		}
	}
	public static class LL
	{
		public static IEnumerable<UK> B( global::UnitInfo[] units)
		{
			Queue<UK> queue = new Queue<UK>();
			foreach (global::UnitInfo unit in  units)
			{
				queue.Enqueue(VK.B( unit));
			}
			return queue;
		}
	}
}
