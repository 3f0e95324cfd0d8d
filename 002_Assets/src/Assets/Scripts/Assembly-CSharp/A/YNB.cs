/*
 * League tier with score bounds, image, and gold and ticket bonuses.
 */
using System;

namespace A
{
	public sealed class YNB : BLB
	{
		public int LEAGUE_IDX;

		public string LEAGUE_NAME = string.Empty;

		public int SCORE_TOP;

		public int SCORE_BOTTOM;

		public string LEAGUE_IMG = string.Empty;

		public int GOLD_BONUS;

		public int TICKET_BONUS;

		/// <summary>
		/// Drops everything up to the first ASCII colon, and failing that the first full-width
		/// colon. A colon at index 0 is ignored because the check is &gt; 0. Example: "Gold:III"
		/// gives "III".
		/// </summary>
		public string B
		{
			get
			{
				if (this.LEAGUE_NAME.IndexOf(":") > 0)
				{
					return this.LEAGUE_NAME.Substring(this.LEAGUE_NAME.IndexOf(":") + 1);
				}
				if (this.LEAGUE_NAME.IndexOf("：") > 0)
				{
					return this.LEAGUE_NAME.Substring(this.LEAGUE_NAME.IndexOf("：") + 1);
				}
				return this.LEAGUE_NAME;
			}
		}
	}
}
