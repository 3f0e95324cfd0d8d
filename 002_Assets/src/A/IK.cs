/*
 * Five serializable GameObject arrays; UIComponents keeps one set each for play and replay.
 */
using System;
using UnityEngine;

namespace A
{
    [Serializable]
	public sealed class IK
	{
		public GameObject[] B;

		public GameObject[] C;

		public GameObject[] D;

		public GameObject[] E;

		public GameObject[] G;
	}
}
