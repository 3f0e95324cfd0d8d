using System;
using System.Collections.Generic;
using A;
using LitJson2;

/// <summary>
/// 게임의 마스터 데이터(영웅, 레시피, 상점 상품 표)와 서버 목록을 가진 관리자.
/// 표는 KP 로 현재 언어의 것을 받으며 ("resource/" + 표 이름), 언어가 바뀌면 B(Action&lt;VLB&gt;) 로 다시 받는다.
/// </summary>
public sealed class StageManager : FU
{
	private string heroListJson = "[]";
	private Dictionary<int, RecipeInfo> recipesByIdx = new Dictionary<int, RecipeInfo>();
	private List<MarketProductInfo> marketProducts = new List<MarketProductInfo>();
	private Dictionary<int, AMB> accEffectsByIdx = new Dictionary<int, AMB>();
	private Dictionary<int, YNB> leaguesByIdx = new Dictionary<int, YNB>();
	private Dictionary<int, Dictionary<string, GradeValueInfo>> vipByGrade = new Dictionary<int, Dictionary<string, GradeValueInfo>>();
	private Dictionary<int, SummonInfo> summonsBySeq = new Dictionary<int, SummonInfo>();
	private Dictionary<string, ContentOpenInfo> openInfos = new Dictionary<string, ContentOpenInfo>();
	private Dictionary<int, CMB> achievementsByIdx = new Dictionary<int, CMB>();
	private Dictionary<int, QuestInfo> questsByIdx = new Dictionary<int, QuestInfo>();
	// 드롭 표들: 열쇠는 "TYPE_IDX" (ITEM_1001, HERO_3…)
	private Dictionary<string, List<CT.DropInfo>> mapDrops = new Dictionary<string, List<CT.DropInfo>>();
	private Dictionary<string, List<CT.StageBossDrop>> bossDrops = new Dictionary<string, List<CT.StageBossDrop>>();
	private Dictionary<string, StoreFlags> storeDrops = new Dictionary<string, StoreFlags>();
	private List<string> leagueRewardDrops = new List<string>();

	// 게임의 전역 데이터 (A.GlobalData, Load 가 같이 받는다): 설정값 ("default_config"), 경험치 표 ("max_exps"), 영웅, 아이템,
	// 장신구, 정수, 훈련 슬롯, 횟수 제한, 도움말, 스테이지/무한 던전/레벨 보상, VIP 가격, 출석 보상의 표는 그것의 것을 쓴다
	public A.GlobalData globalData = new A.GlobalData();

	public A.GlobalData.DefaultConfig cjf
	{
		get { return globalData.jDefalutConfig; }
	}

	// 로비에 들어가기 전에 표를 받는다 (MainDataManager 의 로딩 단계)
	public void RequestLobbyData(Action onLoaded)
	{
		Load(delegate(bool ok)
		{
			// ok is dropped; the caller continues whether or not the tables loaded.
			onLoaded();
		});
	}

	// 언어가 바뀌었을 때 표를 다시 받는다; 글은 다음에 찾을 때 새 언어로 다시 읽는다 (A.GlobalData 가 lang_pack 을 받고 하듯이)
	public void B(Action<VLB> onLoaded)
	{
		Load(delegate(bool ok)
		{
			// Runs only after the reload is done, so the text is reread against the new tables.
			GameCore.LangPack.LoadPack();
			VLB result = new VLB();
			result.RESULT = ok;
			onLoaded(result);
		});
	}

	// 서버 목록
	public void B(Action<List<WLB>> callback)
	{
		QP request = new QP("server/list");
		request.C<List<WLB>>(callback, delegate(string error)
		{
			// On error the callback still runs, with an empty list, so callers always get a list.
			callback(new List<WLB>());
		});
	}

	private void Load(Action<bool> onDone)
	{
		KP loader = new KP();
		loader.C("hero_list", new Action<string>(OnHeroList));
		loader.C("recipe_list", new Action<string>(OnRecipeList));
		loader.C("market_product", new Action<string>(OnMarketProducts));
		loader.C("acc_effect_list", new Action<string>(OnAccEffectList));
		loader.C("league_list", new Action<string>(OnLeagueList));
		loader.C("vip", new Action<string>(OnVip));
		loader.C("summon_list", new Action<string>(OnSummonList));
		loader.C("level_open_list", new Action<string>(OnLevelOpenList));
		loader.C("achievement_list", new Action<string>(OnAchievementList));
		loader.C("quest_list", new Action<string>(OnQuestList));
		loader.C("drop_list", delegate(string json) { mapDrops = JsonMapper.ToObject<Dictionary<string, List<CT.DropInfo>>>(json); });
		loader.C("boss_drop_list", delegate(string json) { bossDrops = JsonMapper.ToObject<Dictionary<string, List<CT.StageBossDrop>>>(json); });
		loader.C("store_drop_list", delegate(string json) { storeDrops = JsonMapper.ToObject<Dictionary<string, StoreFlags>>(json); });
		loader.C("league_reward_drop_list", delegate(string json) { leagueRewardDrops = JsonMapper.ToObject<List<string>>(json); });
		loader.C("boss_reward", delegate(string json) { bossRewards = JsonMapper.ToObject<List<BossRewardInfo>>(json); });
		// A.GlobalData 도 같이 받는다 (그것의 표들, 설정값과 경험치 표도): 둘 다 받으면 끝
		bool tablesDone = false;
		bool globalDone = false;
		bool tablesOk = false;
		// Each callback sets its own flag before checking the other's. So whichever load finishes
		// last calls onDone, once, with the tables' result. The global data's own outcome is not
		// passed on.
		globalData.Init(delegate
		{
			globalDone = true;
			if (tablesDone)
			{
				onDone(tablesOk);
			}
		});
		loader.B(delegate(bool ok)
		{
			tablesDone = true;
			tablesOk = ok;
			if (globalDone)
			{
				onDone(tablesOk);
			}
		});
	}

	// 표 (JSON 배열) 의 줄들을 열쇠 (key) 마다 하나로: 같은 열쇠면 뒤의 줄
	private static Dictionary<TKey, T> Index<TKey, T>(string json, Func<T, TKey> key)
	{
		Dictionary<TKey, T> rows = new Dictionary<TKey, T>();
		foreach (T row in JsonMapper.ToObject<List<T>>(json))
		{
			// A later row with the same key replaces the earlier one; an empty array gives an
			// empty dictionary.
			rows[key(row)] = row;
		}
		return rows;
	}

	private void OnHeroList(string json)
	{
		heroListJson = json;
	}

	private void OnRecipeList(string json)
	{
		recipesByIdx = Index<int, RecipeInfo>(json, delegate(RecipeInfo recipe) { return recipe.RECIPE_IDX; });
	}

	private void OnMarketProducts(string json)
	{
		marketProducts = JsonMapper.ToObject<List<MarketProductInfo>>(json);
	}

	private void OnAccEffectList(string json)
	{
		accEffectsByIdx = Index<int, AMB>(json, delegate(AMB effect) { return effect.EFFECT_IDX; });
	}

	private void OnLeagueList(string json)
	{
		leaguesByIdx = Index<int, YNB>(json, delegate(YNB league) { return league.LEAGUE_IDX; });
	}

	// VIP 등급마다 (KEY_TYPE_KEY_IDX -> 값)
	private void OnVip(string json)
	{
		vipByGrade = new Dictionary<int, Dictionary<string, GradeValueInfo>>();
		foreach (GradeValueInfo value in JsonMapper.ToObject<List<GradeValueInfo>>(json))
		{
			Dictionary<string, GradeValueInfo> grade;
			if (!vipByGrade.TryGetValue(value.GRADE, out grade))
			{
				grade = new Dictionary<string, GradeValueInfo>();
				vipByGrade[value.GRADE] = grade;
			}
			// KEY_TYPE "X" with KEY_IDX 3 gives the key "X_3". A repeated key within one grade
			// replaces the earlier row.
			grade[value.KEY_TYPE + "_" + value.KEY_IDX] = value;
		}
	}

	private void OnSummonList(string json)
	{
		summonsBySeq = Index<int, SummonInfo>(json, delegate(SummonInfo summon) { return summon.SEQ; });
	}

	// 컨텐츠가 열리는 조건 (OPEN_TYPE_OPEN_VALUE -> 조건)
	private void OnLevelOpenList(string json)
	{
		openInfos = Index<string, ContentOpenInfo>(json, delegate(ContentOpenInfo info) { return info.OPEN_TYPE + "_" + info.OPEN_VALUE; });
	}

	private void OnAchievementList(string json)
	{
		achievementsByIdx = Index<int, CMB>(json, delegate(CMB achievement) { return achievement.ACHIEVEMENT_IDX; });
	}

	private void OnQuestList(string json)
	{
		questsByIdx = Index<int, QuestInfo>(json, delegate(QuestInfo quest) { return quest.IDX; });
	}

	// 퀘스트 표의 한 줄
	public QuestInfo GetQuest(int questIdx)
	{
		QuestInfo quest;
		questsByIdx.TryGetValue(questIdx, out quest);
		return quest;
	}

	// 업적 표의 한 줄
	public CMB B(int achievementIdx)
	{
		CMB achievement;
		achievementsByIdx.TryGetValue(achievementIdx, out achievement);
		return achievement;
	}

	public Helptip GetHelptip(string key)
	{
		return globalData.GetHelpText(key);
	}

	// 랭크업에 드는 경험치
	public float ggx(int rank)
	{
		return globalData.GetRankUpExp(rank);
	}

	// 강화 (빌드업) 에 드는 경험치
	public float C(int rank)
	{
		return globalData.GetBuildUpExp(rank);
	}

	// 레벨의 최대 경험치
	public float ggy(int level)
	{
		return globalData.GetLevelMaxExp(level);
	}

	// 계정 레벨업에 드는 경험치
	public float D(int accountLevel)
	{
		return globalData.GetAccountLevelUpExp(accountLevel);
	}

	public Item ghb(int itemIdx)
	{
		return globalData.GetItem(itemIdx);
	}

	// 표의 아이템으로 만든 새 유저 아이템 (1 레벨)
	public UserItem ghc(int itemIdx)
	{
		return globalData.GetItemInfo(itemIdx);
	}

	public BMB ghg(int accessoryIdx)
	{
		return globalData.GetAccessory(accessoryIdx);
	}

	// 악세사리의 효과 설명 (레벨의 값을 넣는다), C 는 값에 색을 입힌다
	public string B(int accessoryIdx, int level)
	{
		return AccessoryDescription(accessoryIdx, level, false);
	}

	public string C(int accessoryIdx, int level)
	{
		return AccessoryDescription(accessoryIdx, level, true);
	}

	private string AccessoryDescription(int accessoryIdx, int level, bool colored)
	{
		BMB accessory = ghg(accessoryIdx);
		if (accessory == null)
		{
			return string.Empty;
		}
		string result = string.Empty;
		foreach (int effectIdx in new int[] { accessory.EFFECT_IDX1, accessory.EFFECT_IDX2, accessory.EFFECT_IDX3 })
		{
			string text = EffectDescription(effectIdx, level, colored);
			if (string.IsNullOrEmpty(text))
			{
				continue;
			}
			// Non-empty effect texts are joined with newlines, with no trailing newline.
			result = result.Length == 0 ? text : result + "\n" + text;
		}
		return result;
	}

	private string EffectDescription(int effectIdx, int level, bool colored)
	{
		AMB effect;
		// Index 0 marks an empty effect slot and yields no text.
		if (effectIdx == 0 || !accEffectsByIdx.TryGetValue(effectIdx, out effect))
		{
			return string.Empty;
		}
		// Each value is the base plus level times its per-level step. Example: ACTIVE_RATE 10,
		// ACTIVE_RATE_LVUP 2 and level 3 give "16".
		string[] values = new string[]
		{
			(effect.ACTIVE_RATE + level * effect.ACTIVE_RATE_LVUP).ToString(),
			(effect.EFFECT_VALUE + level * effect.EFFECT_VALUE_LVUP).ToString(),
			(effect.EFFECT_FIX_VALUE + level * effect.EFFECT_FIX_VALUE_LVUP).ToString(),
			(effect.CONT_TIME + level * effect.CONT_TIME_LVUP).ToString()
		};
		string description = effect.DESCRIPTION;
		for (int i = 0; i < values.Length; i++)
		{
			// _N1_ to _N4_ take the four values in order. The colored form wraps each value in a
			// [00b4ff]…[-] color tag.
			description = description.Replace("_N" + (i + 1) + "_", colored ? "[00b4ff]" + values[i] + "[-]" : values[i]);
		}
		return description;
	}

	public VMB ghi(int essenceIdx)
	{
		return globalData.GetEssence(essenceIdx);
	}

	public YNB ghe(int leagueIdx)
	{
		YNB league;
		leaguesByIdx.TryGetValue(leagueIdx, out league);
		return league;
	}

	// VIP 등급의 값들 (KEY_TYPE_KEY_IDX -> 값), 없는 등급은 null
	public Dictionary<string, GradeValueInfo> ghn(int vipGrade)
	{
		Dictionary<string, GradeValueInfo> grade;
		vipByGrade.TryGetValue(vipGrade, out grade);
		return grade;
	}

	// VIP 등급 vipGrade 위에서 그 값 (KEY_TYPE_KEY_IDX) 이 value 보다 커지는 첫 등급, 없으면 vipGrade
	public int B(string key, int value, int vipGrade)
	{
		List<int> grades = new List<int>(vipByGrade.Keys);
		// Grades are sorted ascending, so the first match is the lowest qualifying grade. Example:
		// grades 1 to 3 hold 5, 5, 8; with vipGrade 1 and value 5 this returns 3.
		grades.Sort();
		foreach (int grade in grades)
		{
			GradeValueInfo info;
			if (grade > vipGrade && vipByGrade[grade].TryGetValue(key, out info) && info.INT_VALUE > value)
			{
				return grade;
			}
		}
		return vipGrade;
	}

	// 스테이지 (STAGE_SEQ) 의 보상들 ("stage_reward" 표), 없으면 빈 목록
	public List<MLB> ghk(int stageSeq)
	{
		return globalData.GetStageReward(stageSeq);
	}

	// 무한 던전의 처치 보상들 ("infinite_reward" 표)
	public List<ONB> getInfiniteRewardList()
	{
		return globalData.GetInfiniteRewardList();
	}

	public SummonInfo ghr(long summonSeq)
	{
		SummonInfo summon;
		summonsBySeq.TryGetValue((int)summonSeq, out summon);
		return summon;
	}

	// 훈련 슬롯의 정보 (EXP)
	public LevelOpenInfo ght(int slot)
	{
		return globalData.GetTrainingData(slot);
	}

	public ContentOpenInfo gif(string openType, int openValue)
	{
		ContentOpenInfo info;
		openInfos.TryGetValue(openType + "_" + openValue, out info);
		return info;
	}

	// 컨텐츠가 열렸는가: 조건이 계정 레벨 (LEVEL) 이면 계정 레벨로, 스테이지 (STAGE) 이면 마지막으로 깬 스테이지로 본다.
	// 조건이 없는 컨텐츠는 열려 있다.
	public bool gie(string openType, int openValue)
	{
		ContentOpenInfo info = gif(openType, openValue);
		if (info == null)
		{
			return true;
		}
		// An unrecognized CHECK_TYPE leaves the content open.
		if (info.CHECK_TYPE == "LEVEL")
		{
			UserAccount account = MainDataManager.GetEquipCharManager().gmn();
			// The content is closed when there is no account.
			return account != null && info.LEVEL <= account.ACCOUNT_LV;
		}
		if (info.CHECK_TYPE == "STAGE")
		{
			int stage = MainDataManager.GetEquipCharManager().got();
			// A stage value of 0 keeps STAGE content closed, even when info.LEVEL is 0.
			return stage != 0 && info.LEVEL <= stage;
		}
		return true;
	}

	public TryLimitInfo gig(string keyType, int keyIdx)
	{
		return globalData.GetTryCnt(keyType, keyIdx);
	}

	// 출석 보상 (NORMAL: 일반, 그 밖: 이벤트)
	public HMB ggq(string attendType)
	{
		return globalData.GetAttendReward(attendType);
	}

	// 영웅 표의 한 줄
	public KNB ghw(int heroIdx)
	{
		return globalData.GetHero(heroIdx);
	}

	// 영웅 표의 한 줄로 만든 새 유닛, 영웅의 처음 직업으로 (호출한 쪽이 고쳐 쓴다)
	public UnitInfo ggz(int heroIdx)
	{
		// The raw JSON is parsed on every call, so each caller gets its own object to change. No
		// match gives null. The HERO field must be present in the JSON.
		foreach (UnitInfo unit in JsonMapper.ToObject<List<UnitInfo>>(heroListJson))
		{
			if (unit.HERO_IDX == heroIdx)
			{
				unit.JOB_IDX = unit.HERO.START_JOB_IDX;
				return unit;
			}
		}
		return null;
	}

	public RecipeInfo ghj(int recipeIdx)
	{
		RecipeInfo recipe;
		recipesByIdx.TryGetValue(recipeIdx, out recipe);
		return recipe;
	}

	public MarketProductInfo gih(string marketType, int productIdx)
	{
		foreach (MarketProductInfo product in marketProducts)
		{
			if (product.MARKET_TYPE == marketType && product.PRODUCT_IDX == productIdx)
			{
				return product;
			}
		}
		return null;
	}

	// 모든 리그 (표의 순서)
	public List<YNB> GetLeagueInfoList()
	{
		return new List<YNB>(leaguesByIdx.Values);
	}

	// 결과 (종류, 번호) 로 찾는 레시피들: 그 아이템, 장신구를 만드는 레시피
	public List<RecipeInfo> GetRecipesByResult(string resultType, int resultIdx)
	{
		List<RecipeInfo> list = new List<RecipeInfo>();
		foreach (RecipeInfo recipe in recipesByIdx.Values)
		{
			if (recipe.RECIPE_TYPE == resultType && recipe.RESULT_IDX == resultIdx)
			{
				list.Add(recipe);
			}
		}
		return list;
	}

	// 자리 (SLOT) 의 모든 아이템 (도감)
	public List<Item> GetItemsBySlot(int slot)
	{
		List<Item> list = new List<Item>();
		list.AddRange(globalData.GetItemAll(slot));
		return list;
	}

	// 결과물(종류, 번호)을 만드는 레시피
	public RecipeInfo gia(string recipeType, int resultIdx)
	{
		foreach (RecipeInfo recipe in recipesByIdx.Values)
		{
			if (recipe.RECIPE_TYPE == recipeType && recipe.RESULT_IDX == resultIdx)
			{
				return recipe;
			}
		}
		return null;
	}

	// 재료(종류, 번호)를 쓰는 레시피들 : 그 장비로 올라갈 수 있는 것
	public List<RecipeInfo> B(string srcType, int srcIdx)
	{
		List<RecipeInfo> list = new List<RecipeInfo>();
		foreach (RecipeInfo recipe in recipesByIdx.Values)
		{
			foreach (RecipeSource source in recipe.Sources)
			{
				if (source.SRC_TYPE == srcType && source.SRC_IDX == srcIdx)
				{
					list.Add(recipe);
					break;
				}
			}
		}
		return list;
	}

	// 영웅이 그 슬롯에 낄 수 있는 장비들 (6 번 슬롯은 그 영웅의 전용 장비), 등급 순
	public List<Item> B(UnitInfo unit, int slotIdx)
	{
		List<Item> list = new List<Item>();
		foreach (Item item in globalData.GetItemAll())
		{
			if (item.SLOT != slotIdx)
			{
				continue;
			}
			// Slot 6 matches by hero; the other slots match by job type.
			if (slotIdx == 6 ? item.HERO_IDX == unit.HERO_IDX : item.JOB_TYPE == unit.JOB_TYPE)
			{
				list.Add(item);
			}
		}
		// Ties in RANK fall back to ITEM_IDX, so the order is the same on every call.
		list.Sort(delegate(Item a, Item b) { return a.RANK != b.RANK ? a.RANK.CompareTo(b.RANK) : a.ITEM_IDX.CompareTo(b.ITEM_IDX); });
		return list;
	}

	// 계정 레벨 (CHECK_TYPE LEVEL) 이 그 레벨이 되면 열리는 컨텐츠들
	public List<ContentOpenInfo> ghm(int level)
	{
		return OpenInfosAt("LEVEL", level);
	}

	// 그 스테이지 (CHECK_TYPE STAGE) 를 깨면 열리는 컨텐츠들
	public List<ContentOpenInfo> ghx(int stage)
	{
		return OpenInfosAt("STAGE", stage);
	}

	private List<ContentOpenInfo> OpenInfosAt(string checkType, int value)
	{
		List<ContentOpenInfo> list = new List<ContentOpenInfo>();
		foreach (ContentOpenInfo info in openInfos.Values)
		{
			if (info.CHECK_TYPE == checkType && info.LEVEL == value)
			{
				list.Add(info);
			}
		}
		// Sorted so the results come in IDX order regardless of dictionary order.
		list.Sort(delegate(ContentOpenInfo a, ContentOpenInfo b) { return a.IDX.CompareTo(b.IDX); });
		return list;
	}

	private List<RNB> inviteRewards;

	// 친구 초대 보상 표 ("resource/invite_reward_list"). 처음 부를 때 받기 시작하고, 받을 때까지는 빈 목록이다
	public List<RNB> getInviteRewardInfoList()
	{
		// The same list instance is returned before and after the reply and filled in place, so a
		// caller holding it sees rows appear later. If the request yields nothing, the list stays
		// empty and is not requested again.
		if (inviteRewards == null)
		{
			inviteRewards = new List<RNB>();
			QP request = QP.Resource("invite_reward_list");
			request.C<List<RNB>>(delegate(List<RNB> rewards)
			{
				if (rewards != null)
				{
					inviteRewards.AddRange(rewards);
				}
			}, null);
		}
		return inviteRewards;
	}

	// 훈련 슬롯 표 전부 (IDX 순)
	public List<LevelOpenInfo> ggm()
	{
		List<LevelOpenInfo> slots = new List<LevelOpenInfo>(globalData.GetTrainingList());
		slots.Sort(delegate(LevelOpenInfo a, LevelOpenInfo b) { return a.IDX.CompareTo(b.IDX); });
		return slots;
	}

	// 업적 idx 를 마친 뒤에 이어지는 업적들 (PRE_CONDITION_IDX 가 idx 인 것), 없으면 null
	public List<CMB> getNextAchievements(int achievementIdx)
	{
		// Returns null rather than an empty list when nothing follows, unlike ggv.
		List<CMB> next = null;
		foreach (CMB achievement in achievementsByIdx.Values)
		{
			if (achievement.PRE_CONDITION_IDX == achievementIdx)
			{
				if (next == null)
				{
					next = new List<CMB>();
				}
				next.Add(achievement);
			}
		}
		return next;
	}

	// 영웅 표의 모든 영웅
	public List<KNB> ggb()
	{
		return new List<KNB>(globalData.GetAllHero());
	}

	// 이 업적을 먼저 이뤄야 열리는 업적들
	public List<CMB> ggv(int achievementIdx)
	{
		// Uses the same match as getNextAchievements, but gives an empty list instead of null.
		List<CMB> list = new List<CMB>();
		foreach (CMB achievement in achievementsByIdx.Values)
		{
			if (achievement.PRE_CONDITION_IDX == achievementIdx)
			{
				list.Add(achievement);
			}
		}
		return list;
	}

	// 계정 레벨 보상 표 ("level_reward") 에서 그 레벨의 보상들
	public List<LevelRewardInfo> ggw(int level)
	{
		return globalData.GetLevelReward(level);
	}

	// 장신구 표의 모든 장신구
	public List<BMB> GetAccessoryList()
	{
		return new List<BMB>(globalData.GetAccessoryAll());
	}

	// 받아 둔 표 (이름은 받을 때의 것: "hero_list", "item_list"…) 를 JSON 텍스트로 돌려준다. 모르는 이름이면 null
	public string ghu(string tableName)
	{
		switch (tableName)
		{
		case "hero_list":
			// Returned as received; the other tables are rebuilt as JSON from the parsed objects.
			return heroListJson;
		case "recipe_list":
			return JsonMapper.ToJson(new List<RecipeInfo>(recipesByIdx.Values));
		case "market_product":
			return JsonMapper.ToJson(marketProducts);
		case "default_config":
			return JsonMapper.ToJson(cjf);
		case "item_list":
			return JsonMapper.ToJson(globalData.GetItemAll());
		case "accessory_list":
			return JsonMapper.ToJson(globalData.GetAccessoryAll());
		case "acc_effect_list":
			return JsonMapper.ToJson(new List<AMB>(accEffectsByIdx.Values));
		case "essence_list":
			return JsonMapper.ToJson(globalData.GetAllEssence());
		case "league_list":
			return JsonMapper.ToJson(new List<YNB>(leaguesByIdx.Values));
		case "summon_list":
			return JsonMapper.ToJson(new List<SummonInfo>(summonsBySeq.Values));
		case "training_slot":
			return JsonMapper.ToJson(globalData.GetTrainingList());
		case "level_open_list":
			return JsonMapper.ToJson(new List<ContentOpenInfo>(openInfos.Values));
		case "try_cnt":
			return JsonMapper.ToJson(globalData.GetTryCntList());
		case "help_desc":
			return JsonMapper.ToJson(globalData.GetHelps());
		case "achievement_list":
			return JsonMapper.ToJson(new List<CMB>(achievementsByIdx.Values));
		case "quest_list":
			return JsonMapper.ToJson(new List<QuestInfo>(questsByIdx.Values));
		case "vip":
			// VIP rows from all grades are flattened into one array.
			List<GradeValueInfo> values = new List<GradeValueInfo>();
			foreach (Dictionary<string, GradeValueInfo> grade in vipByGrade.Values)
			{
				values.AddRange(grade.Values);
			}
			return JsonMapper.ToJson(values);
		}
		return null;
	}

	// 영웅이 낄 수 있는 장신구 (등급이 영웅의 등급 이하) 가운데 레시피로 만들 수 있는 것들, 등급 순
	public List<BMB> getCraftListByUserAccessory(UnitInfo unit)
	{
		List<BMB> list = new List<BMB>();
		foreach (BMB accessory in globalData.GetAccessoryAll())
		{
			// gia scans every recipe for each accessory.
			if (accessory.GRADE <= unit.RANK && gia("ACCESSORY", accessory.ACCESSORY_IDX) != null)
			{
				list.Add(accessory);
			}
		}
		list.Sort(delegate(BMB a, BMB b) { return a.GRADE != b.GRADE ? a.GRADE.CompareTo(b.GRADE) : a.ACCESSORY_IDX.CompareTo(b.ACCESSORY_IDX); });
		return list;
	}

	// 드롭 표에서 아이템 (type, idx) 의 줄들: 없으면 빈 목록
	private static List<T> DropsOf<T>(Dictionary<string, List<T>> table, string type, int idx)
	{
		List<T> list;
		if (!table.TryGetValue(type + "_" + idx, out list))
		{
			// This new empty list is not stored in the table. A found key returns the table's own
			// list, so changes to that list change the table.
			list = new List<T>();
		}
		return list;
	}

	// 아이템이 떨어지는 스테이지들
	public List<CT.DropInfo> GetMapDrops(string type, int idx)
	{
		return DropsOf(mapDrops, type, idx);
	}

	// 아이템을 주는 보스 스테이지들
	public List<CT.StageBossDrop> GetBossDrops(string type, int idx)
	{
		return DropsOf(bossDrops, type, idx);
	}

	// 아이템을 뽑을 수 있는 상점 (뽑기): 없으면 모두 "N"
	public StoreFlags GetStoreDrops(string type, int idx)
	{
		StoreFlags flags;
		if (!storeDrops.TryGetValue(type + "_" + idx, out flags))
		{
			flags = new StoreFlags();
		}
		return flags;
	}

	// 아레나 (리그) 보상 뽑기권에서 나오는가
	public bool IsLeagueRewardDrop(string type, int idx)
	{
		return leagueRewardDrops.Contains(type + "_" + idx);
	}

	// 뽑기 종류 (SUMMON_TYPE) 의 정보, 없으면 null
	public SummonInfo SummonByType(string summonType)
	{
		foreach (SummonInfo summon in summonsBySeq.Values)
		{
			if (summon.SUMMON_TYPE == summonType)
			{
				return summon;
			}
		}
		return null;
	}

	// 등급에 이르는 누적 충전 보석 (vip_price), 없는 등급 (최고 등급 다음) 은 null
	public GemPriceInfo VipPrice(int vipGrade)
	{
		return globalData.GetVipPrice(vipGrade);
	}

	// 횟수 제한들 (try_cnt): VIP 혜택의 이름 (KEY_TYPE_KEY_IDX 가 vip 의 열쇠)
	public List<TryLimitInfo> TryLimits()
	{
		return new List<TryLimitInfo>(globalData.GetTryCntList());
	}

	// 전투 결과: 무한 던전의 처치 수 (KILL_CNT) 에 걸린 보상, 없으면 null
	public ONB GetInfiniteDungeonInfo(int killCnt)
	{
		return globalData.GetInfiniteReward(killCnt);
	}

	// 보스 보상 표 ("boss_reward"): 보상의 값 (REWARD_VALUE) 에 걸린 줄 (이름 TITLE), 없으면 null
	private List<BossRewardInfo> bossRewards = new List<BossRewardInfo>();

	public BossRewardInfo GetBossReward(int rewardValue)
	{
		// Returns the first matching row, or null if there is none.
		return bossRewards.Find(delegate(BossRewardInfo reward) { return reward.REWARD_VALUE == rewardValue; });
	}

	// 장비와 아이템 (items): 테마의 스테이지에서 떨어지는 아이템들 (드롭 표의 "ITEM_번호" 가운데 스테이지가 그 테마에 있는 것), 번호 순
	public List<Item> GetThemeDropItems(int theme)
	{
		List<Item> list = new List<Item>();
		foreach (KeyValuePair<string, List<CT.DropInfo>> drop in mapDrops)
		{
			Item item;
			int itemIdx;
			// "ITEM_1001" gives 1001 after the five-character prefix. Other key types, unparsable
			// numbers and items missing from the item table are skipped.
			if (!drop.Key.StartsWith("ITEM_") || !int.TryParse(drop.Key.Substring(5), out itemIdx) || (item = globalData.GetItem(itemIdx)) == null)
			{
				continue;
			}
			foreach (CT.DropInfo info in drop.Value)
			{
				StageInfo stage = MainDataManager.GetQuestManager().git(info.STAGE_SEQ);
				if (stage != null && stage.THEME == theme)
				{
					list.Add(item);
					// The break adds each item once, even if several of its stages are in the
					// theme.
					break;
				}
			}
		}
		list.Sort(delegate(Item a, Item b) { return a.ITEM_IDX.CompareTo(b.ITEM_IDX); });
		return list;
	}
}
