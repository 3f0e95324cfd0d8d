/*
 * A serializable record of one action at a tick, built either from an XM or from raw player and
 * action numbers.
 */
namespace A
{
	[GameCore.GameData]
	public sealed class YM
	{
		public int tick;
		public int playerId;
		public int actionId;

		public YM()
		{
		}

		public YM( int B_TICK, XM B_ACT)
		{
			this.tick = B_TICK;
			this.playerId = B_ACT.agd;
			this.actionId = B_ACT.C;
		}

		public YM( int B_TICK, int B_PLAYER, int B_ACT)
		{
			this.tick = B_TICK;
			this.playerId = B_PLAYER;
			this.actionId = B_ACT;
		}
	}
}
