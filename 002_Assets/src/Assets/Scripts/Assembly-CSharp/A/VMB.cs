/*
 * Essence definition whose sprite name and category label are derived from its fields.
 */
namespace A
{
	public sealed class VMB : BLB
	{
		/// <summary>
		/// "Essence_" plus ICON, e.g. ICON "12" gives "Essence_12"; SPRITE_NAME returns the same
		/// value.
		/// </summary>
		public string B
		{
			get
			{
				return "Essence_" + this.ICON;
			}
		}

		public string SPRITE_NAME
		{
			get
			{
				return this.B;
			}
		}

		/// <summary>
		/// TYPE 1, 2 and 3 each return MR.B of a fixed key; any other TYPE gives empty.
		/// </summary>
		public string C
		{
			get
			{
				if (this.TYPE == 1)
				{
					return MR.B("장비제작재료");
				}
				if (this.TYPE == 2)
				{
					return MR.B("전직재료");
				}
				if (this.TYPE == 3)
				{
					return MR.B("성장재료");
				}
				return string.Empty;
			}
		}

		public int ESSENCE_IDX;

		public int TYPE;

		public string NAME = string.Empty;

		public string ICON = string.Empty;

		public int RANK;

		public string DESCRIPTION = string.Empty;
	}
}
