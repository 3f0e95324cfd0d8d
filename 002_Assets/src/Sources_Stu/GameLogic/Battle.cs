/*
 * Serializable data with hide and show positions and four durations, defaulting to 0.2, 1, 0.2 and
 * 0.2.
 */
using System;
using UnityEngine;
namespace A
{
	[Serializable]
	[GameCore.GameData]
	public sealed class JI
	{
		public Vector3 hidePos;
		public Vector3 showPos;
		public float showingDuration = 0.2f;
		public float showDuration = 1f;
		public float hidingDuration = 0.2f;
		public float hideDuration = 0.2f;
	}
}
