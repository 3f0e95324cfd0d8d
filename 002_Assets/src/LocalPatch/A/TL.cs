/*
 * An AL built with the fixed arguments "1" and false.
 */
using UnityEngine;

namespace A
{
	public sealed class TL : AL
	{
		public TL() : base("1", false)
		{
		}
	}
}
