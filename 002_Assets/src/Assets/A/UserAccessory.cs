/*
 * Wraps one accessory a user owns. The public fields hold per-user values such as level,
 * experience, owner unit and slot. Name, icon, grade and sprite come from the definition that
 * ACCESSORY fetches by ACCESSORY_IDX and keeps in the grade field. Stat text, the experience
 * maximum and the equipped check are asked of the stage and battle managers on every read.
 */
using System;

namespace A
{
	public sealed class UserAccessory : BLB
	{
		public UserAccessory()
		{
		}

		/// <summary>
		/// Percentage of the grade's experience maximum with one decimal, truncated rather than
		/// rounded: EXP 37 against a maximum of 120 gives 308.33 per mille, which is cut to 308 and
		/// returned as 30.8.
		/// </summary>
		public float ACC_EXP_PERC
		{
			get
			{
				float expMax = MainDataManager.GetStageManager().C(this.GRADE);
				int expPermil = (int)( (float)EXP / expMax * 1000f );
				return (float)expPermil / 10f;
			}
		}

		public string ICON
		{
			get
			{
				BMB accInfo = this.ACCESSORY;
				if ( accInfo != null )
				{
					return accInfo.ICON;
				}
				// Empty when no definition is found for ACCESSORY_IDX; NAME and SPRITE_NAME fall
				// back the same way.
				return string.Empty;
			}
		}

		public string NAME
		{
			get
			{
				BMB accInfo = this.ACCESSORY;
				if ( accInfo != null )
				{
					return accInfo.NAME;
				}
				return string.Empty;
			}
		}

		public int GRADE
		{
			get
			{
				BMB accInfo = this.ACCESSORY;
				if ( accInfo != null )
				{
					return accInfo.GRADE;
				}
				return 0;
			}
		}

		public bool EQUIPED
		{
			get
			{
				// Equipped only when an owner sequence above zero is set and the battle manager
				// returns a unit for it.
				if ( this.OWNER_UNIT_SEQ > 0L )
				{
					if ( MainDataManager.GetBattleManager().glv( OWNER_UNIT_SEQ ) != null )
					{
						return true;
					}
				}
				return false;
			}
		}

		public string STAT_NAME
		{
			get
			{
				return MainDataManager.GetStageManager().B( ACCESSORY_IDX, LEVEL );
			}
		}

		public string STAT_VALUE
		{
			get
			{
				return MainDataManager.GetStageManager().C( ACCESSORY_IDX, LEVEL );
			}
		}

		/// <summary>
		/// Stat text at an offset from the current level: AddedLevel 1 on a level 4 accessory asks
		/// for level 5, and 0 gives the same text as STAT_VALUE.
		/// </summary>
		public string GetStatValue(int AddedLevel)
		{
			return MainDataManager.GetStageManager().C( ACCESSORY_IDX, LEVEL + AddedLevel );
		}

		public string SPRITE_NAME
		{
			get
			{
				var accInfo = this.ACCESSORY;
				if ( accInfo != null )
				{
					return accInfo.D;
				}
				return string.Empty;
			}
		}

		public int CompareTo(UserAccessory second, int order_idx)
		{
			// Order indexes 0 to 3 pick a comparer; any other index returns 0, so every pair
			// compares equal.
			if ( order_idx == 0 )
			{
				return this.CompareTo(second);
			}
			if ( order_idx == 1 )
			{
				return this.CompareTo1(second);
			}
			if ( order_idx == 2 )
			{
				return this.CompareTo2(second);
			}
			if ( order_idx == 3 )
			{
				return this.CompareTo3(second);
			}
			return 0;
		}

		/// <summary>
		/// Highest grade first, then highest level, highest ACCESSORY_IDX and highest
		/// USER_ACCESSORY_SEQ; negating each CompareTo turns ascending into descending.
		/// </summary>
		public int CompareTo(UserAccessory second)
		{
			int result;
			int a = this.GRADE;
			result = a.CompareTo(second.GRADE);
			if (result != 0) {
				return -result;
			}
			result = this.LEVEL.CompareTo(second.LEVEL);
			if (result != 0) {
				return -result;
			}
			result = this.ACCESSORY_IDX.CompareTo(second.ACCESSORY_IDX);
			if (result != 0) {
				return -result;
			}
			result = this.USER_ACCESSORY_SEQ.CompareTo(second.USER_ACCESSORY_SEQ);
			return -result;
		}

		/// <summary>
		/// Same keys as CompareTo, but grade runs ascending so the lowest grade comes first.
		/// </summary>
		public int CompareTo1(UserAccessory second)
		{
			int result;
			int a = this.GRADE;
			result = a.CompareTo(second.GRADE);
			if (result != 0) {
				return result;
			}
			result = this.LEVEL.CompareTo(second.LEVEL);
			if (result != 0) {
				return -result;
			}
			result = this.ACCESSORY_IDX.CompareTo(second.ACCESSORY_IDX);
			if (result != 0) {
				return -result;
			}
			result = this.USER_ACCESSORY_SEQ.CompareTo(second.USER_ACCESSORY_SEQ);
			return -result;
		}

		/// <summary>
		/// Level decides first, then grade, index and sequence, all descending.
		/// </summary>
		public int CompareTo2(UserAccessory second)
		{
			int result;
			result = this.LEVEL.CompareTo(second.LEVEL);
			if (result != 0) {
				return -result;
			}
			int a = this.GRADE;
			result = a.CompareTo(second.GRADE);
			if (result != 0) {
				return -result;
			}
			result = this.ACCESSORY_IDX.CompareTo(second.ACCESSORY_IDX);
			if (result != 0) {
				return -result;
			}
			result = this.USER_ACCESSORY_SEQ.CompareTo(second.USER_ACCESSORY_SEQ);
			return -result;
		}

		/// <summary>
		/// Level ascending with the lowest level first; the other keys stay descending.
		/// </summary>
		public int CompareTo3(UserAccessory second)
		{
			int result;
			result = this.LEVEL.CompareTo(second.LEVEL);
			if (result != 0) {
				return result;
			}
			int a = this.GRADE;
			result = a.CompareTo(second.GRADE);
			if (result != 0) {
				return -result;
			}
			result = this.ACCESSORY_IDX.CompareTo(second.ACCESSORY_IDX);
			if (result != 0) {
				return -result;
			}
			result = this.USER_ACCESSORY_SEQ.CompareTo(second.USER_ACCESSORY_SEQ);
			return -result;
		}

		public BMB ACCESSORY
		{
			get {
				// The lookup repeats on each read until a definition is returned; after that the
				// cached one is kept, so a later change to ACCESSORY_IDX is not picked up.
				if ( grade == null ) {
					grade = MainDataManager.GetStageManager().ghg( ACCESSORY_IDX );
				}
				return grade;
			}
		}

		public string STATUS_AT = string.Empty;
		public string DELETED = string.Empty;
		public string IS_NEW = "N";
		public long USER_ACCESSORY_SEQ;
		public long USER_SEQ;
		public int ACCESSORY_IDX;
		public int LEVEL;
		public int EXP;
		public int UPGRADE_COST;
		public int COST_GOLD;
		public long OWNER_UNIT_SEQ;
		public int EQUIP_SLOT;

		private BMB grade;

		public int SELL_COST
		{
			get
			{
				// Grade squared times 50 times level: grade 3 at level 2 sells for 9 × 50 × 2 =
				// 900, and grade 0 sells for 0.
				return this.GRADE * this.GRADE * 50 * LEVEL;
			}
		}

		// 장비와 아이템 (items): 영웅의 장비 자리 화면 (UnitEquipInfoController) 이 읽는 이름들, 친구의 장비 화면처럼 등급과 능력치
		public int RANK
		{
			get
			{
				return this.GRADE;
			}
		}

		public string OPTION
		{
			get
			{
				return this.STAT_VALUE;
			}
		}
	}
}
