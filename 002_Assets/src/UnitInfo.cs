/*
 * Models one owned unit: it holds the server-side fields, resolves hero and job master data
 * through the MainDataManager managers, and derives level, experience percentages, stats, combat
 * power and sort-key strings from them. The HERO_IDX and JOB_IDX setters fill the cached own_hero
 * and own_job records. Nearly every derived property reads those records, so both indices must be
 * assigned before stats, names or comparisons are read. Level and experience combine EXP with an
 * optional training record, which is looked up again on every access. Equipment is resolved per
 * read, either from explicit item indices or from the battle manager by UNIT_SEQ and slot.
 */
using System;
using System.Text;
using UnityEngine;
using A;
using LitJson2;
using GameCore;

[DontSerializeReadonlyFieldsInClass]
public class UnitInfo : BLB
{
	public UnitInfo()
	{
	}
	//기본정보
	public long UNIT_SEQ;
	public long USER_SEQ;
	
	public string USER_NAME = string.Empty;
	public string IMG_URL = string.Empty;

	public bool IS_LEGEND = false;

	public int EXP;
	public int BUILDUP_PT;
	public float BUILDUP_EXP;
	public int RANK;
	public int RANKUP_EXP;

	public int ACTIVE_SKILL_IDX;
	public int PASSIVE_SKILL_1_IDX;
	public int PASSIVE_SKILL_2_IDX;
	public int PASSIVE_SKILL_3_IDX;
	public int PASSIVE_SKILL_4_IDX;

	public int TALENT_LV;
	public int ACTIVE_SKILL_LV;
	public int PASSIVE_SKILL_1_LV;
	public int PASSIVE_SKILL_2_LV;
	public int PASSIVE_SKILL_3_LV;
	public int PASSIVE_SKILL_4_LV;

	public int G_H_S;
	public int ATTACK_TEAM;
	public int POSITION;
	public int INFINITE_POS;
	public bool UPDATED;
	public int UPGRADE_COST;
	public int HELP_ABLE;
	public int ACCOUNT_LV;
	public int GRID_IDX;

	/// <summary>
	/// Compared against BUILDUP_PT by the BUILDUP token in CARD_NAME's tutorial format.
	/// </summary>
	public int BUILDUP_PT_MAX = 5;
	public string STATUS_AT = string.Empty;
	public string FAVORITE_YN = string.Empty;
	public string BOSS_YN = string.Empty;
	public string BOOK_DP = string.Empty;
	public string CREATE_AT = string.Empty;
	public string HERO_STATUS = string.Empty;
	public string TEAM_TYPE = "N";
	public string HELP_AT = "N";

	/// <summary>
	/// Backing value only; HERO_IDX must be assigned through the property so that own_hero is
	/// refreshed as well.
	/// </summary>
	int hero_idx;
	public int HERO_IDX
	{
		get
		{
			return hero_idx;
		}
		set
		{
			hero_idx = value;
			// Replaces own_hero on every assignment, so reassigning the index switches all
			// hero-based stats and names to the new record.
			own_hero = MainDataManager.GetStageManager().ghw(hero_idx);
		}
	}

	int job_idx;
	public int JOB_IDX
	{
		get
		{
			return job_idx;
		}
		set
		{
			job_idx = value;
			// When the lookup finds nothing, own_job is null: JOB_TYPE, TIER and JOB_NAME fall
			// back to defaults, but the stat getters and sum2 still read the job.
			own_job = MainDataManager.GetCharManager().gey(job_idx);
		}
	}

	int level;
	public int LEVEL
	{
		get
		{
			// When a training record exists, levels that EXP plus TRAINING_EXP would complete are
			// added on top of the stored level. For example, with level 10, EXP 50, training 200
			// and requirements 100 then 120 then 140, 250 pays for two levels with 30 left over,
			// giving 12.
			if (UNIT_TRAINING != null)
			{
				int addExp = CHECK_ADD_EXP(UNIT_TRAINING.TRAINING_EXP);
				int resultLevel = addExp + level;
				// The result is clamped to 30 regardless of how many levels the training
				// experience could buy.
				int maxLevel = 30;
				if (resultLevel >= maxLevel)
				{
					resultLevel = maxLevel;
				}
				return resultLevel;
			}
			// Without training, the stored level is returned unchanged, with no cap applied.
			return level;
		}
		set
		{
			level = value;
		}
	}

	public int CHECK_ADD_EXP(int exp)
	{
		exp += EXP;
		// Counting starts at offset 0 from the stored level; the returned value is the number of
		// extra levels, not a new level.
		int addExpLv = checkTrainingExpLevel(0, exp);
		return addExpLv;
	}

	private int checkTrainingExpLevel (int lv, int exp)
	{
		// Stops adding levels once the stored level plus the offset reaches 30, which caps the
		// recursion depth.
		if (level + lv >= 30)
		{
			return lv;
		}
		// ggy(n) is read here as the experience needed to leave level n; the loop subtracts it and
		// recurses one level higher while the remainder still covers it.
		float expF = (float)MainDataManager.GetStageManager().ggy (level + lv);
		if (exp >= expF)
		{
			exp -= (int)expF;
			return checkTrainingExpLevel (lv + 1, exp);
		}
			return lv;
	}

	public float EXP_PERC
	{
		get
		{	
			// Uses the training-adjusted LEVEL, so the denominator is the requirement of the level
			// the unit is shown at.
			int lv = LEVEL;		

			float expLV = MainDataManager.GetStageManager().ggy(lv);
			if (UNIT_TRAINING != null)
			{
				// Check Training Experience
				int checkExp = CHECK_TRAINING_EXP(UNIT_TRAINING.TRAINING_EXP);
				// Multiplying by 1000, truncating to int, then dividing by 10 keeps one decimal:
				// 30 of 140 gives 214, shown as 21.4.
				int p = (int)((checkExp / expLV) * 1000f);
				return p / 10.0f;
			}
			// Without training, raw EXP is measured against the requirement of the stored level.
			int percent = (int)((EXP / expLV) * 1000f);
			return percent / 10.0f;
		}
	}

	public int CHECK_TRAINING_EXP(int exp)
	{
		exp += EXP;
		// Unlike CHECK_ADD_EXP, this returns the leftover experience after all affordable levels
		// are paid, not the number of levels gained.
		int addExpLevel = checkTrainingExp(0, exp);
		return addExpLevel;
	}

	private int checkTrainingExp(int lv, int exp)
	{
		// At or past the hero's own level maximum the leftover is reported as 0, so the bar shows
		// empty rather than overflowing.
		if (level + lv >= HERO.HERO_LV_MAX)
		{
			return 0;
		}
		float needExp = (float)MainDataManager.GetStageManager().ggy(level + lv);
		if (exp >= needExp)
		{
			exp -= (int)needExp;
			lv += 1;
			return checkTrainingExp(lv, exp);
		}
		// At level 30 any remainder is also zeroed, matching the clamp in LEVEL.
		if (lv + level >= 30)
		{
			exp = 0;
		}
		return exp;
	}

	public void ADD_EXP(int exp)
	{
		// Grows the permanent EXP and converts it into stored levels right away; training
		// experience is not involved here.
		EXP += exp;
		checkExpLevel();
	}

	private void checkExpLevel (){
		float expLV = MainDataManager.GetStageManager().ggy (level);
		// The comparison is strict, so EXP exactly equal to the requirement stays unconverted. No
		// level cap applies on this path; the loop runs while each successive requirement is
		// exceeded.
		if (EXP > expLV)
		{
			EXP -= (int)expLV;
			level += 1;
			checkExpLevel ();
		}		
	}

	public float BUILDUP_EXP_PERC
	{
		get
		{			
			// Takes the buildup requirement for the current RANK from the stage manager; the
			// percentage uses the same one-decimal truncation as EXP_PERC.
			float buildUpExp = MainDataManager.GetStageManager().C(RANK);

			float exp = BUILDUP_EXP;
			int percent = (int)((exp/buildUpExp) * 1000f);

			return percent/10.0f;
		}
	}

	public float RANK_EXP_PERC
	{
		get
		{	
			// The rank-up requirement also depends on the current RANK, so it changes as soon as
			// RANK changes.
			float rankUpExp = MainDataManager.GetStageManager().ggx(RANK);

			float exp = RANKUP_EXP;
			int percent = (int)((exp /rankUpExp) * 1000f);

			return percent/10.0f;
		}
	}

	public int TALENT_IDX
	{
		get
		{	
			// A zero talent index is only logged; the zero is still returned, and the talent
			// lookups then receive 0.
			if (own_hero.TALENT_IDX == 0) {
				GameLog.Print("hero : " + own_hero.HERO_IDX);
			}

			return own_hero.TALENT_IDX;
		}
	}

	public int LEFT_SKILL_POINT
	{
		get
		{	//유닛일경우는 챕터의 최대 레벨로 보정되어 있기때문에 레벨에 대한 보정을 하지 않는다.
			// Every level grants one point, and each level already put into the talent or a skill
			// consumes one. The result can be negative if spent levels exceed LEVEL.
			int ableSkillPt = LEVEL - TALENT_LV - ACTIVE_SKILL_LV - PASSIVE_SKILL_1_LV - PASSIVE_SKILL_2_LV - PASSIVE_SKILL_3_LV - PASSIVE_SKILL_4_LV;
			return ableSkillPt;
		}
	}

	public string TALENT_NAME
	{
		get
		{
			var talentMgr = MainDataManager.GetSpecialCharManager();

			TalentInfo info = talentMgr.B (TALENT_IDX);
			if (info != null)
			{
				return info.TALENT_NAME;
			}

			// Returned when the talent lookup yields null.
			return "NONE";
		}

	}

	public TalentInfo TALENT
	{
		get
		{
			var talentMgr = MainDataManager.GetSpecialCharManager();
			TalentInfo info = talentMgr.B (TALENT_IDX);
			return info;
		}
	}
	public int TALENT_MAX_LV
	{
		get
		{	
			var talentMgr = MainDataManager.GetSpecialCharManager();

			TalentInfo info = talentMgr.B (TALENT_IDX);
			if (info != null)
			{
				return info.TALENT_MAX_LV;
			}
			return 0;
		}
	}

	public int ACTIVE_SKILL_MAX_LV
	{
		get
		{	var skillMgr = MainDataManager.GetCharManager();

			// The active skill uses B on the char manager, while the passives below use C; the
			// result is dereferenced without a null check.
			XNB info = skillMgr.B (ACTIVE_SKILL_IDX);
			return info.SKILL_MAX_LV;

		}
	}

	public int PASSIVE_SKILL_1_MAX_LV
	{
		get
		{	var skillMgr = MainDataManager.GetCharManager();

			XNB info = skillMgr.C (PASSIVE_SKILL_1_IDX);
			return info.SKILL_MAX_LV;

		}
	}

	public int PASSIVE_SKILL_2_MAX_LV
	{
		get
		{	var skillMgr = MainDataManager.GetCharManager();

			XNB info = skillMgr.C (PASSIVE_SKILL_2_IDX);
			return info.SKILL_MAX_LV;

		}
	}

	public int PASSIVE_SKILL_3_MAX_LV
	{
		get
		{	var skillMgr = MainDataManager.GetCharManager();

			XNB info = skillMgr.C (PASSIVE_SKILL_3_IDX);
			return info.SKILL_MAX_LV;

		}
	}

	public int PASSIVE_SKILL_4_MAX_LV
	{
		get
		{	var skillMgr = MainDataManager.GetCharManager();

			XNB info = skillMgr.C (PASSIVE_SKILL_4_IDX);
			return info.SKILL_MAX_LV;

		}
	}

	public string IS_NEW = "N";
	public string DELETED = "N";

	public bool ADDABLE_SKILL_PT()
	{	//유닛일 경우 레벨의 보정은 챕터의 최대레벨에 맞춰져 있으므로 보정해 줄 필요는 없다.
		int ableSkillPt = LEFT_SKILL_POINT;

		// Each addable value is the headroom between a slot's maximum and current level.
		int addable_talent = TALENT_MAX_LV - TALENT_LV;
		int addable_skill = ACTIVE_SKILL_MAX_LV - ACTIVE_SKILL_LV;
		int addable_skill_1 = PASSIVE_SKILL_1_MAX_LV - PASSIVE_SKILL_1_LV;
		// Passive slots 2 to 4 count as having no headroom when their skill index is 0, so an
		// empty slot contributes 0 and its max level is never looked up. Slot 1 and the active
		// skill are always looked up.
		int addable_skill_2 = PASSIVE_SKILL_2_IDX == 0 ? 0 : PASSIVE_SKILL_2_MAX_LV - PASSIVE_SKILL_2_LV;
		int addable_skill_3 = PASSIVE_SKILL_3_IDX == 0 ? 0 : PASSIVE_SKILL_3_MAX_LV - PASSIVE_SKILL_3_LV;
		int addable_skill_4 = PASSIVE_SKILL_4_IDX == 0 ? 0 : PASSIVE_SKILL_4_MAX_LV - PASSIVE_SKILL_4_LV;

		// Both conditions are needed: spare points and at least one slot with room. For example, 3
		// points but every slot at max gives false.
		bool addable = (ableSkillPt > 0) && (addable_talent + addable_skill + addable_skill_1 + addable_skill_2 + addable_skill_3 + addable_skill_4) > 0;
		return addable;
	}

	//정렬 지원 함수들.
	public int CompareTo(UnitInfo second)
	{
		int ret = 0;
		// Each key is negated, so higher ATTACK_TEAM, RANK, HERO_IDX and LEVEL sort first;
		// FAVORITE_YN alone is left in ascending string order.
		ret = ATTACK_TEAM.CompareTo(second.ATTACK_TEAM);
		if (ret != 0)
		{
			return -ret;
		}

		ret = FAVORITE_YN.CompareTo(second.FAVORITE_YN);
		if (ret != 0)
		{
			return ret; //오름차순.
		}

		ret = RANK.CompareTo(second.RANK);

		if (ret != 0)
		{
			return -ret;
		}

		ret = HERO_IDX.CompareTo(second.HERO_IDX);

		if (ret != 0)
		{
			return -ret;
		}

		ret = LEVEL.CompareTo(second.LEVEL);
		return -ret;
	}


	public int CompareToInTeam(UnitInfo second)
	{
		int ret = 0;
		// Orders by team, hero rarity, rank, level and hero index, all descending. Reading
		// second.HERO requires both units to have their hero resolved.
		ret = ATTACK_TEAM.CompareTo(second.ATTACK_TEAM);
		if (ret != 0)
		{
			return -ret;
		}

		ret = HERO.RARE.CompareTo(second.HERO.RARE);
		if (ret != 0)
		{
			return -ret; //내림차순.
		}
		
		ret = RANK.CompareTo(second.RANK);
		
		if (ret != 0)
		{
			return -ret;
		}		
		
		ret = LEVEL.CompareTo(second.LEVEL);
		
		if (ret != 0)
		{
			return -ret;
		}

		ret = HERO_IDX.CompareTo(second.HERO_IDX);

		return -ret;
	}

	public int LvUpCompareTo(UnitInfo second)
	{
		int ret;
		// Level first, then rank, both descending; units equal on both compare as 0.
		ret = LEVEL.CompareTo(second.LEVEL);
		if (ret != 0)
		{
			return -ret;
		}

		ret = RANK.CompareTo(second.RANK);
		
		return -ret;
	}

	KNB own_hero;
	public KNB HERO
	{
		get
		{
			return own_hero;
		}
	}

	public string HERO_NAME
	{
		get
		{
			// own_hero is dereferenced directly, so HERO_IDX must resolve to a record before this
			// is read.
			return own_hero.HERO_NAME;
		}
	}

	SNB own_job;
	public int JOB_TYPE
	{
		get
		{
			if (own_job != null)
			{
				return own_job.JOB_TYPE;
			}
			// Defaults used when own_job is null: job type 1 and tier 0.
			return 1;
		}
	}

	public int TIER
	{
		get
		{
			if (own_job != null)
			{
				return own_job.TIER;
			}
			return 0;
		}
	}

	public int SPRITE_HEAD
	{
		get
		{
			return own_hero.SPRITE_HEAD;
		}
	}

	public string JOB_NAME
	{
		get
		{
			if (own_job != null)
			{
				return own_job.JOB_NAME;
			}
			return "직업정보없음";
		}
	}

	public int HERO_LV_MAX
	{
		get
		{
			return own_hero.HERO_LV_MAX;
		}
	}

	public string HERO_TYPE
	{
		get
		{
			return own_hero.HERO_TYPE;
		}
	}

	public string ORIGINAL_JOB_IDX = string.Empty;

	UserItem item_1;
	public UserItem ITEM_1
	{
		get
		{
			// A positive ITEM_IDX_1 takes priority: the item is fetched from the stage manager by
			// that index and any value stored through the setter is ignored.
			if(ITEM_IDX_1 > 0)
			{
				UserItem item = MainDataManager.GetStageManager().ghc(ITEM_IDX_1);
				return item;
			}
			if (item_1 == null)
			{
				// Otherwise, when nothing was stored, the battle manager is queried by UNIT_SEQ
				// and slot 1. The result is not stored, so each read repeats the query.
				UserItem item = MainDataManager.GetBattleManager().B(UNIT_SEQ, 1);
				return item;
			}
			return item_1;
		}

		set
		{
			item_1 = value;
		}
	}

	UserItem item_2;
	public UserItem ITEM_2
	{
		get
		{
			if(ITEM_IDX_2 > 0)
			{
				UserItem item = MainDataManager.GetStageManager().ghc(ITEM_IDX_2);
				return item;
			}
			if (item_2 == null)
			{
				UserItem item = MainDataManager.GetBattleManager().B(UNIT_SEQ, 2);
				return item;
			}
			return item_2;
		}
		
		set
		{
			item_2 = value;
		}
	}


	UserItem item_3;
	public UserItem ITEM_3
	{
		get
		{
			if(ITEM_IDX_3 > 0)
			{
				UserItem item = MainDataManager.GetStageManager().ghc(ITEM_IDX_3);
				return item;
			}
			if (item_3 == null)
			{
				UserItem item = MainDataManager.GetBattleManager().B(UNIT_SEQ, 3);
				return item;
			}
			return item_3;
		}
		
		set
		{
			item_3 = value;
		}
	}


	UserItem item_4;
	public UserItem ITEM_4
	{
		get
		{
			if(ITEM_IDX_4 > 0)
			{
				UserItem item = MainDataManager.GetStageManager().ghc(ITEM_IDX_4);
				return item;
			}
			if (item_4 == null)
			{
				UserItem item = MainDataManager.GetBattleManager().B(UNIT_SEQ, 4);
				return item;
			}
			return item_4;
		}
		
		set
		{
			item_4 = value;
		}
	}

	UserAccessory item_5;
	public UserAccessory ITEM_5
	{
		get
		{
			if (item_5 == null)
			{
				// Slot 5 holds an accessory of a different type, so it has no index field and is
				// looked up by UNIT_SEQ alone.
				UserAccessory item = MainDataManager.GetBattleManager().C(UNIT_SEQ);
				return item;
			}
			return item_5;
		}
		
		set
		{
			item_5 = value;
		}
	}
	public UserAccessory ACCESSORY
	{
		get
		{
			return ITEM_5;
		}
	}

	UserItem item_6;
	public UserItem ITEM_6
	{
		get
		{
			if (item_6 == null)
			{
				// There is no index override for slot 6; it is resolved the same way as the
				// fallback of slots 1 to 4.
				UserItem item = MainDataManager.GetBattleManager().B(UNIT_SEQ, 6);
				return item;
			}
			return item_6;
		}
		
		set
		{
			item_6 = value;
		}
	}

	/// <summary>
	/// When positive, these indices override the stored item fields and the per-unit lookup in the
	/// matching ITEM_ getter.
	/// </summary>
	public int ITEM_IDX_1;
	public int ITEM_IDX_2;
	public int ITEM_IDX_3;
	public int ITEM_IDX_4;
	

	/// <summary>
	/// Applies the selector to the items in slots 1, 2, 3, 4 and 6, counting empty slots as 0. The
	/// slot 5 accessory is a different type and never contributes.
	/// </summary>
	public int sum(Func<UserItem, int> t)
	{
		int sum = 0;
		UserItem item1 = ITEM_1;
		UserItem item2 = ITEM_2;
		UserItem item3 = ITEM_3;
		UserItem item4 = ITEM_4;
		UserItem item6 = ITEM_6;
		sum = sum + (item1 != null ? t(item1) : 0);
		sum += item2 != null ? t(item2) : 0;
		sum += item3 != null ? t(item3) : 0;
		sum += item4 != null ? t(item4) : 0;
		sum += item6 != null ? t(item6) : 0;

		return sum;
	}

	public int sum2(Func<UserItem, int> t, Func<SNB, string> t2)
	{
		int sum = 0;
		UserItem item1 = ITEM_1;
		UserItem item2 = ITEM_2;
		UserItem item3 = ITEM_3;
		UserItem item4 = ITEM_4;
		UserItem item6 = ITEM_6;

		// Uses the same equipment total as sum, plus a job-defined amount computed from an
		// expression string.
		sum = sum + (item1 != null ? t(item1) : 0);
		sum = sum + (item2 != null ? t(item2) : 0);
		sum = sum + (item3 != null ? t(item3) : 0);
		sum = sum + (item4 != null ? t(item4) : 0);
		sum = sum + (item6 != null ? t(item6) : 0);

		SNB job = own_job;
		// The selector receives own_job as it is, so an unresolved job reaches the lambda as null.
		string exp = t2(job);
		int value_of_exp = getStat2Value(exp);

		return sum + value_of_exp;
	}

	public UserItem GetUserItem(int slot_idx)
	{
		UserItem item = null;
		// Only slots 1 to 4 and 6 map to a UserItem; 5 and any other number return null.
		switch (slot_idx)
		{
		case 1:
			item = ITEM_1;
			break;
		case 2:
			item = ITEM_2;
			break;
		case 3:
			item = ITEM_3;
			break;
		case 4:
			item = ITEM_4;
			break;
		case 6:
			item = ITEM_6;
			break;
		}
		return item;
	}

	int getStat2Value(string exp)
	{
		// The expression from the job record is evaluated by ZEB. Names it contains are resolved
		// through _getData, and gpe yields the integer result.
		ZEB cal = new ZEB(ZKB.B(), exp);

		cal.B (new URB(_getData));

		return cal.gpe();
	}

	private TRB _getData(string key)
	{
		// Keys are upper-cased first, so "str" and "Str" both match. An unrecognised name returns
		// null to the evaluator.
		key = key.ToUpper ();
		if (key == "STR")
			return new TRB(GetSTR);
		if (key == "STA")
			return new TRB(GetSTA);
		if (key == "INT")
			return new TRB(GetINT);
		if (key == "AGI")
			return new TRB(GetAGI);
		if (key == "UNITLEVEL")
			return new TRB(GetLEVEL);
		if (key == "UNITRANK")
			return new TRB(GetRANK);
		// UNITENCHANT maps to BUILDUP_PT.
		if (key == "UNITENCHANT")
			return new TRB(GetBUILD);
		return null;
	}

	private float GetSTR()
	{
		return STRENGTH;
	}

	private float GetSTA()
	{
		return STAMINA;
	}

	private float GetINT()
	{
		return INTELLIGENCE;
	}

	private float GetAGI()
	{
		return AGILITY;
	}

	private float GetLEVEL()
	{
		return LEVEL;
	}

	private float GetRANK()
	{
		return RANK;
	}

	private float GetBUILD()
	{
		return BUILDUP_PT;
	}

	/// <summary>
	/// -9999 marks the value as not set: the getter then computes the stat. Any other value
	/// assigned through the setter is returned as is until -9999 is assigned again.
	/// </summary>
	int sta = -9999; //캐쉬
	public int STAMINA
	{
		get
		{	
			if (sta != -9999)
				return sta;

			KNB hero = own_hero;
			SNB job = own_job;
			// Base value plus per-level growth times the training-adjusted LEVEL plus the job
			// bonus; own_hero and own_job are both dereferenced.
			int staminaValue = hero.STAMINA + hero.LV_UP_STAMINA * LEVEL + job.JOB_STAMINA;

			// Rank and buildup multiply only the hero and job part; equipment bonuses are added
			// afterwards, unscaled.
			staminaValue = getRankupBuildupValue (staminaValue);

			staminaValue += sum(x=>x.STAMINA);
			
			return staminaValue;
		}

		set
		{
			sta = value;
		}
	}

	private int getRankupBuildupValue(int val)
	{
		// The scaled value is truncated toward zero by the int cast.
		val = (int)(val * _getRankBuildRate(RANK, BUILDUP_PT));
		return val;
	}
	
	private float _getRankBuildRate(int rank, int build)
	{
		// Rank growth compounds while buildup growth is linear. With rates 10 and 5, rank 2 and
		// buildup 3: 1.1 squared is 1.21, times 1.15 gives about 1.3915, so a base of 100 becomes
		// 139.
		return (float)(Mathf.Pow ((100 + MainDataManager.GetStageManager ().cjf.rankupGrowthRate) / 100.0f, rank) * ((100 + MainDataManager.GetStageManager ().cjf.buildupGrowthRate * build) / 100.0f));
	}

	int str = -9999;
	public int STRENGTH 
	{
		get
		{	if (str != -9999)
				return str;

			KNB hero = own_hero;
			SNB job = own_job;
			// Same formula as STAMINA, using the strength fields.
			int strengthValue = hero.STRENGTH + hero.LV_UP_STRENGTH * LEVEL + job.JOB_STRENGTH;

			strengthValue = getRankupBuildupValue (strengthValue);

			strengthValue += sum(x=>x.STRENGTH);

			return strengthValue;
		}

		set
		{
			str = value;
		}
	}

	int inte = -9999;
	public int INTELLIGENCE
	{
		get
		{	if (inte != -9999)
				return inte;

			KNB hero = own_hero;
			SNB job = own_job;
			// Same formula as STAMINA, using the intelligence fields.
			int intelligencValue = hero.INTELLIGENCE + hero.LV_UP_INTELLIGENCE * LEVEL + job.JOB_INTELLIGENCE;
			intelligencValue = getRankupBuildupValue (intelligencValue);

			intelligencValue += sum(x=>x.INTELLIGENCE);

			return intelligencValue;
		}

		set
		{
			inte = value;
		}
	}

	int agi = -9999;
	public int AGILITY
	{
		get
		{	if (agi != -9999)
				return agi;

			KNB hero = own_hero;
			SNB job = own_job;
			// Same formula as STAMINA, using the agility fields.
			int agilityValue = hero.AGILITY + hero.LV_UP_AGILITY * LEVEL + job.JOB_AGILITY;
			agilityValue = getRankupBuildupValue (agilityValue);

			agilityValue += sum(x=>x.AGILITY);
			
			return agilityValue;
		}
		
		set
		{
			agi = value;
		}
	}

	public int S_HP
	{
		get
		{
			// The S_ stats add the job's expression result to the equipment total; the plain-named
			// stats further down use equipment only.
			return sum2(x => x.S_HP, job => job.EXP_HP);
		}
	}

	public int S_PATT
	{
		get
		{
			return sum2(x => x.S_PATT, job => job.EXP_PATT);
		}
	}

	public int S_MATT
	{
		get
		{
			return sum2(x => x.S_MATT, job => job.EXP_MATT);
		}
	}
	
	public int S_HEAL_POWER
	{
		get
		{
			return sum2(x => x.S_HEAL_POWER, job => job.EXP_HEAL_POWER);
		}
	}
	
	public int S_PDEF
	{
		get
		{
			return sum2(x => x.S_PDEF, job => job.EXP_PDEF);
		}
	}
	
	public int S_MDEF
	{
		get
		{
			return sum2(x => x.S_MDEF, job => job.EXP_MDEF);
		}
	}
	
	public int S_CRI_POWER
	{
		get
		{
			return sum2(x => x.S_CRI_POWER, job => job.EXP_CRI_POWER);
		}
	}
	
	public int S_ATT_SPEED
	{
		get
		{
			return sum2(x => x.S_ATT_SPEED, job => job.EXP_ATT_SPEED);
		}
	}
	
	public int S_HITRATE_POWER
	{
		get
		{
			return sum2(x => x.S_HITRATE_POWER, job => job.EXP_HITRATE_POWER);
		}
	}
	
	public int S_DODGE_POWER
	{
		get
		{
			return sum2(x => x.S_DODGE_POWER, job => job.EXP_DODGE_POWER);
		}
	}
	
	public int S_P_PENETRATION
	{
		get
		{
			return sum2(x => x.S_P_PENETRATION, job => job.EXP_P_PENETRATION);
		}
	}
	
	public int S_M_PENETRATION
	{
		get
		{
			return sum2(x => x.S_M_PENETRATION, job => job.EXP_M_PENETRATION);
		}
	}
	
	public int S_DAMAGE_REDUCE_POWER
	{
		get
		{
			return sum2(x => x.S_DAMAGE_REDUCE_POWER, job => job.EXP_DAMAGE_REDUCE_POWER);
		}
	}
	
	public int S_SKILL_ATTACK_SPEED
	{
		get
		{
			return sum2(x => x.S_SKILL_ATTACK_SPEED, job => job.EXP_SKILL_ATTACK_SPEED);
		}
	}
	
	public int S_REGISTCC
	{
		get
		{
			return sum2(x => x.S_REGISTCC, job => job.EXP_REGISTCC);
		}
	}
	
	public int S_REGISTDISEASE
	{
		get
		{
			return sum2(x => x.S_REGISTDISEASE, job => job.EXP_REGISTDISEASE);
		}
	}

	public SNB JOB
	{
		get
		{ 					
			SNB job = own_job;	
			return job;
		}
	}

	public int HP
	{
		get
		{
			// Equipment only; the job expression is included only in S_HP.
			return sum(x => x.S_HP);
		}
	}
	
	public int PATT
	{
		get
		{
			return sum(x => x.S_PATT);
		}
	}

	public int MATT
	{
		get
		{
			return sum(x => x.S_MATT);
		}
	}
	
	public int HEAL_POWER
	{
		get
		{
			return sum(x => x.S_HEAL_POWER);
		}
	}
	
	public int PDEF
	{
		get
		{
			return sum(x => x.S_PDEF);
		}
	}
	
	public int MDEF
	{
		get
		{
			return sum(x => x.S_MDEF);
		}
	}
	
	public int CRI_POWER
	{
		get
		{
			return sum(x => x.S_CRI_POWER);
		}
	}
	
	public int ATT_SPEED
	{
		get
		{
			return sum(x => x.S_ATT_SPEED);
		}
	}
	
	public int HITRATE_POWER
	{
		get
		{
			return sum(x => x.S_HITRATE_POWER);
		}
	}
	
	public int DODGE_POWER
	{
		get
		{
			return sum(x => x.S_DODGE_POWER);
		}
	}

	public int P_PENETRATION
	{
		get
		{
			return sum(x => x.S_P_PENETRATION);
		}
	}
	
	public int M_PENETRATION
	{
		get
		{
			return sum(x => x.S_M_PENETRATION);
		}
	}
	
	public int DAMAGE_REDUCE_POWER
	{
		get
		{
			return sum(x => x.S_DAMAGE_REDUCE_POWER);
		}
	}
	
	public int SKILL_ATTACK_SPEED
	{
		get
		{
			return sum(x => x.S_SKILL_ATTACK_SPEED);
		}
	}
	
	public int REGISTCC
	{
		get
		{
			return sum(x => x.S_REGISTCC);
		}
	}
	
	public int REGISTDISEASE
	{
		get
		{
			return sum(x => x.S_REGISTDISEASE);
		}
	}

	public string SPRITE_NAME
	{
		get
		{
			// Built from both indices, for example "hero_12_3" for hero 12 with job 3.
			return "hero_" +HERO_IDX+"_"+JOB_IDX;
		}
	}

	public string CARD_NAME(int i)
	{
		string cardName = string.Empty;
		// Switches to the name formats below when a scene object named TutorialManager is present;
		// the parameter i is then ignored.
		if (GameObject.Find ("TutorialManager") != null)
		{
			string newFormat = PlayerPrefsUtil.GetString ("GuideNameFormat_UNIT");
			
			// With no stored format, a default is used that leaves out UNIT_SEQ, unlike the
			// non-tutorial names.
			if (string.IsNullOrEmpty(newFormat))
				cardName = "RANK_0"+(1-ATTACK_TEAM)+"_"+(10-RANK).ToString ("0000")+"_"+(1000-LEVEL).ToString ("0000")+"_"+HERO_IDX.ToString ("000000");
			else
			{
				StringBuilder sb = new StringBuilder("UNIT");
				// The format is a '|'-separated token list; each recognised token appends an
				// underscore-prefixed part in order, and unknown tokens are skipped.
				// "TEAM|HERO_IDX_FOR_7" for team 1 and hero 7 gives "UNIT_0_0_000007".
				string[] formats = newFormat.Split ('|');
				foreach (string f in formats)
				{
					if (f.StartsWith ("HERO_IDX_FOR_"))
					{
						string heroIndex = f.Replace ("HERO_IDX_FOR_", string.Empty);
						// Writes 0 when the hero index equals the suffix, so that unit sorts ahead
						// of every other hero in an ascending string order.
						sb.AppendFormat ("_{0}_{1}", (HERO_IDX.ToString () == heroIndex ? "0" : "1"), HERO_IDX.ToString ("000000"));
					}
					else if (f == "HERO_IDX")
					{
						sb.AppendFormat ("_{0}", HERO_IDX.ToString("000000"));
					}
					else if (f == "RANK")
					{
						sb.AppendFormat ("_{0}", (10-RANK).ToString("0000"));
					}
					else if (f.StartsWith ("RANK_FOR_"))
					{
						string rank = f.Replace ("RANK_FOR_", string.Empty);
						sb.AppendFormat ("_{0}", (RANK.ToString () == rank ? "0" : "1"));
					}
					else if( f== "TEAM")
					{
						sb.AppendFormat ("_{0}", (1-ATTACK_TEAM));
					}
					else if (f == "BUILDUP")
					{
						sb.AppendFormat ("_{0}", (BUILDUP_PT == BUILDUP_PT_MAX ? "1" : "0"));
					}
					else if (f == "RARE")
					{
						sb.AppendFormat ("_{0}", HERO.RARE);
					}
					else if(f == "GRID_IDX")
					{
						sb.AppendFormat ("_{0}", GRID_IDX.ToString("0000"));
					}
				}
				cardName = sb.ToString ();
			}
			return cardName;
		}
		// Default key: team 1, rank 3, level 25, hero 12 and sequence 99 give
		// "RANK_00_0007_0975_000012_99". Subtracting from 10 and 1000 makes ascending string order
		// put higher rank and level first, which holds only while RANK is at most 10 and LEVEL at
		// most 1000.
		cardName = "RANK_0"+(1-ATTACK_TEAM)+"_"+(10-RANK).ToString ("0000")+"_"+(1000-LEVEL).ToString ("0000")+"_"+HERO_IDX.ToString ("000000")+"_"+UNIT_SEQ;
		switch (i)
		{
		case 1:
			// Variant 1 keeps RANK uninverted, so lower ranks sort first.
			cardName = "RANK_0"+(1-ATTACK_TEAM)+"_"+(RANK).ToString ("0000")+"_"+(1000-LEVEL).ToString ("0000")+"_"+HERO_IDX.ToString ("000000")+"_"+UNIT_SEQ;
				break;
		case 2:
			// Variant 2 puts level ahead of rank, both inverted.
			cardName = "LV_0"+(1-ATTACK_TEAM)+"_"+(1000-LEVEL).ToString ("0000")+"_"+(10-RANK).ToString ("0000")+"_"+HERO_IDX.ToString ("000000")+"_"+UNIT_SEQ;
			break;

		case 3:
			// Variant 3 uses the raw level, so lower levels come first.
			cardName = "LV_0"+(1-ATTACK_TEAM)+"_"+LEVEL.ToString ("0000")+"_"+(10-RANK).ToString ("0000")+"__"+HERO_IDX.ToString ("000000")+"_"+UNIT_SEQ;
			break;
			
		}
		return cardName;
	}

	public string LVUP_CARD_NAME(int i)
	{
		// Same key variants as CARD_NAME but without the team part and without the tutorial
		// formats.
		string cardName = "RANK_0"+(10-RANK).ToString ("0000")+"_"+(1000-LEVEL).ToString ("0000")+"_"+HERO_IDX.ToString ("000000")+"_"+UNIT_SEQ;

		switch (i)
		{
		case 1:
			cardName = "RANK_0"+(RANK).ToString ("0000")+"_"+(1000-LEVEL).ToString ("0000")+"_"+HERO_IDX.ToString ("000000")+"_"+UNIT_SEQ;
			break;
		case 2:
			cardName = "LV_0"+(1000-LEVEL).ToString ("0000")+"_"+(10-RANK).ToString ("0000")+"_"+HERO_IDX.ToString ("000000")+"_"+UNIT_SEQ;
			break;
			
		case 3:
			cardName = "LV_0"+LEVEL.ToString ("0000")+"_"+(10-RANK).ToString ("0000")+"__"+HERO_IDX.ToString ("000000")+"_"+UNIT_SEQ;
			break;
		}
		return cardName;
	}
	/*
	9. 팀구분자
0. 1팀
1. 2팀

10. 별 등급 - 상하뒤집힘
9. 0개
8. 1개
7. 2개
6. 3개
5. 4개
4. 5개
3. 6개~9개
*/
	public static int CompareToType0(UnitInfo a, UnitInfo b)
	{
		// The signature matches Comparison<UnitInfo>. It orders by team, rank and level
		// descending, then hero index and UNIT_SEQ ascending, so only units with equal UNIT_SEQ
		// compare as 0.
		int ret;
		ret = a.ATTACK_TEAM.CompareTo(b.ATTACK_TEAM);
		
		if (ret != 0)
		{
			return -ret;
		}

		ret = a.RANK.CompareTo(b.RANK);
		
		if (ret != 0)
		{
			return -ret;
		}
		
		ret = a.LEVEL.CompareTo(b.LEVEL);

		if (ret != 0)
		{
			return -ret;
		}
		
		ret = a.HERO_IDX.CompareTo(b.HERO_IDX);
		
		if (ret != 0)
		{
			return ret; //오름차순.
		}

		ret = a.UNIT_SEQ.CompareTo(b.UNIT_SEQ);

		return ret;
	}

	public string INFINITE_STATUS = string.Empty;
	public string INFINITE_AT = string.Empty;

	public string INFINITE_NAME
	{
		get
		{
			if (GameObject.Find ("TutorialManager") != null)
			{
				string newFormat = PlayerPrefsUtil.GetString ("GuideNameFormat_INFINITE");
				
				// An empty stored format falls through to the default name below instead of
				// returning.
				if (!string.IsNullOrEmpty(newFormat))
				{
					StringBuilder sb = new StringBuilder("UNIT");
					string[] formats = newFormat.Split ('|');
					foreach (string f in formats)
					{
						if (f == "ALIVE")
						{
							// Any status other than the exact string "DEAD" counts as alive and
							// gets 0, so living units sort first.
							sb.AppendFormat ("_{0}", (INFINITE_STATUS != "DEAD" ? "0" : "1"));
						}
						else if (f == "TEAM")
						{
							sb.AppendFormat ("_{0}", (1-ATTACK_TEAM));
						}
						else if (f == "HERO_IDX")
						{
							sb.AppendFormat ("_{0}", HERO_IDX.ToString("000000"));
						}
					}
					return sb.ToString ();
				}
			}
			// Same layout as the default card key, with the alive flag in place of the team.
			string infiniteName = "RANK_"+(INFINITE_STATUS != "DEAD" ? "0" : "1")+"_"+(10-RANK).ToString ("0000")+"_"+(1000-LEVEL).ToString ("0000")+"_"+HERO_IDX.ToString ("000000")+"_"+UNIT_SEQ;

			return infiniteName;
		}
	}

	public string STAGE_CARD_NAME {
		get {
			// Two-digit parts inverted against 4, 10 and 40 put higher rarity, rank and level
			// first in ascending order; the padding holds only while the values stay within those
			// bounds.
			string stageCardName = "TEAM_"+(1-ATTACK_TEAM)+"_"+(4-HERO.RARE).ToString ("00")+"_"+(10-RANK).ToString ("00")+"_"+(40-LEVEL).ToString ("00")+"_"+HERO_IDX.ToString ("000000")+"_"+UNIT_SEQ;
			return stageCardName;
		}
	}

	public int POWER
	{
		get
		{
			// Four base stats plus 30 per invested skill level, plus each equipped item's RANK and
			// the accessory's GRADE, with the item terms added three times. For example, stats
			// 400, 10 skill levels and item total 5 give 400 + 300 + 15 = 715.
			int power = (STAMINA+STRENGTH+INTELLIGENCE+AGILITY + (TALENT_LV+ACTIVE_SKILL_LV+PASSIVE_SKILL_1_LV+PASSIVE_SKILL_2_LV+PASSIVE_SKILL_3_LV+PASSIVE_SKILL_4_LV)*30)
				+ (ITEM_1 != null ? ITEM_1.RANK : 0) + (ITEM_2 != null ? ITEM_2.RANK : 0) + (ITEM_3 != null ? ITEM_3.RANK : 0)
					+ (ITEM_4 != null ? ITEM_4.RANK : 0) + (ITEM_5 != null ? ITEM_5.GRADE : 0) + (ITEM_6 != null ? ITEM_6.RANK : 0)
					//보정치
					+(ITEM_1 != null ? ITEM_1.RANK : 0) + (ITEM_2 != null ? ITEM_2.RANK : 0) + (ITEM_3 != null ? ITEM_3.RANK : 0)
					+ (ITEM_4 != null ? ITEM_4.RANK : 0) + (ITEM_5 != null ? ITEM_5.GRADE : 0) + (ITEM_6 != null ? ITEM_6.RANK : 0)
					+(ITEM_1 != null ? ITEM_1.RANK : 0) + (ITEM_2 != null ? ITEM_2.RANK : 0) + (ITEM_3 != null ? ITEM_3.RANK : 0)
						+ (ITEM_4 != null ? ITEM_4.RANK : 0) + (ITEM_5 != null ? ITEM_5.GRADE : 0) + (ITEM_6 != null ? ITEM_6.RANK : 0)
						;

			// The total is scaled by 15, so 715 becomes 10725.
			power = (int)((power * 15.0f));

			return power;
		}
	}

	//유닛 강화 가능여부 
	//스킬포인트 있거나, 스킬 강화 가능여부 
	// 장비 강화 가능여부
	// 장비 장착 가능여부 
	public bool DOABLE
	{
		get
		{	if (HERO_TYPE == "GROW")
			{
				bool ret_new = IS_NEW == "Y";
				return ret_new;
			}

			bool ret_pt = ADDABLE_SKILL_PT();
			bool ret_equip_add = EQUIP_ADDABLE;
			// Any single true condition, including the KR.B check on this unit, makes the unit
			// flagged.
			bool ret_emchant_able = KR.B (this);
			bool ret_is_new = IS_NEW == "Y";
			return ret_pt || ret_equip_add || ret_emchant_able || ret_is_new;
		}
	}

	public bool EQUIP_ADDABLE
	{
		get
		{
			bool ret = false;
			// Slots 1 to 5 are checked with C and slot 5 also with D. The || chain stops at the
			// first positive count, so later manager calls are skipped.
			if ((MainDataManager.GetBattleManager().C(1, this) > 0) || (MainDataManager.GetBattleManager().C(2, this) > 0)
			    || (MainDataManager.GetBattleManager().C(3, this) > 0) || (MainDataManager.GetBattleManager().C(4, this) > 0)
			    || (MainDataManager.GetBattleManager().C(5, this) > 0) || (MainDataManager.GetBattleManager().D(5, this) > 0))
			{
				ret = true;
			}
			return ret;
		}
	}

	// 유닛 수련 정보
	public UserTraining UNIT_TRAINING
	{
		get
		{
			// Fetched anew on every access; null means the unit has no training record, which
			// turns off the training paths in LEVEL and EXP_PERC.
			UserTraining trainingInfo = MainDataManager.GetBattleManager().glx(UNIT_SEQ);
			
			return trainingInfo;
		}
	}

	public Color FRAME_COLOR //유닛에도 무기에도 있는 함수. 동일하므로 귀찮아도 넣어줌.
	{
		get
		{//희귀도별 카드 틀 색 지정(1:파랑, 2:보라, 3:황금, 4:갈색)
			// Rarities 1 to 3 get their own color; any other value, including 0, falls back to the
			// last color.
			if (HERO.RARE == 1)
				return new Color32(62, 128, 204, 255);
			else if (HERO.RARE == 2)
				return new Color32(170, 60, 160, 255);
			else if (HERO.RARE == 3)
				return new Color32(250, 220, 0, 255);
			else
				return new Color32(176, 110, 79, 255);
		}
	}

	// 장신구를 끼는 자리 (아이템은 1~4): 필드가 아니다 (A.TBB 가 유닛의 필드를 모두 옮겨 적는다)
	public static int SLOT_ACCESSORY {
		// Matches the accessory slot number used by ITEM_5 and by the slot 5 checks in
		// EQUIP_ADDABLE.
		get { return 5; }
	}
}
