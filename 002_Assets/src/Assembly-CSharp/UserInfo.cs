/*
 * Holds one user's account state as public fields: currency-like counters, league and base-camp
 * identifiers, extension costs and timestamps. Most timestamps are strings, but CLIENT_CURRENT_AT
 * is a DateTime. LeagueImage and LeagueName resolve the current LEAGUE_IDX through the stage
 * manager on every read. GetCurrency maps a type name to one of eight integer fields through a
 * lazily built static dictionary shared by all instances. It returns 0 for anything it cannot map.
 */
using System;
using System.Collections.Generic;

namespace A
{
	public sealed class UserInfo : BLB
	{
		public long USER_SEQ;

		public int GEM;

		public int GOLD;

		public int BADGE;

		public int A_BADGE;

		public int B_BADGE;

		public int TICKET;

		public int F_PT;

		public int A_PT;

		public int HONOR;

		public int COMPOUND_PT;

		public int UNIT_COUNT;

		public int TICKET_COUNT;

		public int L_TICKET;

		public int L_TICKET_COUNT;

		public int LEAGUE_IDX;

		public int LEAGUE_POINT;

		public int ITEM_COUNT;

		public int TICKET_MINUTE_GAP;

		public int L_TICKET_MINUTE_GAP;

		public long USER_BASE_CAMP_SEQ;

		public int BASE_CAMP_IDX;

		public int BG_INDEX;

		public int GOLD_COST;

		public string TICKET_UPDATE_AT = string.Empty;

		public string L_TICKET_UPDATE_AT = string.Empty;

		public string CURRENT_AT = string.Empty;

		public DateTime CLIENT_CURRENT_AT;

		public string SHIELD_END_AT = string.Empty;

		public int ITEM_BAG_EXTEND_COST;

		public int HERO_BAG_EXTEND_COST;

		public int MAX_CAMP_POINT;

		/// <summary>
		/// Shared by every instance, it stays null until the first GetCurrency call with a non-null
		/// name.
		/// </summary>
		private static Dictionary<string, int> currencyIndexMap;

		public string LeagueImage
		{
			get
			{
				// The lookup is repeated on each read, so a changed LEAGUE_IDX shows up at once.
				YNB yNB = MainDataManager.GetStageManager().ghe(this.LEAGUE_IDX);
				return yNB.LEAGUE_IMG;
			}
		}

		public string LeagueName
		{
			get
			{
				YNB yNB = MainDataManager.GetStageManager().ghe(this.LEAGUE_IDX);
				return yNB.LEAGUE_NAME;
			}
		}

		public int GetCurrency(string currencyType)
		{
			string text = currencyType;
			if (text != null)
			{
				if (UserInfo.currencyIndexMap == null)
				{
					UserInfo.currencyIndexMap = new Dictionary<string, int>(8)
					{
						{
							"GEM",
							0
						},
						{
							"GOLD",
							1
						},
						{
							"BADGE",
							2
						},
						{
							"A_BADGE",
							3
						},
						{
							"TICKET",
							4
						},
						{
							"L_TICKET",
							5
						},
						{
							"F_PT",
							6
						},
						{
							"A_PT",
							7
						}
					};
				}
				int num;
				// Names must match exactly under the default comparer, so "gold", B_BADGE or HONOR
				// are not found and fall through to 0.
				if (UserInfo.currencyIndexMap.TryGetValue(text, out num))
				{
					switch (num)
					{
					case 0:
						return this.GEM;
					case 1:
						return this.GOLD;
					case 2:
						return this.BADGE;
					case 3:
						return this.A_BADGE;
					case 4:
						return this.TICKET;
					case 5:
						return this.L_TICKET;
					case 6:
						return this.F_PT;
					case 7:
						return this.A_PT;
					}
				}
			}
			// This is reached for a null name or any name missing from the map.
			return 0;
		}
	}
}
