/*
 * Holds the game's static data tables and a versioned local copy of each resource. Init first
 * stores a map of resource versions in rc, then pairs each resource key with the Load method that
 * parses its text, and calls the caller's action from the loader's Start callback. Each Load
 * method parses JSON with LitJson2 into a list and builds dictionaries keyed by index or by
 * composite "A_B" strings, which the public Get methods read. Most tables stay null until their
 * Load method runs, so most getters assume Init has finished. GetRc, SetRc and GetRcS keep Base64
 * UTF-8 copies in PlayerPrefsUtil, with a version entry that is checked against rc.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameCore;
using UnitData = A.KNB;
using RecipeData = A.RecipeInfo;
using AccessoryData = A.BMB;
using AccEffectData = A.AMB;
using EssenceData = A.VMB;
using LeagueData = A.YNB;
using VipData = A.GradeValueInfo;
using VipPrice = A.GemPriceInfo;
using SummonPointData = A.SummonInfo;
using TrainingSlot = A.LevelOpenInfo;
using OpenList = A.ContentOpenInfo;
using TryCountData = A.TryLimitInfo;
using GuideHelp = Helptip;
using AchievementData = A.CMB;
using QuestData = A.QuestInfo;
using StageReward = A.MLB;
using InfiniteReward = A.ONB;
using BossReward = A.OLB;
using AttendReward = A.HMB;
using InviteReward = A.RNB;
using LevelReward = A.LevelRewardInfo;
using MarketData = A.MarketProductInfo;
using ResponseData = A.VLB;
using ServerList = A.WLB;
using BaseCampData = A.LMB;
using LeagueReward = A.LeagueRewardInfo;
using HeroItemData = A.LNB;
using DailyEventData = A.GMB;
using DataModule = A.FU;
using JsonBase = A.BLB;
using LocalStore = GameCore.PlayerPrefsUtil;
using DataUtil = Util.GameExtensions;
using TTUtil = GameLog;
using ResourceLoader = A.KP;
using ServerQuery = A.QP;
using JobData = A.SNB;

namespace A
{
	//전역 데이터셋 및, 서버연동정보가 들어가있음.
	public sealed class GlobalData : DataModule
	{
		/// <summary>
		/// Mirrors the max_exps resource. Each field is one comma-separated list of numbers, which
		/// LoadMaxExps splits into the per-level string arrays below.
		/// </summary>
		private sealed class ExpTable : JsonBase
		{
			public string RANK_EXP = string.Empty;
			public string BUILD_EXP = string.Empty;
			public string LEVEL_EXP = string.Empty;
			public string ITEM_LEVEL_EXP = string.Empty;
			public string ACC_LEVEL_EXP = string.Empty;
			public string ACCOUNT_LEVEL_EXPS = string.Empty;
		}
		/// <summary>
		/// Parsed by LoadDefaultConfig, which replaces the whole object. The initializers are the
		/// values in effect before that parse, and any field the JSON leaves unset keeps its
		/// initializer.
		/// </summary>
		public sealed class DefaultConfig : JsonBase
		{
			//이건 서버에서 오는? default_config 데이터물인데..가독성은 여기가..우선
			public int skillResetCost;
			/// <summary>
			/// skillResetCost and infiniteResetCost have no initializer, so they read 0 until
			/// default_config is parsed.
			/// </summary>
			public int infiniteResetCost;

			public int ticketProvideInterval = 20;
			public int ticketProvideCount = 10;
			public int onemoreSummonValue = 1000;
			public int onemoreSummonGem = 1000;
			public int onemoreSummonType = 1;
			public int heroBagExtendCount = 3;
			public int heroBagExtendGem = 10;
			public int itemBagExtendCount = 3;
			public int itemBagExtendGem = 10;
			public int baseCampCost = 7000;
			public int buildupGrowthRate = 2;
			public int rankupGrowthRate = 15;
			public int guildCreateGoldCost = 100000;
			public int guildDonateGold = 30000;
			public int guildDonateGem = 10;
			public int awakenSkillCost = 50;
			public int heroItemCost = 150;
			public int rankupExpValueByHero = 4;
			public string skillResetCostType = "GEM";
			public string infiniteResetCostType = "GEM";
			public int heroBagMaxCount = 200;
			public int itemBagMaxCount = 200;
			public int jobResetCost = 300;
			public int basecampPointResetCost = 30;
			public int showConnectImgMilliSec = 200;
			public int goldExchangeGemCost = 1;
			public int minExchangeGold = 400;
			public int maxExchangeGold = 800;
			public string exchangeAptFormula = string.Empty;
			public int skillUpCost = 200;
			public int exchangeAPTPerRank = 25;
			public int heroBuildUpCostByRank = 1000;
			public int equipLevelUpCostByRank = 500;
			public int sidekickUseGold = 100;
		}

		/// <summary>
		/// Starts as a default-initialized config, so readers get the field defaults before
		/// LoadDefaultConfig swaps in the parsed object.
		/// </summary>
		public DefaultConfig jDefalutConfig = new DefaultConfig();

		/// <summary>
		/// Experience thresholds kept as strings. LoadMaxExps fills them, and the Get...Exp methods
		/// convert an entry on every read. They are null until max_exps loads.
		/// </summary>
		private string[] rankExps;
		private string[] buildExps;
		private string[] levelExps;
		private string[] itemLevelExps;
		private string[] accountLevelExps;

		/// <summary>
		/// Runs in two phases. The loader is built only inside LoadResourceInfo's callback, so rc
		/// is already set before any Load method registered here can run. Start's callback ignores
		/// its done flag, so a is invoked whatever value it receives.
		/// </summary>
		public void Init(System.Action a) {
			LoadResourceInfo (() => {
				ResourceLoader kp = new ResourceLoader();
				kp.AddResList ("lang_pack", LoadLangPack);
				kp.AddResList("default_config", LoadDefaultConfig);
				kp.AddResList ("max_exps", LoadMaxExps);
				kp.AddResList ("level_reward", LoadLevelReward);
				kp.AddResList("hero_list", LoadHeroList);
				kp.AddResList("item_list", LoadItemList);
				kp.AddResList ("base_camp_list", LoadBaseCampList);
				kp.AddResList("league_list", LoadLeagueList);
				kp.AddResList ("infinite_reward", LoadInfiniteReward);
				kp.AddResList ("invite_reward",LoadInviteReward);

				// These two keys go through AddWebList with a path prefix, while every other key
				// uses AddResList with a bare name.
				kp.AddWebList ("user_resource/attend_reward_list", LoadAttendRewardList);
				kp.AddWebList ("user_resource/event_attend_reward_list", LoadEventAttendRewardList);

				kp.AddResList ("accessory_list",LoadAccessoryList);
				kp.AddResList ("acc_effect_list",LoadAccEffectList);
				kp.AddResList ("essence_list",LoadEssenceList);
				// LoadRecipeList calls GetItem, which reads itemTable, so item_list has to be
				// parsed before recipe_list; it is registered earlier in this list.
				kp.AddResList ("recipe_list",LoadRecipeList);

				kp.AddResList ("stage_reward",LoadStageReward);
				kp.AddResList ("boss_reward",LoadBossReward);

				kp.AddResList ("level_open_list",LoadLevelOpenList);
				kp.AddResList ("try_cnt",LoadTryCnt);
				kp.AddResList ("vip",LoadVip);
				kp.AddResList ("vip_price",LoadVipPrice);
				kp.AddResList ("market_product",LoadMarketProduct);
				kp.AddResList ("store_summon",LoadStoreSummon);
				kp.AddResList ("league_reward_list",LoadLeagueReward);
				kp.AddResList ("quest_list",LoadQuestList);
				kp.AddResList ("achievement_list",LoadAchievementList);
				// summon_list is parsed by LoadSet and training_slot by LoadTraining.
				kp.AddResList ("summon_list",LoadSet);
				kp.AddResList ("training_slot",LoadTraining);
				kp.AddResList ("help_desc", LoadHelp);

				kp.Start ((bool done) => {
					a.Invoke();
				});
			});
		}

		/// <summary>
		/// Passes the same resource_info path as LoadResourceInfo, with MR.B() as lang_type, to
		/// QP.C with OnResourceInfo as the callback. Unlike LoadResourceInfo, it takes no
		/// continuation.
		/// </summary>
		void RefreshResourceInfo()
		{
			QP.C<string> ("resource/resource_info?lang_type=" + MR.B (), OnResourceInfo, null);
		}

		void OnResourceInfo(string src)
		{
			// Replaces rc wholesale. Versions for keys missing from the new reply disappear, and
			// GetRc and SetRc then treat those keys as unknown.
			rc = LitJson2.JsonMapper.ToObject<Dictionary<string,string>>(src);
		}

		/// <summary>
		/// Same query as RefreshResourceInfo, but it sets rc and then continues with a inside the
		/// callback. Init relies on this order.
		/// </summary>
		void LoadResourceInfo(System.Action a)
		{
			QP.C<string> ("resource/resource_info?lang_type=" + MR.B (), (string src) => {
				rc = LitJson2.JsonMapper.ToObject<Dictionary<string,string>>(src);
				a.Invoke();
			}, null);
		}

		//일부 설정
		void LoadDefaultConfig(string _rc)
		{
			jDefalutConfig = LitJson2.JsonMapper.ToObject<DefaultConfig> (_rc);
		}

		void LoadMaxExps(string _rc)
		{
			// With RANK_EXP "100,250,600", rankExps becomes ["100","250","600"], and
			// GetRankUpExp(1) then returns 250.
			ExpTable src = LitJson2.JsonMapper.ToObject<ExpTable>(_rc);
			rankExps = src.RANK_EXP.Split(',');
			buildExps = src.BUILD_EXP.Split(',');
			levelExps = src.LEVEL_EXP.Split(',');
			itemLevelExps = src.ITEM_LEVEL_EXP.Split(',');
			accountLevelExps = src.ACCOUNT_LEVEL_EXPS.Split(',');
		}

		/// <summary>
		/// Maps each resource key to its version string from resource_info. GetRc compares against
		/// it and SetRc records it. Neither checks rc for null, so both need LoadResourceInfo or
		/// OnResourceInfo to have run.
		/// </summary>
		public Dictionary<string,string> rc;

		/// <summary>
		/// achievementTable maps ACHIEVEMENT_IDX to its row. achievementPreTable groups rows under
		/// the PRE_CONDITION_IDX they name, so a lookup goes from that index to every row that
		/// lists it.
		/// </summary>
		List<AchievementData> achievementList;
		Dictionary<int,AchievementData> achievementTable;
		Dictionary<int,List<AchievementData>> achievementPreTable;

		void LoadAchievementList(string _rc)
		{
			achievementList = LitJson2.JsonMapper.ToObject<List<AchievementData>> (_rc);
			achievementTable = new Dictionary<int, AchievementData> ();
			achievementPreTable = new Dictionary<int, List<AchievementData>> ();

			// A repeated ACHIEVEMENT_IDX overwrites the earlier row in achievementTable, but every
			// row stays in achievementList. Rows with a PRE_CONDITION_IDX of 0 or less are left
			// out of the grouping. Example: rows 5 and 6 that both name 3 give
			// achievementPreTable[3] = [5, 6] in list order.
			foreach (AchievementData mld in achievementList) {
				achievementTable [mld.ACHIEVEMENT_IDX] = mld;

				if (mld.PRE_CONDITION_IDX > 0) {
					if (!achievementPreTable.ContainsKey (mld.PRE_CONDITION_IDX))
						achievementPreTable [mld.PRE_CONDITION_IDX] = new List<AchievementData> ();

					achievementPreTable [mld.PRE_CONDITION_IDX].Add (mld);
				}
			}
		}

		/// <summary>
		/// Null for an unknown index.
		/// </summary>
		public AchievementData GetAchievement(int _idx)
		{
			if (achievementTable.ContainsKey (_idx))
				return achievementTable [_idx];

			return null;
		}

		/// <summary>
		/// Returns the list stored in the table, not a copy, so changing it changes later results.
		/// Returns null when no row names _idx.
		/// </summary>
		public List<AchievementData> GetAchievementPreList(int _idx)
		{
			if (achievementPreTable.ContainsKey (_idx))
				return achievementPreTable [_idx];

			return null;
		}


		List<LevelReward> levelRewardList;

		void LoadLevelReward(string _rc) {
			levelRewardList = LitJson2.JsonMapper.ToObject<List<LevelReward>> (_rc);
		}

		/// <summary>
		/// Linear scan that returns a new list of every row whose LEVEL equals _level, in file
		/// order. Empty when none match.
		/// </summary>
		public List<LevelReward> GetLevelReward(int _level) {
			List<LevelReward> arrRet = new List<LevelReward> ();

			for (int i=0;i<levelRewardList.Count;i++) {
				LevelReward lr = levelRewardList [i];
				if (lr.LEVEL == _level) {
					arrRet.Add (lr);
					continue;
				}
			}

			return arrRet;
		}


		/// <summary>
		/// Reads rankExps by rank directly. A rank past the end is logged and clamped to the last
		/// entry: with 7 entries, rank 9 reads index 6. Convert.ToInt32 parses the string on each
		/// call and throws FormatException on a non-numeric entry.
		/// </summary>
		public int GetRankUpExp(int _rank)
		{
			if (_rank >= rankExps.Length) {
				TTUtil.Log ("RANK_EXP OVER");
				_rank = rankExps.Length - 1;
			}

			return Convert.ToInt32(rankExps [_rank]);
		}

		/// <summary>
		/// Same clamp-then-parse steps as GetRankUpExp, over buildExps.
		/// </summary>
		public int GetBuildUpExp(int _rank)
		{
			if (_rank >= buildExps.Length) {
				TTUtil.Log ("BUILD_EXP OVER");
				_rank = buildExps.Length - 1;
			}

			return Convert.ToInt32(buildExps [_rank]);
		}

		/// <summary>
		/// Same clamp as GetRankUpExp over levelExps, but the entry is parsed as float.
		/// </summary>
		public float GetLevelMaxExp(int _level)
		{
			if (_level >= levelExps.Length) {
				TTUtil.Log ("LEVEL_EXP OVER");
				_level = levelExps.Length - 1;
			}
			return Convert.ToSingle(levelExps [_level]);
		}

		/// <summary>
		/// Reads itemLevelExps (ITEM_LEVEL_EXP), not levelExps, with the same clamp.
		/// </summary>
		public float GetMaxLevelExp(int _level)
		{
			if (_level >= itemLevelExps.Length) {
				TTUtil.Log ("ITEM_LEVEL_EXP OVER");
				_level = itemLevelExps.Length - 1;
			}
			return Convert.ToSingle(itemLevelExps [_level]);
		}

		/// <summary>
		/// Same clamp over accountLevelExps, parsed as float.
		/// </summary>
		public float GetAccountLevelUpExp(int _level)
		{
			if (_level >= accountLevelExps.Length) {
				TTUtil.Log ("ACCOUNT_LEVEL_EXP OVER");
				_level = accountLevelExps.Length - 1;
			}
			return Convert.ToSingle(accountLevelExps [_level]);
		}

		List<UnitInfo> heroInfoList;
		/// <summary>
		/// heroList and allHeroList hold the same rows in the same order in separate lists.
		/// heroTable maps HERO_IDX to a row, and heroSummonList is the pool RandomSummonData draws
		/// from.
		/// </summary>
		List<UnitData> heroList;
		List<UnitData> allHeroList;
		List<UnitData> heroSummonList;
		Dictionary<int,UnitData> heroTable;

		void LoadHeroList(string _rc)
		{
			// New collections are created on every call, so a reload discards earlier rows.
			allHeroList = new List<UnitData> ();
			heroTable = new Dictionary<int, UnitData> ();
			heroSummonList = new List<UnitData> ();
			heroList = LitJson2.JsonMapper.ToObject<List<UnitData>> (_rc);

			foreach (UnitData ud in heroList) {
				allHeroList.Add (ud);
				heroTable [ud.HERO_IDX] = ud;

				// Only rows with RARE of 2 or more and a HERO_TYPE of exactly "HERO" join the
				// summon pool.
				if ((ud.RARE > 1) && (ud.HERO_TYPE == "HERO")) {
					heroSummonList.Add (ud);
				}
			}
		}

		/// <summary>
		/// Builds text for a hero and every job reachable from _start through NEXT_JOB_1 to
		/// NEXT_JOB_3, depth first. Each node adds "HERO_NAME_JOB_NAME : HERO_IDX_jobIdx". Children
		/// follow after a comma with an empty prefix, so only the root carries _preKey. Example:
		/// job 10 whose only child is 11 gives _preKey + "N_A : 7_10,N_B : 7_11".
		/// </summary>
		string SarrStr(UnitData _unit, int _start, string _preKey)
		{
			//Job정보위해.
			JobData job = MainDataManager.GetCharManager ().gey (_start);
			string key = _preKey;
			key += _unit.HERO_NAME + "_" + job.JOB_NAME + " : " + _unit.HERO_IDX + "_" + _start;
			if (job.NEXT_JOB_1 > 0)
				key += "," + SarrStr (_unit, job.NEXT_JOB_1, string.Empty);
			if (job.NEXT_JOB_2 > 0)
				key += "," + SarrStr (_unit, job.NEXT_JOB_2, string.Empty);
			if (job.NEXT_JOB_3 > 0)
				key += "," + SarrStr (_unit, job.NEXT_JOB_3, string.Empty);

			return key;
		}

		public List<UnitInfo> GetHeroList()
		{
			TTUtil.Log ("여기이제는 쓰면 안됨");
			return heroInfoList;
		}

		/// <summary>
		/// 얻을수있는 모든히어로를 내려보냅니다.
		/// </summary>
		/// <returns>The all hero.</returns>
		public List<UnitData> GetAllHero()
		{
			return allHeroList;
		}

		public UnitData RandomSummonData()
		{
			// UnityEngine.Random.Range with int bounds excludes the maximum, so each pool entry
			// has an equal chance. The pool must not be empty, or the index is out of range.
			UnitData ret = heroSummonList[UnityEngine.Random.Range(0, heroSummonList.Count)];
			return ret;
		}

		/// <summary>
		/// 히어로 테이블에 적용된 히어로를 내력합니다.
		/// </summary>
		/// <returns>The hero.</returns>
		/// <param name="_idx">Index.</param>
		public UnitInfo GetHeroInfo(int _idx)
		{
			// Builds a starting-state unit from the table row: START_JOB_IDX as the job, level 1,
			// talent level 1 and the row's RANK. Returns null when GetHero finds no row.
			UnitData info = GetHero (_idx);
			if (info == null)
				return null;

			return new UnitInfo() { HERO_IDX = info.HERO_IDX, JOB_IDX = info.START_JOB_IDX, LEVEL = 1, RANK = info.RANK , TALENT_LV = 1};
		}

		/// <summary>
		/// 레전드 유닛을 넘겨줌.
		/// </summary>
		/// <returns>The hero info L.</returns>
		/// <param name="_idx">Index.</param>
		public UnitInfo GetHeroInfoL(string _idx)
		{
			// _idx must take the form "heroIdx_jobIdx": "12_40" gives HERO_IDX 12 and JOB_IDX 40.
			// Without an underscore, sss[1] is out of range, and a non-numeric part makes
			// Convert.ToInt32 throw.
			string[] sss = _idx.Split ('_');
			//랭크는 6, 장비는 다넣음.
			string hStr = sss [0];
			string jStr = sss [1];
			int h = Convert.ToInt32 (hStr);
			int j = Convert.ToInt32 (jStr);
			UnitInfo ui = new UnitInfo ();
			ui.IS_LEGEND = true;
			ui.HERO_IDX = h;
			ui.JOB_IDX = j;
			// Fixed values are used instead of table values: level 30, rank 6 and talent 10, with
			// IS_LEGEND set above.
			ui.LEVEL = 30;
			ui.RANK = 6;
			ui.TALENT_LV = 10;

			//스킬, 장비 배정.
			JobData myJ = MainDataManager.GetCharManager ().gey (j);
			ui.ACTIVE_SKILL_IDX = myJ.ACTIVE_SKILL_IDX;
			ui.ACTIVE_SKILL_LV = 10;

			ui.PASSIVE_SKILL_4_IDX = myJ.PASSIVE_SKILL_IDX;
			ui.PASSIVE_SKILL_4_LV = 10;

			// Passive slots 3, 2 and 1 come from walking gew three times. Each step starts from
			// the JOB_IDX of the previous result: slot 3 from gew(j), slot 2 from gew of that job,
			// and slot 1 from one step further. Only the skill indexes of these slots are set
			// here.
			myJ = MainDataManager.GetCharManager ().gew (j);
			ui.PASSIVE_SKILL_3_IDX = myJ.PASSIVE_SKILL_IDX;
			myJ = MainDataManager.GetCharManager ().gew (myJ.JOB_IDX);
			ui.PASSIVE_SKILL_2_IDX = myJ.PASSIVE_SKILL_IDX;
			myJ = MainDataManager.GetCharManager ().gew (myJ.JOB_IDX);
			ui.PASSIVE_SKILL_1_IDX = myJ.PASSIVE_SKILL_IDX;


			// Equipment depends on ui.JOB_TYPE, read after JOB_IDX is set. A JOB_TYPE outside 1 to
			// 5 leaves every ITEM_IDX field unassigned.
			if (ui.JOB_TYPE == 1) {
				ui.ITEM_IDX_1 = 6;
				ui.ITEM_IDX_2 = 41;
				ui.ITEM_IDX_3 = 76;
				ui.ITEM_IDX_4 = 111;
			}

			if (ui.JOB_TYPE == 2) {
				ui.ITEM_IDX_1 = 13;
				ui.ITEM_IDX_2 = 48;
				ui.ITEM_IDX_3 = 83;
				ui.ITEM_IDX_4 = 118;
			}

			if (ui.JOB_TYPE == 3) {
				ui.ITEM_IDX_1 = 20;
				ui.ITEM_IDX_2 = 55;
				ui.ITEM_IDX_3 = 90;
				ui.ITEM_IDX_4 = 125;

			}

			if (ui.JOB_TYPE == 4) {
				ui.ITEM_IDX_1 = 27;
				ui.ITEM_IDX_2 = 62;
				ui.ITEM_IDX_3 = 97;
				ui.ITEM_IDX_4 = 132;
			}

			if (ui.JOB_TYPE == 5) {
				ui.ITEM_IDX_1 = 34;
				ui.ITEM_IDX_2 = 69;
				ui.ITEM_IDX_3 = 104;
				ui.ITEM_IDX_4 = 139;

			}

			return ui;
		}


		/// <summary>
		/// 테이블에 있는 히어로를, 순수히어로 정보로 내려보냅니다.
		/// </summary>
		/// <returns>The hero.</returns>
		/// <param name="_idx">Index.</param>
		public UnitData GetHero(int _idx)
		{
			// Tries the dictionary first, then falls back to a linear scan of heroList that
			// returns the first matching HERO_IDX. Null means the index is in neither.
			if (heroTable.ContainsKey (_idx))
				return heroTable [_idx];

			foreach (UnitData info in heroList) {
				if (info.HERO_IDX == _idx)
					return info;
			}

			//여기 걸리면 히어로 테이블에 없는 히어로임 !!
			return null;
		}

		/// <summary>
		/// Builds itemTable keyed by ITEM_IDX and slotTable grouping items by "SLOT_JOBTYPE_RANK";
		/// for example, slot 1, job type 2, rank 3 gives "1_2_3". GetItem(UnitInfo, int) and
		/// LoadRecipeList build keys in the same format, so all three must change together.
		/// </summary>
		void LoadItemList(String _rc)
		{
			itemList = LitJson2.JsonMapper.ToObject<List<Item>> (_rc);
			itemTable = new Dictionary<int, Item> ();
			slotTable = new Dictionary<string, List<Item>> ();

			for (int i = 0; i < itemList.Count; i++) {
				Item id = itemList[i] ;
				itemTable[id.ITEM_IDX] = id;
				string key = id.SLOT + "_" + id.JOB_TYPE + "_" + id.RANK;
				if (!slotTable.ContainsKey (key))
					slotTable [key] = new List<Item> ();
				slotTable[key].Add (id);
			}
		}

		List<Item> itemList;
		Dictionary<int, Item> itemTable;
		Dictionary<string ,List<Item>> slotTable;


		/// <summary>
		/// 인벤에 적용된 모든리스트를 내려줌.
		/// </summary>
		/// <returns>The item all.</returns>
		public List<Item> GetItemAll()
		{
			// Returns the stored list itself.
			return itemList;
		}

		/// <summary>
		/// 슬롯에 설정된 아이템들을 보냄.
		/// </summary>
		/// <returns>The item all.</returns>
		/// <param name="_slot">Slot.</param>
		public List<Item> GetItemAll(int _slot)
		{
			// Filters on SLOT only, ignoring job type and rank, and returns a new list on each
			// call.
			List<Item> retGD = new List<Item>();
			for (int i = 0; i < itemList.Count; i++) {
				Item ud = itemList [i];
				if (ud.SLOT == _slot)
					retGD.Add (ud);
			}
			return retGD;
		}


		/// <summary>
		/// 모든 악세사리를 내려보낸다.
		/// </summary>
		/// <returns>The accessory all.</returns>
		public List<AccessoryData> GetAccessoryAll()
		{
			return accessoryList;
		}

		/// <summary>
		/// 인벤에 적용된 아이템에서 인덱스 기반으로 찾아서 내려보냅니다.
		/// </summary>
		/// <returns>The item.</returns>
		/// <param name="_idx">Index.</param>
		public Item GetItem(int _idx)
		{
			Item id;
			if (itemTable.TryGetValue(_idx, out id))
				return id;
			return null;			
		}

		public UserItem GetItemInfo(int _idx)
		{
			// Returns a new UserItem at level 1 for any index in the item table, with only
			// ITEM_IDX and LEVEL set. Returns null otherwise.
			Item idt = GetItem (_idx);
			if (idt == null)
				return null;

			return new UserItem (){ ITEM_IDX = _idx, LEVEL = 1 };
		}

		/// <summary>
		/// 히어로 1명 대응.  무기, 머리 등등
		/// </summary>
		/// <returns>The item.</returns>
		/// <param name="_info">Info.</param>
		/// <param name="_idx">Index.</param>
		public List<Item> GetItem(UnitInfo _info, int _idx)
		{
			// Walks rank down from the unit's RANK to 1 and returns the first non-empty group for
			// slot _idx and the unit's JOB_TYPE. Example: RANK 4, JOB_TYPE 2 and _idx 1 try
			// "1_2_4", then "1_2_3", and so on. The list returned is the one stored in slotTable.
			// A RANK of 0 or below skips the loop and gives a new empty list.
			for (int i = _info.RANK; i > 0; i--) {
				string key = _idx + "_" + _info.JOB_TYPE + "_" + i;

				if (slotTable.ContainsKey (key)) {
					if (slotTable [key].Count > 0) {
						return slotTable [key];
					}
				}
			}
			return new List<Item> ();
		}



		List<BaseCampData> baseCampList;
		Dictionary<int, BaseCampData> baseCampTable;

		void LoadBaseCampList(string _preKey)
		{
			// Parses _preKey as a JSON list and indexes it by BASE_CAMP_IDX; a repeated index
			// keeps only the later row in the table.
			baseCampList = LitJson2.JsonMapper.ToObject<List<BaseCampData>>(_preKey);
			baseCampTable = new Dictionary<int, BaseCampData> ();
			foreach (BaseCampData bc in baseCampList) {
				baseCampTable[bc.BASE_CAMP_IDX] = bc;
			}
		}

		/// <summary>
		/// 기지에 쓰일 정보를 내려보냅니다.
		/// </summary>
		/// <returns>The base camp all.</returns>
		public List<BaseCampData> GetBaseCampAll()
		{
			return baseCampList;
		}

		/// <summary>
		/// 기지 인덱스에 쓰일 데이터를 내려보냅니다.
		/// </summary>
		/// <returns>The base camp.</returns>
		/// <param name="_idx">Index.</param>
		public BaseCampData GetBaseCamp(int _idx)
		{
			// Null for an unknown index.
			if (baseCampTable.ContainsKey (_idx))
				return baseCampTable [_idx];
			return null;
		}


		List<LeagueData> leagueList;
		Dictionary<int,LeagueData> leagueTable;

		void LoadLeagueList (string _preKey)
		{
			// Parses _preKey and indexes the rows by LEAGUE_IDX.
			leagueList = LitJson2.JsonMapper.ToObject<List<LeagueData>>(_preKey);
			leagueTable = new Dictionary<int, LeagueData> ();
			foreach (LeagueData ld in leagueList) {
				leagueTable[ld.LEAGUE_IDX] = ld;
			}
		}

		public List<LeagueData> GetLeagueDatas()
		{
			return leagueList;
		}

		/// <summary>
		/// Never returns null. An unknown index yields a new LeagueData whose LEAGUE_IMG is empty.
		/// </summary>
		public LeagueData GetLDGrade(int _idx)
		{
			if (leagueTable.ContainsKey (_idx))
				return leagueTable [_idx];
			return new LeagueData() { LEAGUE_IMG = string.Empty };
		}

		List<InfiniteReward> irList;
		Dictionary<int,InfiniteReward> irTable;

		void LoadInfiniteReward(string _url)
		{
			// irTable is keyed by KILL_CNT, so GetInfiniteReward takes a kill count and finds a
			// row only for an exact match.
			irList = LitJson2.JsonMapper.ToObject<List<InfiniteReward>> (_url);
			irTable = new Dictionary<int, InfiniteReward> ();
			foreach (InfiniteReward ir in irList) {
				irTable [ir.KILL_CNT] = ir;
			}
		}

		List<InviteReward> igList;

		void LoadInviteReward(string _url)
		{
			igList = LitJson2.JsonMapper.ToObject<List<InviteReward>> (_url);
		}

		/// <summary>
		/// 초대보상을 내려보냄.
		/// </summary>
		/// <returns>The invite reward list.</returns>
		public List<InviteReward> GetInviteRewardList()
		{
			// Stores an empty list when invite_reward has not been parsed, so this getter does not
			// return null. LoadInviteReward replaces that list if it runs later.
			if (igList == null)
				igList = new List<InviteReward> ();
			return igList;
		}

		public List<InfiniteReward> GetInfiniteRewardList()
		{
			return irList;
		}

		public InfiniteReward GetInfiniteReward(int _count)
		{
			if (irTable.ContainsKey (_count))
				return irTable [_count];
			return null;
		}


		List<DailyEventData> dailyList;
		Dictionary<int,DailyEventData> dailyTable;

		void LoadDailySummon(string _rt)
		{
			// Logs the raw text through GameLog.LogData, then indexes the rows by DAY. Rows that
			// share a DAY overwrite each other in dailyTable.
			TTUtil.LogData (_rt);
			dailyList = LitJson2.JsonMapper.ToObject<List<DailyEventData>>(_rt);
			dailyTable = new Dictionary<int, DailyEventData> ();

			foreach (DailyEventData sp in dailyList) {
				dailyTable [sp.DAY] = sp;
			}
		}


		AttendReward attendReward;
		AttendReward attendEventReward;

		void LoadAttendRewardList(string _rc) {
			// Both attend resources parse into a single object, not a list.
			attendReward = LitJson2.JsonMapper.ToObject<AttendReward> (_rc);
		}

		void LoadEventAttendRewardList(string _rc) {
			attendEventReward = LitJson2.JsonMapper.ToObject<AttendReward> (_rc);
		}

		public AttendReward GetAttendReward(string _type)
		{
			// Any _type other than exactly "NORMAL", including null, selects the event reward.
			if (_type == "NORMAL")
				return attendReward;
			return attendEventReward;
		}


		List<AccessoryData> accessoryList;
		Dictionary<int,AccessoryData> accessoryTable;
		Dictionary<int ,List<AccessoryData>> accessoryGradeTable;
		void LoadAccessoryList(string _rc)
		{
			// accessoryTable is keyed by ACCESSORY_IDX. accessoryGradeTable groups rows by GRADE
			// for GetAccessory(UnitInfo).
			accessoryList = LitJson2.JsonMapper.ToObject<List<AccessoryData>>(_rc);
			accessoryTable = new Dictionary<int, AccessoryData> ();
			accessoryGradeTable = new Dictionary<int, List<AccessoryData>> ();
			for (int i = 0; i < accessoryList.Count; i++) {
				AccessoryData ad = accessoryList [i];
				accessoryTable [ad.ACCESSORY_IDX] = ad;
				if (!accessoryGradeTable.ContainsKey (ad.GRADE))
					accessoryGradeTable [ad.GRADE] = new List<AccessoryData> ();
				accessoryGradeTable [ad.GRADE].Add (ad);
			}
		}

		/// <summary>
		/// 테이블에 적요된 악세사리를 내려보내자.
		/// </summary>
		/// <returns>The accessory.</returns>
		/// <param name="_idx">Index.</param>
		public AccessoryData GetAccessory(int _idx)
		{
			if(accessoryTable.ContainsKey(_idx))
				return accessoryTable[_idx];
			return null;
		}

		/// <summary>
		/// 히어로에 쓰일 정보를 내려보냅니다.
		/// </summary>
		/// <returns>The accessory.</returns>
		/// <param name="_info">Info.</param>
		public List<AccessoryData> GetAccessory(UnitInfo _info)
		{
			// Same downward walk as GetItem(UnitInfo, int), but keyed only by GRADE compared with
			// the unit's RANK. RANK 3 tries grades 3, 2 and 1 and returns the first non-empty
			// group, or a new empty list.
			for (int i = _info.RANK; i > 0; i--) {
				if (accessoryGradeTable.ContainsKey (i)) {
					if (accessoryGradeTable [i].Count > 0) {
						return accessoryGradeTable [i];
					}
				}
			}
			return new List<AccessoryData> ();
		}


		List<AccEffectData> accEffectList;
		Dictionary<int,AccEffectData> accEffectTable;

		void LoadAccEffectList(string _rc)
		{
			accEffectList = LitJson2.JsonMapper.ToObject<List<AccEffectData>>(_rc);
			accEffectTable = new Dictionary<int, AccEffectData> ();
			for (int i=0;i<accEffectList.Count;i++) {
				AccEffectData ad = accEffectList [i];
				accEffectTable [ad.EFFECT_IDX] = ad;
			}
		}

		public AccEffectData GetAccEffect(int _idx)
		{
			if (accEffectTable.ContainsKey (_idx))
				return accEffectTable [_idx];
			return null;
		}


		public string GetAccTalentDesc(int _idx, int _lev)
		{
			// Joins the descriptions of the accessory's three effect slots with newlines. Empty
			// strings in slots 2 and 3 are skipped, and slot 1's text always starts the result. An
			// unknown _idx makes ad null, so reading its fields throws.
			AccessoryData ad = GetAccessory (_idx);
			string str1 = GetAccEffect (ad.EFFECT_IDX1, _lev);
			string str2 = GetAccEffect (ad.EFFECT_IDX2, _lev);
			string str3 = GetAccEffect (ad.EFFECT_IDX3, _lev);

			string ret = str1;
			if (!string.IsNullOrEmpty (str2)) 
				ret += "\n" + str2;
			if (!string.IsNullOrEmpty (str3))
				ret += "\n" + str3;

			return ret;
		}

		public string GetAccTalentDescC(int _idx, int _lev)
		{
			// Same joining as GetAccTalentDesc, but through GetAccEffectC, so the numbers carry
			// the bracketed tags.
			AccessoryData ad = GetAccessory (_idx);
			string str1 = GetAccEffectC (ad.EFFECT_IDX1, _lev);
			string str2 = GetAccEffectC (ad.EFFECT_IDX2, _lev);
			string str3 = GetAccEffectC (ad.EFFECT_IDX3, _lev);

			string ret = str1;
			if (!string.IsNullOrEmpty (str2)) 
				ret += "\n" + str2;
			if (!string.IsNullOrEmpty (str3))
				ret += "\n" + str3;

			return ret;
		}


		public string GetAccEffect(int _idx, int _lev)
		{
			// Index 0 marks an empty effect slot and yields an empty string. Any other index is
			// dereferenced with no null check.
			if (_idx == 0)
				return string.Empty;

			AccEffectData aed = GetAccEffect (_idx);
			string desc = aed.DESCRIPTION;
			// Each value is the base plus _lev times its per-level step: ACTIVE_RATE 10,
			// ACTIVE_RATE_LVUP 2 and _lev 3 give 16. activeValue and contTime stay int, while the
			// two effect values are float.
			int activeValue = aed.ACTIVE_RATE + _lev * aed.ACTIVE_RATE_LVUP;
			float value = aed.EFFECT_VALUE + _lev * aed.EFFECT_VALUE_LVUP;
			float fixValue = aed.EFFECT_FIX_VALUE + _lev * aed.EFFECT_FIX_VALUE_LVUP;
			int contTime = aed.CONT_TIME + _lev * aed.CONT_TIME_LVUP;

			// Placeholders _N1_ to _N4_ in DESCRIPTION are replaced in order. A placeholder
			// missing from the text leaves it unchanged.
			desc = desc.Replace ("_N1_", activeValue.ToString ());
			desc = desc.Replace ("_N2_",  value.ToString ());
			desc = desc.Replace ("_N3_", fixValue.ToString ());
			desc = desc.Replace ("_N4_", contTime.ToString ());

			return desc;
		}

		public string GetAccEffectC(int _idx, int _lev)
		{
			if (_idx == 0)
				return string.Empty;

			AccEffectData aed = GetAccEffect (_idx);
			string desc = aed.DESCRIPTION;
			// Computes the same values as GetAccEffect. Each number is then placed between the
			// bracketed opening tag and "[-]" before substitution.
			int activeValue = aed.ACTIVE_RATE + _lev * aed.ACTIVE_RATE_LVUP;
			float value = aed.EFFECT_VALUE + _lev * aed.EFFECT_VALUE_LVUP;
			float fixValue = aed.EFFECT_FIX_VALUE + _lev * aed.EFFECT_FIX_VALUE_LVUP;
			int contTime = aed.CONT_TIME + _lev * aed.CONT_TIME_LVUP;

			desc = desc.Replace ("_N1_", "[00b4ff]" + activeValue + "[-]");
			desc = desc.Replace ("_N2_",  "[00b4ff]" +  value + "[-]");
			desc = desc.Replace ("_N3_", "[00b4ff]" + fixValue + "[-]");
			desc = desc.Replace ("_N4_", "[00b4ff]" + contTime + "[-]");

			return desc;
		}

		List<EssenceData> essenceList;
		Dictionary<int,EssenceData> essenceTable;

		void LoadEssenceList(string _rc)
		{
			// Indexes the rows by ESSENCE_IDX.
			essenceList = LitJson2.JsonMapper.ToObject<List<EssenceData>>(_rc);
			essenceTable = new Dictionary<int, EssenceData> ();
			for (int i=0;i<essenceList.Count;i++) {
				EssenceData ed = essenceList [i];
				essenceTable [ed.ESSENCE_IDX] = ed;
			}
		}

		public EssenceData GetEssence(int _idx)
		{
			if (essenceTable.ContainsKey (_idx))
				return essenceTable [_idx];
			return null;
		}

		public List<EssenceData> GetAllEssence()
		{
			return essenceList;
		}


		/// <summary>
		/// recipeIDXTable is keyed by RECIPE_IDX, and recipeResultTable by (RECIPE_TYPE,
		/// RESULT_IDX), with one recipe per result. recipeSlotTable groups recipes by their
		/// result's slot key or "5", and recipeSrcTable groups them by each (source type, source
		/// index) they use.
		/// </summary>
		List<RecipeData> recipeList;
		Dictionary<int,RecipeData> recipeIDXTable;
		Dictionary<KeyPair<string, int>,RecipeData> recipeResultTable;
		Dictionary<string,List<RecipeData>> recipeSlotTable;
		Dictionary<KeyPair<string, int>, List<RecipeData>> recipeSrcTable;

		void LoadRecipeList(string _rc)
		{
			recipeList = LitJson2.JsonMapper.ToObject<List<RecipeData>>(_rc);
			recipeIDXTable = new Dictionary<int, RecipeData> ();
			recipeResultTable = new Dictionary<KeyPair<string, int>, RecipeData> ();
			recipeSlotTable = new Dictionary<string, List<RecipeData>> ();
			recipeSrcTable = new Dictionary<KeyPair<string, int>, List<RecipeData>> ();


			foreach (RecipeData rd in recipeList) {
				string slotKey = string.Empty;
				// For ITEM recipes the slot key comes from the result item, in the same
				// SLOT_JOBTYPE_RANK format as slotTable. GetItem reads itemTable, so item_list
				// must be loaded first, and a RESULT_IDX missing from the items leaves id null.
				// All other recipe types share the key "5".
				if (rd.RECIPE_TYPE == "ITEM") {
					Item id = GetItem (rd.RESULT_IDX);
					slotKey = id.SLOT + "_" + id.JOB_TYPE + "_" + id.RANK;
				} else {
					slotKey = "5";
				}
				DataUtil.AddToList<string,RecipeData> (recipeSlotTable, slotKey, rd);

				recipeIDXTable [rd.RECIPE_IDX] = rd;
				recipeResultTable [new KeyPair<string,int> (rd.RECIPE_TYPE, rd.RESULT_IDX)] = rd;

				// A source is recorded only when its type is not empty, not "NONE" and not "0".
				// The nested ifs are three conditions joined by and.
				if (rd.SRC_1_TYPE != string.Empty)
					if (rd.SRC_1_TYPE != "NONE")
						if (rd.SRC_1_TYPE != "0")
							AddRecipeSource (rd, rd.SRC_1_TYPE, rd.SRC_1_IDX);
				if (rd.SRC_2_TYPE != string.Empty)
					if (rd.SRC_2_TYPE != "NONE")
						if (rd.SRC_2_TYPE != "0")
							AddRecipeSource (rd, rd.SRC_2_TYPE, rd.SRC_2_IDX);
				if (rd.SRC_3_TYPE != string.Empty)
					if (rd.SRC_3_TYPE != "NONE")
						if (rd.SRC_3_TYPE != "0")
							AddRecipeSource (rd, rd.SRC_3_TYPE, rd.SRC_3_IDX);
				if (rd.SRC_4_TYPE != string.Empty)
					if (rd.SRC_4_TYPE != "NONE")
						if (rd.SRC_4_TYPE != "0")
							AddRecipeSource (rd, rd.SRC_4_TYPE, rd.SRC_4_IDX);
			}
		}

		void AddRecipeSource(RecipeData _rd, string _stype, int _sidx)
		{
			// ESSENCE sources are dropped, so GetRecipeListPack finds no recipe by an essence
			// ingredient.
			if (_stype == "ESSENCE")
				return;//난 도구니까 제외

			KeyPair<string,int> _k = new KeyPair<string, int> (_stype, _sidx);
			DataUtil.AddToList<KeyPair<string,int>, RecipeData> (recipeSrcTable, _k, _rd);
		}

		//타입 인덱스를 넣으면, 재료로 쓰이는 레시피 리스트가 나옴.
		public List<RecipeData> GetRecipeListPack(string _stype, int _sidx)
		{
			// Returns the stored list for (_stype, _sidx), or a new empty list.
			KeyPair<string,int> _k = new KeyPair<string, int> (_stype, _sidx);
			List<RecipeData> ret;
			if (recipeSrcTable.TryGetValue (_k, out ret))
				return ret;
			return new List<RecipeData> ();
		}


		/// <summary>
		/// 히어로 1명 대응.  무기, 머리 등등
		/// </summary>
		/// <returns>The recipe list.</returns>
		/// <param name="_info">Info.</param>
		/// <param name="_idx">Index.</param>
		public List<RecipeData> GetRecipeList(UnitInfo _info, int _idx)
		{
			// Walks rank down from the unit's RANK but stops at 3, so a unit below rank 3 gets an
			// empty list. The key always contains underscores, so the "5" group of non-ITEM
			// recipes is never returned here.
			for (int i = _info.RANK; i >= 3; i--) {
				string key = _idx + "_" + _info.JOB_TYPE + "_" + i;

				if (recipeSlotTable.ContainsKey (key)) {
					if (recipeSlotTable [key].Count > 0) {
						return recipeSlotTable [key];
					}
				}
			}
			return new List<RecipeData> ();
		}


		public RecipeData GetRecipe(int _idx)
		{
			if (recipeIDXTable.ContainsKey (_idx))
				return recipeIDXTable [_idx];
			return null;
		}

		/// <summary>
		/// 결과물에 대한 레시피를 내려보냅니다.
		/// </summary>
		/// <returns>The recipe.</returns>
		/// <param name="_type">Type.</param>
		/// <param name="_idx">Index.</param>
		public RecipeData GetRecipeResult(string _type, int _idx)
		{
			// Null when no recipe produces this type and index.
			RecipeData ret;
			if (recipeResultTable.TryGetValue (new KeyPair<string, int> (_type, _idx), out ret))
				return ret;
			return null;
		}

		List<StageReward> stageList;
		Dictionary<string, List<StageReward>> stageTypeTable;
		Dictionary<int, List<StageReward>> stageTable;

		void LoadStageReward(string _rc)
		{
			stageList = LitJson2.JsonMapper.ToObject<List<StageReward>>(_rc);
			stageTypeTable = new Dictionary<string, List<StageReward>> ();
			stageTable = new Dictionary<int, List<StageReward>> ();
			foreach (StageReward sr in stageList) {
				// Every row goes into both tables: stageTypeTable under "REWARD_TYPE_REWARD_VALUE"
				// and stageTable under STAGE_SEQ.
				string key = sr.REWARD_TYPE + "_" + sr.REWARD_VALUE;
				if (!stageTypeTable.ContainsKey (key))
					stageTypeTable [key] = new List<StageReward> ();
				stageTypeTable [key].Add (sr);

				int seq = sr.STAGE_SEQ;
				if (!stageTable.ContainsKey (seq))
					stageTable [seq] = new List<StageReward> ();
				stageTable [seq].Add (sr);
			}
		}
		/// <summary>
		/// 보상에 대하여 내려보냅니다.
		/// </summary>
		/// <returns>The stage reward.</returns>
		/// <param name="_idx">Index.</param>
		public List<StageReward>GetStageReward(int _idx)
		{
			// Returns the stored list, or a new empty list for an unknown sequence.
			if (stageTable.ContainsKey (_idx))
				return stageTable [_idx];
			return new List<StageReward> ();
		}

		public List<StageReward> GetStageReward(string _type, int _value)
		{
			if (stageTypeTable.ContainsKey (_type + "_" + _value))
				return stageTypeTable [_type + "_" + _value];

			return new List<StageReward> ();
		}

		List<BossReward> bossList;
		Dictionary<string, List<BossReward>> bossTable;
		Dictionary<int, List<BossReward>> bossStageTable;
		void LoadBossReward(string _rc)
		{
			bossList = LitJson2.JsonMapper.ToObject<List<BossReward>>(_rc);
			bossTable = new Dictionary<string, List<BossReward>> ();
			bossStageTable = new Dictionary<int, List<BossReward>> ();

			foreach (BossReward br in bossList) {
				// Same double grouping as LoadStageReward, with STAGE used as the stage key.
				string key = br.REWARD_TYPE + "_" + br.REWARD_VALUE;
				if (!bossTable.ContainsKey (key))
					bossTable [key] = new List<BossReward> ();

				if (!bossStageTable.ContainsKey (br.STAGE))
					bossStageTable[br.STAGE] = new List<BossReward> ();

				bossTable[key].Add (br);
				bossStageTable [br.STAGE].Add (br);
			}
		}

		public List<BossReward> GetBossRewardToStage(int _stage)
		{
			if (bossStageTable.ContainsKey (_stage))
				return bossStageTable [_stage];

			return new List<BossReward> ();
		}

		public List<BossReward> GetBossReward(string _type, int _value)
		{
			if (bossTable.ContainsKey (_type + "_" + _value))
				return bossTable [_type + "_" + _value];

			return new List<BossReward> ();
		}

		List<OpenList> openList;
		Dictionary<string, List<OpenList>> openTable;
		Dictionary<string, OpenList> openClearTable;

		void LoadLevelOpenList(string _rc)
		{
			// openTable groups rows by OPEN_TYPE. openClearTable keeps one row per
			// "OPEN_TYPE_OPEN_VALUE", and a later row replaces an earlier one with the same pair.
			// In IsLevelOpenList and GetLevelOpenInfo, _level matches OPEN_VALUE, while LEVEL is
			// the threshold.
			openList = LitJson2.JsonMapper.ToObject<List<OpenList>>(_rc);
			openTable = new Dictionary<string, List<OpenList>> ();
			openClearTable = new Dictionary<string, OpenList> ();
			foreach (OpenList ol in openList) {
				string key = ol.OPEN_TYPE;

				if (!openTable.ContainsKey (key))
					openTable [key] = new List<OpenList> ();
				
				openClearTable [ol.OPEN_TYPE + "_" + ol.OPEN_VALUE] = ol;
				openTable [key].Add (ol);
			}
		}

		public List<OpenList> GetLevelOpenList(string _key, int _level)
		{
			List<OpenList> ret = new List<OpenList> ();
			// Uses the indexer, so a _key with no rows throws KeyNotFoundException. Keeps the rows
			// whose LEVEL is at or below _level.
			foreach (OpenList ol in openTable[_key]) {
				
				if (ol.LEVEL <= _level) {
					ret.Add (ol);
				}
			}
			return ret;
		}

		public List<OpenList> GetLeveldOpenList(int _level)
		{
			List<OpenList> ret = new List<OpenList> ();

			foreach (OpenList ol in openList) {
				
				// Exact match on LEVEL, limited to CHECK_TYPE "LEVEL", so only the rows for
				// exactly _level are returned.
				if (ol.CHECK_TYPE == "LEVEL") {
					if (ol.LEVEL == _level) {
						ret.Add (ol);
					}
				}
			}
			return ret;
		}

		public List<OpenList> GetStageOpenList(int _stageLevel)
		{
			List<OpenList> ret = new List<OpenList> ();

			foreach (OpenList ol in openList) {

				// Same as GetLeveldOpenList, but for CHECK_TYPE "STAGE" rows.
				if (ol.CHECK_TYPE == "STAGE") {
					if (ol.LEVEL == _stageLevel) {
						ret.Add (ol);
					}
				}
			}
			return ret;
		}


		/// <summary>
		/// Finds the row for "_key_level" and tests its LEVEL against the player. For "LEVEL" it
		/// compares with ACCOUNT_LV from gmn(); for "STAGE" it compares with got(). A null account
		/// or a stage of 0 means closed. Example: LEVEL 10 is open with ACCOUNT_LV 12 and closed
		/// with 8. No row, or another CHECK_TYPE, counts as open. Before the table loads, every key
		/// is closed.
		/// </summary>
		public bool IsLevelOpenList(string _key, int _level)
		{
			if (openClearTable == null)
				return false;

			OpenList ol = null;
			if (openClearTable.ContainsKey (_key + "_" + _level)) {
				ol = openClearTable [_key + "_" + _level];
				if (ol.CHECK_TYPE == "LEVEL") {
					UserAccount ud = MainDataManager.GetEquipCharManager ().gmn ();
					if (ud == null)
						return false;
					return ol.LEVEL <= ud.ACCOUNT_LV;
				} else if (ol.CHECK_TYPE == "STAGE") {
					int myStage = MainDataManager.GetEquipCharManager ().got ();
					if (myStage == 0)
						return false;

					return ol.LEVEL <= myStage;
				}
			}
			return true;//체크할 규격자체가 없다면 무조건 오픈해두는거임.
		}


		public OpenList GetLevelOpenInfo(string _key, int _level)
		{
			// Null before level_open_list is parsed and for an unknown pair.
			if (openClearTable == null)
				return null;

			if (openClearTable.ContainsKey (_key + "_" + _level)) {
				return openClearTable [_key + "_" + _level];
			}
			return null;
		}


		List<TryCountData> tryCntList;
		Dictionary<string, TryCountData> tryCntTable;

		void LoadTryCnt(string _rc)
		{
			tryCntList = LitJson2.JsonMapper.ToObject<List<TryCountData>>(_rc);
			tryCntTable = new Dictionary<string, TryCountData> ();
			foreach (TryCountData tc in tryCntList) {
				// The key is "KEY_TYPE_KEY_IDX", the same format GetTryCnt builds. A later
				// duplicate replaces an earlier one.
				string key = string.Format ("{0}_{1}", tc.KEY_TYPE, tc.KEY_IDX.ToString ());
				tryCntTable [key] = tc;
			}
		}

		public List<TryCountData> GetTryCntList()
		{
			return tryCntList;
		}

		public TryCountData GetTryCnt(string _type, int _idx)
		{
			string key = string.Format ("{0}_{1}", _type, _idx.ToString ());
			if (tryCntTable.ContainsKey (key))
				return tryCntTable [key];
			return null;
		}


		List<VipData> vipList;
		Dictionary<int, Dictionary<string, VipData>> vipTable;

		/// <summary>
		/// vipTable is keyed by grade, then by "KEY_TYPE_KEY_IDX". Dictionary.Add throws
		/// ArgumentException if one grade has two rows with the same key.
		/// </summary>
		void LoadVip(string _rc)
		{
			vipList = LitJson2.JsonMapper.ToObject<List<VipData>>(_rc);
			vipTable = new Dictionary<int, Dictionary<string, VipData>> ();
			foreach (VipData vd in vipList) {
				Dictionary<string, VipData> gradeTable = null;
				if (vipTable.ContainsKey (vd.GRADE))
					gradeTable = vipTable [vd.GRADE];
				else
					gradeTable = new Dictionary<string, VipData> ();

				string key = vd.KEY_TYPE + "_" + vd.KEY_IDX.ToString ();
				gradeTable.Add (key, vd);
				vipTable [vd.GRADE] = gradeTable;
			}
		}

		public Dictionary<string, VipData> GetVipData(int _grade)
		{
			if (vipTable.ContainsKey (_grade))
				return vipTable [_grade];
			return null;
		}

		/// <summary>
		/// Climbs grades from _grade + 1 and returns the first grade whose INT_VALUE for _key is
		/// above _value. Example: limits of 100 at grade 1 and 500 at grade 2, with _value 300 and
		/// _grade 0, go to grade 2 and return 2. Returns 0 once a grade table is missing or lacks
		/// _key. It reads through MainDataManager.GetGlobalData().
		/// </summary>
		public int GetVipGrade(string _key, int _value, int _grade)
		{
			Dictionary<string, VipData> gradeTable = MainDataManager.GetGlobalData ().GetVipData (_grade + 1);
			int limit = 0;
			if (gradeTable != null && gradeTable.ContainsKey (_key)) {
				VipData vd = gradeTable [_key];
				limit = vd.INT_VALUE;
				if (_value < limit)
					return _grade + 1;

				return GetVipGrade (_key, _value, _grade + 1);
			}
			return 0;
		}


		List<VipPrice> vipPriceList;

		void LoadVipPrice(string _rc)
		{
			vipPriceList = LitJson2.JsonMapper.ToObject<List<VipPrice>>(_rc);
		}

		/// <summary>
		/// Returns the first row with a matching GRADE in list order, or null.
		/// </summary>
		public VipPrice GetVipPrice(int _grade)
		{
			VipPrice ret = null;
			foreach (VipPrice vp in vipPriceList) {
				if (vp.GRADE == _grade) {
					ret = vp;
					break;
				}
			}
			return ret;
		}

		void LoadMarketProduct(string _rt)
		{
			// marketTable is keyed by "MARKET_TYPE_PRODUCT_IDX" for GetMarketData. allowMarket
			// records each "MARKET_TYPE_SELL_TYPE_SELL_IDX" combination present, and its values
			// are never read.
			marketList = LitJson2.JsonMapper.ToObject<List<MarketData>>(_rt);
			marketTable = new Dictionary<string, MarketData> ();
			allowMarket = new Dictionary<string, bool> ();

			foreach (MarketData md in marketList) {
				string _key = string.Format ("{0}_{1}", md.MARKET_TYPE, md.PRODUCT_IDX);
				marketTable [_key] = md;

				string _test = md.MARKET_TYPE
				+ "_" + md.SELL_TYPE
				+ "_" + md.SELL_IDX;
				
				allowMarket [_test] = true;

			}
		}

		/// <summary>
		/// True when some product row has exactly this market type, sell type and sell index.
		/// </summary>
		public bool GetAllowMarket(string _mType, string _sType, int _sValue)
		{
			return allowMarket.ContainsKey (_mType
				+ "_" + _sType
				+ "_" + _sValue);
		}

		List<MarketData> marketList;
		Dictionary<string,MarketData> marketTable;

		public MarketData GetMarketData(string _mType, int _idx)
		{
			string _key = string.Format ("{0}_{1}", _mType, _idx);
			if (marketTable.ContainsKey (_key))
				return marketTable [_key];
			return null;
		}

		Dictionary<string,bool> allowMarket;


		Dictionary<string,StoreSummon> storeSummonTable;

		void LoadStoreSummon(string _rt)
		{
			// The JSON object's property names become the keys, and GetStoreSummon looks them up
			// as "type_grade".
			storeSummonTable = LitJson2.JsonMapper.ToObject<Dictionary<string, StoreSummon>>(_rt);
		}

		public StoreSummon GetStoreSummon(string _sType, int _grade)
		{
			if (storeSummonTable.ContainsKey (_sType + "_" + _grade))
				return storeSummonTable [_sType + "_" + _grade];
			// A missing key yields a new default StoreSummon instead of null.
			return new StoreSummon ();
		}


		List<LeagueReward> leagueRewardList;
		Dictionary<string,bool> leagueRewardTable;

		void LoadLeagueReward(string _preKey)
		{
			// leagueRewardTable keeps only the presence of each "REWARD_TYPE_REWARD_VALUE" pair;
			// the rows themselves stay in leagueRewardList.
			leagueRewardList = LitJson2.JsonMapper.ToObject<List<LeagueReward>>(_preKey);
			leagueRewardTable = new Dictionary<string, bool> ();
			foreach (LeagueReward lr in leagueRewardList) {
				leagueRewardTable[lr.REWARD_TYPE + "_" + lr.REWARD_VALUE] = true;
			}
		}

		public List<LeagueReward> GetLeagueRewardList()
		{
			return leagueRewardList;
		}

		public bool IsLeagueReward(string _type, int _value)
		{
			return leagueRewardTable.ContainsKey (_type + "_" + _value);
		}


		List<QuestData> questList;
		Dictionary<int,QuestData> questTable;
		Dictionary<string,QuestData> questClearTable;

		void LoadQuestList(string _rc)
		{
			questList = LitJson2.JsonMapper.ToObject<List<QuestData>>(_rc);
			questTable = new Dictionary<int, QuestData> ();
			questClearTable = new Dictionary<string, QuestData> ();
			// questTable is keyed by IDX and questClearTable by "CLEAR_TYPE_CLEAR_VALUE". When two
			// quests share a clear pair, only the later one remains in questClearTable.
			foreach (QuestData qd in questList) {
				questTable [qd.IDX] = qd;
				questClearTable [string.Format ("{0}_{1}", qd.CLEAR_TYPE, qd.CLEAR_VALUE)] = qd;
			}
		}

		public QuestData GetQuest(int _idx)
		{
			// The null checks make both quest getters return null, not throw, before quest_list is
			// parsed.
			if (questTable != null)
				if (questTable.ContainsKey(_idx))
					return questTable [_idx];
			return null;
		}

		public QuestData GetQuest(string _ctype, int _cvalue)
		{
			string key = string.Format ("{0}_{1}", _ctype, _cvalue);
			if (questClearTable != null)
				if (questClearTable.ContainsKey(key))
					return questClearTable [key];
			return null;
		}


		List<HeroItemData> heroItemList;
		Dictionary<int,HeroItemData> heroItemHeroTable;
		Dictionary<int,HeroItemData> heroItemItemTable;

		void LoadHeroItem(string _rc)
		{
			// Each row is indexed by HERO_IDX and by ITEM_IDX, one row per key in each table.
			heroItemList = LitJson2.JsonMapper.ToObject<List<HeroItemData>>(_rc);
			heroItemHeroTable = new Dictionary<int, HeroItemData> ();
			heroItemItemTable = new Dictionary<int, HeroItemData> ();
			foreach (HeroItemData hi in heroItemList) {
				heroItemHeroTable [hi.HERO_IDX] = hi;
				heroItemItemTable [hi.ITEM_IDX] = hi;
			}
		}

		public HeroItemData GetHeroItemByItem(int _itemIdx)
		{
			if (heroItemItemTable != null && heroItemItemTable.ContainsKey (_itemIdx))
				return heroItemItemTable [_itemIdx];
			return null;
		}

		public HeroItemData GetHeroItemByHero(int _heroIdx)
		{
			if (heroItemHeroTable != null && heroItemHeroTable.ContainsKey (_heroIdx))
				return heroItemHeroTable [_heroIdx];
			return null;
		}

		/// <summary>
		/// 현재 날짜에 맞는 데일리 소환 정보
		/// </summary>
		/// <returns>The data.</returns>
		public List<DailyEventData> GetDailyData(string _month)
		{
			// Compares MONTH as a string and returns an empty list if daily data has not been
			// parsed.
			List<DailyEventData> ret = new List<DailyEventData> ();
			if (dailyList == null)
				return ret;
			foreach (DailyEventData ded in dailyList) {
				if (ded.MONTH == _month) {
					ret.Add (ded); 
				}
			}
			return ret;
		}


		List<SummonPointData> summonList;
		Dictionary<int,SummonPointData> summonTable;
		Dictionary<string,SummonPointData> summonTypeTable;

		void LoadSet(string _rc)
		{
			// summonTable is keyed by SEQ and summonTypeTable by SUMMON_TYPE. A repeated type
			// keeps only the later row.
			summonList = LitJson2.JsonMapper.ToObject<List<SummonPointData>>(_rc);
			summonTable = new Dictionary<int, SummonPointData> ();
			summonTypeTable = new Dictionary<string, SummonPointData> ();
			foreach (SummonPointData spd in summonList) {
				summonTable [spd.SEQ] = spd;
				summonTypeTable [spd.SUMMON_TYPE] = spd;
			}
		}

		public SummonPointData GetSummonData(int _seq)
		{
			if (summonTable.ContainsKey (_seq))
				return summonTable [_seq];
			
			return null;
		} 

		public SummonPointData GetSummonData(string _type)
		{
			if (summonTypeTable.ContainsKey (_type))
				return summonTypeTable [_type];

			return null;
		}



		List<TrainingSlot> trainingList;
		Dictionary<int,TrainingSlot> trainingTable;

		public void LoadTraining(string _rc)
		{
			// Indexes the rows by IDX. Public, unlike most Load methods.
			trainingList = LitJson2.JsonMapper.ToObject<List<TrainingSlot>>(_rc);
			trainingTable = new Dictionary<int, TrainingSlot> ();
			foreach (TrainingSlot ts in trainingList) {
				trainingTable [ts.IDX] = ts;
			}
		}

		public List<TrainingSlot> GetTrainingList()
		{
			return trainingList;
		}

		/// <summary>
		/// Null for an unknown index. trainingTable must already be built.
		/// </summary>
		public TrainingSlot GetTrainingData(int _idx)
		{
			TrainingSlot ret = null;
			if (!trainingTable.TryGetValue (_idx, out ret))
				return null;
			return ret;
		}


		List<GuideHelp> guideList;
		Dictionary<string, GuideHelp> guideTable;

		public void LoadHelp(string rt)
		{
			// Indexes the rows by HELP_KEY. Both getters read collections that stay null until
			// this runs.
			guideList = LitJson2.JsonMapper.ToObject<List<GuideHelp>>(rt);
			guideTable = new Dictionary<string, GuideHelp> ();
			foreach (GuideHelp gh in guideList) {
				guideTable [gh.HELP_KEY] = gh;
			}
		}

		public List<GuideHelp> GetHelps()
		{
			return guideList;
		}

		public GuideHelp GetHelpText(string _key)
		{
			GuideHelp ret = null;
			if (!guideTable.TryGetValue (_key, out ret))
				return null;
			return ret;
		}


		/// <summary>
		/// Calls ServerQuery.GetData for lang_pack. The callback clears langData, so the next
		/// GetLang parses again from the stored copy, then calls LangPack.LoadPack and passes the
		/// response to _back.
		/// </summary>
		public void DicLangResource( System.Action<ResponseData> _back) {
			ServerQuery.GetData("lang_pack", (ResponseData src) => {
				langData = null;
				LangPack.LoadPack();
				_back.Invoke(src);
			}, null);
		}

		LangPack.Entry[] langData;

		/// <summary>
		/// After parsing, LangPack.Apply runs. GetLang returns this array until DicLangResource
		/// clears it.
		/// </summary>
		void LoadLangPack(string _rc){
			langData = LitJson2.JsonMapper.ToObject<LangPack.Entry[]>(_rc);
			LangPack.Apply();
		}

		public LangPack.Entry[] GetLang()
		{
			// Parses lazily from GetRcS, which skips the version check that GetRc performs.
			if (langData == null) {
				langData = LitJson2.JsonMapper.ToObject<LangPack.Entry[]> (GetRcS("lang_pack"));
			}
			return langData;
		}
	
		/// <summary>
		/// Static, so it needs neither an instance nor rc. It reads "RESOURCE_lang_pack" from
		/// PlayerPrefsUtil, decodes it from Base64 UTF-8 and parses it again on every call.
		/// </summary>
		public static LangPack.Entry[] L()
		{
			LangPack.Entry[] ret = null;
			string _setting = LocalStore.GetString("RESOURCE_lang_pack", null, false, true);
			_setting = DataUtil.ToUtf8String (Convert.FromBase64String (_setting));
			ret = LitJson2.JsonMapper.ToObject<LangPack.Entry[]> (_setting);
			return ret;
		}

		/// <summary>
		/// Returns the stored text only when _target is listed in rc, the stored "RESOURCE_VER_"
		/// value equals rc's version, and the stored "RESOURCE_" value is non-empty before and
		/// after Base64 UTF-8 decoding. Example: rc holds "3" but "2" is stored, so the result is
		/// null. A null result means the local copy is absent or stale.
		/// </summary>
		public string GetRc(string _target)
		{
			string _rev;
			if (!rc.TryGetValue (_target, out _rev))
				return null;

			string _cmp = LocalStore.GetString ("RESOURCE_VER_" + _target, string.Empty, false, true);
			if (_cmp != _rev)
				return null;

			string _geter = LocalStore.GetString ("RESOURCE_" + _target, string.Empty, false, true);
			if (string.IsNullOrEmpty (_geter))
				return null;

			_geter = DataUtil.ToUtf8String (Convert.FromBase64String (_geter));
			if (string.IsNullOrEmpty (_geter))
				return null;

			return _geter;
		}

		/// <summary>
		/// Stores _code as Base64 of its UTF-8 bytes, together with rc's current version, which
		/// GetRc later compares against. A _target missing from rc is not stored at all.
		/// </summary>
		public void SetRc(string _target, string _code)
		{
			string _rev;
			if (!rc.TryGetValue (_target, out _rev))
				return;

			_code = Convert.ToBase64String (DataUtil.ToUtf8Bytes (_code));
			LocalStore.SetString ("RESOURCE_VER_" + _target, _rev, false, true);
			LocalStore.SetString ("RESOURCE_" + _target, _code, false, true);
		}

		/// <summary>
		/// Reads the stored copy with no version check against rc.
		/// </summary>
		public string GetRcS(string _target)
		{
			string _ret = LocalStore.GetString ("RESOURCE_"+_target, null, false, true);
			_ret = DataUtil.ToUtf8String (Convert.FromBase64String (_ret));
			return _ret;
		}

		/// <summary>
		/// Creates a store/get_event_mark query, passes event_mark_idx with _cidx to B, then hands
		/// _back to C.
		/// </summary>
		public void GetEvent(int _cidx, System.Action<ResponseData> _back)
		{
			ServerQuery qq = new ServerQuery ("store/get_event_mark");

			qq.B ("event_mark_idx", _cidx);

			qq.C<ResponseData> (_back, null);
		}

		public void ChannelList(System.Action<List<ServerList>> _back)
		{
			ServerQuery q = new ServerQuery ("server/list");
			q.C ("access_token", MainDataManager.GetSetting ("ACCESS_TOKEN"));

			// For a login that is not a token login, user_id comes from the IDChecker on the scene
			// object named "Center". GameObject.Find returns null when no active object has that
			// name, and GetComponent then throws.
			if (!MainDataManager.isTokenLogin())
				q.C ("user_id", GameObject.Find ("Center").GetComponent<IDChecker> ().userId);

			// The reply string is parsed as a list of ServerList before it reaches _back.
			q.B<string> ((string src) => {
				List<ServerList> cs = LitJson2.JsonMapper.ToObject<List<ServerList>>(src);
				_back.Invoke(cs);
			}, null);
		}
	}
}
