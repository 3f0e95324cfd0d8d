/*
 * A serializable holder of public fields: a GameObject, two ints and two Vector3 values.
 */
using System;
using UnityEngine;
namespace A
{
	[Serializable]
	public sealed class YKB
	{
		public GameObject B;
		public int dfw;
		public int C;
		public Vector3 dfx;
		public Vector3 dfy;
	}
}
