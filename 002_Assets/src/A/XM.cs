/*
 * Holds one player action: its type, the player index, a combined action code and a callback to
 * run afterward.
 */
using System;

namespace A
{
	/// <summary>
	/// 플레이어가 플레이중인 액션
	/// </summary>
	public sealed class XM
	{
		public readonly WM B;
		public readonly int agd;
		public readonly int C;
		public readonly Action age;
		public object agf;
		public object agg;

		private XM( WM type, int playerIndex, int dir = 0)
		{
			this.B = type;
			this.agd = playerIndex;
            // The action code is the type's integer value plus the direction, e.g. type 10 with
            // dir 2 gives 12.
            this.C = dir + (int)type;
		}

		public XM(WM type, int playerIndex, int dir, Action B_THEN) : this( type, playerIndex, dir)
		{
			this.age = B_THEN;
		}

		public XM(WM type, int playerIndex, Action B_THEN) : this( type, playerIndex, 0)
		{
			this.age = B_THEN;
		}
	}
}
