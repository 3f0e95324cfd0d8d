/*
 * A GameObject paired with a float defaulting to 1, held in UIComponents.gameOverDelayedDestroy.
 */
using System;
using UnityEngine;

namespace A
{
    [Serializable]
	public sealed class JK
	{
		public GameObject B;

		public float zk = 1f;
	}
}
