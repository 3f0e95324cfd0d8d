/*
 * Loads the theme and stage catalogues, sends the stage, raid, infinite-dungeon and reward
 * requests, and keeps the player's selections for the battle screens. B(Action) registers two
 * named loads with a KP loader. Their handlers fill the theme lists by type, the stage map and the
 * per-theme stage lists, so most lookups here need that load to have run first. Every server call
 * builds a QP request with an endpoint and parameters, then parses the JSON reply with LitJson.
 * Battle-end calls also send a SHA1 hex hash of a string built from the league manager's gdc()
 * value and get one follow-up attempt on a second endpoint. Waves, essence rewards and daily theme
 * states are cached in fields, and several plain fields hold the current selections.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using LitJson2;
using System.Linq;
using System.Security.Cryptography;
using GameCore;
using Util;
#region protocol 1
namespace A
{
public sealed class QY:FU{
	#region delegate 
	/// <summary>
	/// Callback shapes for the request methods below: start results, infinite start, battle end,
	/// reward lists, item lists and infinite-dungeon end.
	/// </summary>
	public delegate void TX(VLB result);
	public delegate void UX(MNB result);
	public delegate void VX(FLB result);
	public delegate void WX(List<RewardInfo> list);
	public delegate void XX(List<global::Item> list);
	public delegate void YX(KLB result);
	#endregion
	
	/// <summary>
	/// Only the stage-by-theme, flag and wave dictionaries exist after construction; the theme
	/// lists, stage map and daily state list stay null until the loaders' handlers run.
	/// </summary>
	public QY()
	{
		stagesByTheme = new Dictionary<string, List<StageInfo>>();
		flagMap = new Dictionary<string, bool>();
		waveCache = new Dictionary<int, List<List<global::UnitInfo>>>();
	}

	/// <summary>
	/// The final loader callback ignores its done flag, so onLoaded runs whatever value the loader
	/// reports.
	/// </summary>
	public void B(Action onLoaded)
	{
		KP loader = new KP();
		loader.C("themes_list",delegate(string json){this.OnThemesList(json);});
		loader.C("stage_list",delegate(string json){this.OnStageList(json);});
		loader.B(delegate(bool done){onLoaded();});
	}
	/// <summary>
	/// Each call rebuilds every theme list from scratch, including an empty daily state list, which
	/// makes the next daily on/off query go to the server. The type match is an exact,
	/// case-sensitive string compare, and a theme whose type matches none of the six strings is
	/// kept only in allThemes.
	/// </summary>
	private void OnThemesList(string json)
	{
		allThemes = JsonMapper.ToObject<List<ThemeInfo>>(json);
		stageThemes = new List<ThemeInfo>();
		eliteThemes = new List<ThemeInfo>();
		dailyThemes = new List<ThemeInfo>();
		infiniteThemes = new List<ThemeInfo>();
		bossThemes = new List<ThemeInfo>();
		dailyThemeStates = new List<StageClearInfo>();
		specialThemes = new List<ThemeInfo>();
		
		foreach(ThemeInfo theme in allThemes)
		{
			
			if(theme.THEME_TYPE == "STAGE")
				stageThemes.Add(theme);
			else if(theme.THEME_TYPE == "ELITE")
				eliteThemes.Add(theme);
			else if(theme.THEME_TYPE == "DAILY_DUNGEON")
				dailyThemes.Add(theme);
			else if(theme.THEME_TYPE == "BOSS_DUNGEON")
				bossThemes.Add(theme);
			else if(theme.THEME_TYPE == "INFINITE")
				infiniteThemes.Add(theme);
			
			else if(theme.THEME_TYPE == "SPECIAL")
				specialThemes.Add(theme);
			
		}
	}
	
	/// <summary>
	/// Returns the first special theme whose PRE_THEME equals the argument, or null when none
	/// matches.
	/// </summary>
	public ThemeInfo B(int preTheme)
	{
		foreach(ThemeInfo theme in specialThemes)
		{
			if(theme.PRE_THEME == preTheme)
				return theme;
		}
		return null;
	}
	
	/// <summary>
	/// A later entry with a repeated STAGE id replaces the earlier one in stageMap, but both stay
	/// in their theme's list. Theme lists are keyed by the theme number as a string, so theme 3 is
	/// stored under "3", the same key giv builds.
	/// </summary>
	private void OnStageList(string json)
	{
		stageMap = new Dictionary<int, StageInfo>();
		allStages = JsonMapper.ToObject<List<StageInfo>>(json);
		stagesByTheme = new Dictionary<string, List<StageInfo>>();
		foreach (var temp in allStages)
		{
			stageMap[temp.STAGE] = temp;
  			if(!stagesByTheme.ContainsKey(temp.THEME.ToString() + ""))
				stagesByTheme[temp.THEME.ToString() + ""] = new List<StageInfo>();
			stagesByTheme[temp.THEME.ToString() + ""].Add(temp);
		}
	}

	/// <summary>
	/// Linear search of allThemes that returns the first theme with that id, or null.
	/// </summary>
	public ThemeInfo C(int themeId)
	{
		foreach(ThemeInfo theme in allThemes)
		{
			if(theme.THEME == themeId)
				return theme;
		}
		return null;
	}

	/// <summary>
	/// Runs the same first-match search over allThemes as C(int).
	/// </summary>
	public ThemeInfo D(int themeId)
	{
		foreach(ThemeInfo theme in allThemes)
		{
			if(theme.THEME == themeId)
				return theme;
		}
		return null;
	}

	/// <summary>
	/// A reply with RESULT true and RESULT_CODE "LOCKED" returns early, so the callback is not
	/// called for it.
	/// </summary>
	private void RequestStartBattle(int theme, int stage, TX callback)
	{
		QP request = new QP("stage/start_battle");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B<string>(delegate(string response){VLB result = ParseResult(response);
			if(result.RESULT && result.RESULT_CODE == "LOCKED")
				return;
			callback(result);}, null);
	}
	/// <summary>
	/// Same request to a different endpoint; every parsed reply reaches the callback.
	/// </summary>
	private void RequestStartBattleAlt(int theme, int stage, TX callback)
	{
		QP request = new QP("stage/start_battle_");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B<string>(delegate(string response){callback(ParseResult(response));}, null);
	}

	/// <summary>
	/// No failure handler is passed, as in the other start requests.
	/// </summary>
	public void B(int theme, int stage, UX callback)
	{
		QP request = new QP("stage/start_infinite_battle");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B<string>(delegate(string response){callback(ParseInfiniteStart(response));}, null);
	}
	
	MNB ParseInfiniteStart(string json)
	{
		MNB result = JsonMapper.ToObject<MNB>(json);
		
		return result;
	}
	VLB ParseResult(string json)
	{
		VLB result = JsonMapper.ToObject<VLB>(json);
		
		return result;
	}
	
	private void RequestEndBattle(int theme, int stage, int grade, VX callback)
	{		
		QP request = new QP("stage/end_battle");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B("grade", grade);
		request.B<string>(delegate(string response){callback(ParseBattleEnd(response));}, null);
	}
	
	/// <summary>
	/// battle_id2 is the SHA1 of the UTF-8 text "SQ" + grade + gdc(), written as hex; for grade 3
	/// and a gdc() of "abc" the hashed text is "SQ3abc". The raw gdc() value goes out as battle_id.
	/// On success the callback runs at once, and after a 2 second delay the equip manager runs M()
	/// and B(G). On failure the reply is logged and the same arguments go to RetryStageVictory.
	/// </summary>
	private void RequestStageVictory(int theme, int stage, int grade, int aliveCount, int clearTime, string ct, VX callback)
	{		
		string battleHash;
		using (SHA1 sha = SHA1.Create())
		{
			byte[] hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes("SQ" + grade + global::MainDataManager.GetLeagueManager().gdc()));
			battleHash = GameExtensions.ToHex(hash);
		}
		
		QP request = new QP("battle/stage_victory");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B("alive_myunit_cnt", aliveCount);
		request.B("clear_time", clearTime);
		request.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
		request.C("battle_id2", battleHash);
		request.C("ct", ct);
		request.B("grade", grade);
		request.C("bsd",HK.B(global::BattleScript.instance.Q()));
		request.B<string> (delegate(string response){GameExtensions.InvokeDelayed(global::MainDataManager.instance, delegate {global::MainDataManager.GetEquipCharManager().M();global::MainDataManager.GetEquipCharManager().B(MEB.VBB.G);}, 2f);
			callback(ParseBattleEnd(response));},delegate(string response){GameLog.Print(response);this.RetryStageVictory(theme,stage,grade,aliveCount,clearTime,ct,callback);});
	}
	/// <summary>
	/// Rebuilds the hash and body and posts to the second endpoint. B(G) runs immediately here, and
	/// only M() is delayed. Both the success and failure handlers parse the reply and call the
	/// callback, so no third attempt is made.
	/// </summary>
	private void RetryStageVictory(int theme, int stage, int grade, int aliveCount, int clearTime, string ct, VX callback)
	{		
		string battleHash;
		using (SHA1 sha = SHA1.Create())
		{
			byte[] hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes("SQ" + grade + global::MainDataManager.GetLeagueManager().gdc()));
			battleHash = GameExtensions.ToHex(hash);
		}
		QP request = new QP("battle/stage_victory2");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B("alive_myunit_cnt", aliveCount);
		request.B("clear_time", clearTime);
		request.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
		request.C("battle_id2", battleHash);
		request.C("ct", ct);
		request.B("grade", grade);
		request.C("bsd",HK.B(global::BattleScript.instance.Q()));
		request.B<string> (delegate(string response){
			GameExtensions.InvokeDelayed(global::MainDataManager.instance, delegate {global::MainDataManager.GetEquipCharManager().M();}, 2f);
			global::MainDataManager.GetEquipCharManager().B(MEB.VBB.G);callback(ParseBattleEnd(response));},delegate(string response){
			GameExtensions.InvokeDelayed(global::MainDataManager.instance, delegate {global::MainDataManager.GetEquipCharManager().M();}, 2f);
			global::MainDataManager.GetEquipCharManager().B(MEB.VBB.G);callback(ParseBattleEnd(response));});
	}
	
	
	/// <summary>
	/// use_gem is sent as "Y" or "N". After refreshing D, C and G, the main reward and every bonus
	/// are scanned. Each of HERO, ITEM and ACCESSORY then triggers at most one battle-manager
	/// refresh, even if several rewards share a type. The callback gets the raid result right after
	/// those refreshes are started; their callbacks are empty, so nothing waits for them.
	/// </summary>
	public void B(int stage, bool useGem, Action<GLB> callback)
	{
		QP request = new QP("battle/raid_stage");
		request.B("stage", stage);
		request.C("use_gem", useGem?"Y":"N");
		request.B<string> (delegate(string response) {GLB raid = JsonMapper.ToObject<GLB> (response);global::MainDataManager.GetEquipCharManager().B(MEB.VBB.D);global::MainDataManager.GetEquipCharManager().B(MEB.VBB.C);global::MainDataManager.GetEquipCharManager().B(MEB.VBB.G);
			bool hasHero = false;
			bool hasItem = false;
			bool hasAccessory = false;
			if(raid.STAGE_REWARD.REWARD_TYPE == "HERO")
				hasHero = true;
			if(raid.STAGE_REWARD.REWARD_TYPE == "ITEM")
				hasItem = true;
			if(raid.STAGE_REWARD.REWARD_TYPE == "ACCESSORY")
				hasAccessory = true;
			foreach(MLB bonus in raid.RAID_BONUS_LIST)
			{
				if(bonus.REWARD_TYPE == "HERO")
					hasHero = true;
				if(bonus.REWARD_TYPE == "ITEM")
					hasItem = true;
				if(bonus.REWARD_TYPE == "ACCESSORY")
					hasAccessory = true;
			}
			if(hasHero)
				global::MainDataManager.GetBattleManager().B(delegate(VLB refreshed) {});
			if(hasItem)
				global::MainDataManager.GetBattleManager().C(delegate(VLB refreshed) {});
			if(hasAccessory)
				global::MainDataManager.GetBattleManager().D(delegate(VLB refreshed) {});
			callback(raid);
	}, null);

	}
	/// <summary>
	/// A reply flagged IS_REFRESH_TRY_CNT also refreshes H; Z() runs for every parsed reply.
	/// </summary>
	private FLB ParseBattleEnd(string json)
	{
		FLB result = JsonMapper.ToObject<FLB>(json);
		
		if(result.IS_REFRESH_TRY_CNT)
		{
			global::MainDataManager.GetEquipCharManager().B(MEB.VBB.H);
		}
		
		global::MainDataManager.GetEquipCharManager().Z();
		
		return result;
	}

	/// <summary>
	/// The hashed text adds "_" and the kill count after the grade, so grade 2, 15 kills and a
	/// gdc() of "x" give "SQ2_15x". Both alpha and bsd come from BattleScript's Q() through HK. On
	/// success the battle manager's B refresh and equip B(G) run before the callback. On failure
	/// the reply is logged and C makes one more attempt.
	/// </summary>
	public void B(int theme, int stage, int grade, int clearTime, int killCount, YX callback)
	{		
		string battleHash;
		using (SHA1 sha = SHA1.Create())
		{
			byte[] hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes("SQ" + grade + "_" + killCount + global::MainDataManager.GetLeagueManager().gdc()));
			battleHash = GameExtensions.ToHex(hash);
		}
		
		QP request = new QP("battle/end_dungeon_infinite");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B("grade", grade);
		request.B("clear_time", clearTime);
		request.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
		request.C("battle_id2", battleHash);
		request.B("alpha", HK.ftw(global::BattleScript.instance.Q()));
		request.C("bsd",HK.B(global::BattleScript.instance.Q()));
		request.B<string> (delegate(string response){global::MainDataManager.GetBattleManager().B(delegate(VLB refreshed) {});global::MainDataManager.GetEquipCharManager().B(MEB.VBB.G);callback(this.gip(response));}, delegate(string response){GameLog.Print(response);this.C(theme,stage,grade,clearTime,killCount,callback);});
	}
	
	/// <summary>
	/// Both handlers run the same refresh, equip B(G) and gip steps, so this attempt ends the chain
	/// whatever the server answers.
	/// </summary>
	public void C(int theme, int stage, int grade, int clearTime, int killCount, YX callback)
	{		
		string battleHash;
		using (SHA1 sha = SHA1.Create())
		{
			byte[] hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes("SQ" + grade + "_" + killCount + global::MainDataManager.GetLeagueManager().gdc()));
			battleHash = GameExtensions.ToHex(hash);
		}
		
		QP request = new QP("battle/end_dungeon_infinite2");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B("grade", grade);
		request.B("clear_time", clearTime);
		request.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
		request.C("battle_id2", battleHash);
		request.B("alpha", HK.ftw(global::BattleScript.instance.Q()));
		request.C("bsd", HK.B(global::BattleScript.instance.Q()));
		request.B<string> (delegate(string response){global::MainDataManager.GetBattleManager().B(delegate(VLB refreshed) {});global::MainDataManager.GetEquipCharManager().B(MEB.VBB.G);callback(this.gip(response));}, delegate(string response){global::MainDataManager.GetBattleManager().B(delegate(VLB refreshed) {});global::MainDataManager.GetEquipCharManager().B(MEB.VBB.G);callback(this.gip(response));});
	}

	/// <summary>
	/// G(string.Empty) is called on the league manager before parsing. RESET_AT and MAX_KILL are
	/// then copied into the object returned by gms(), so the shared infinite-dungeon state shows
	/// this result; gms() must return an object here.
	/// </summary>
	public KLB gip(string json)
	{
		global::MainDataManager.GetLeagueManager().G(string.Empty);
		KLB result = JsonMapper.ToObject<KLB>(json);
		
		MNB infinite = global::MainDataManager.GetEquipCharManager().gms();
		infinite.RESET_AT = result.RESET_AT;
		infinite.MAX_KILL = result.MAX_KILL;
		
		return result;
	}

	
	/// <summary>
	/// This hash covers only "SQ" + gdc(), without grade or wave. Success calls back directly, and
	/// failure logs the reply and retries once.
	/// </summary>
	private void RequestStageDefeat(int theme, int stage, int wave, int clearTime, string ct, VX callback)
	{		
		string battleHash;
		using (SHA1 sha = SHA1.Create())
		{
			byte[] hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes("SQ" + global::MainDataManager.GetLeagueManager().gdc()));
			battleHash = GameExtensions.ToHex(hash);
		}
		
		QP request = new QP("battle/stage_defeat");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B("wave", wave);
		request.B("clear_time", clearTime);
		request.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
		request.C("battle_id2", battleHash);
		request.C("ct", ct);
		request.C("bsd",HK.B(global::BattleScript.instance.Q()));
		request.B<string> (delegate(string response){callback(this.ParseBattleEnd(response));}, delegate(string response){GameLog.Print(response);this.RetryStageDefeat(theme,stage,wave,clearTime,ct,callback);});
	}
	/// <summary>
	/// Both handlers schedule M() after 2 seconds and then call back with the parsed reply, so
	/// there is no further retry.
	/// </summary>
	private void RetryStageDefeat(int theme, int stage, int wave, int clearTime, string ct, VX callback)
	{		
		string battleHash;
		using (SHA1 sha = SHA1.Create())
		{
			byte[] hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes("SQ" + global::MainDataManager.GetLeagueManager().gdc()));
			battleHash = GameExtensions.ToHex(hash);
		}
		
		QP request = new QP("battle/stage_defeat2");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B("wave", wave);
		request.B("clear_time", clearTime);
		request.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
		request.C("battle_id2", battleHash);
		request.C("ct", ct);
		request.C("bsd", HK.B(global::BattleScript.instance.Q()));
		request.B<string> (delegate(string response){GameExtensions.InvokeDelayed(global::MainDataManager.instance, delegate {global::MainDataManager.GetEquipCharManager().M();}, 2f);callback(this.ParseBattleEnd(response));}, delegate(string response){GameExtensions.InvokeDelayed(global::MainDataManager.instance, delegate {global::MainDataManager.GetEquipCharManager().M();}, 2f);callback(this.ParseBattleEnd(response));});
	}

	/// <summary>
	/// Only the presence of the key counts, written as a string (5 becomes "5"); the stored bool is
	/// never read.
	/// </summary>
	public bool gis(int key)
	{
		if(flagMap.ContainsKey(key + ""))
			return true;
		
		return false;
	}

	/// <summary>
	/// Looks up by stage id alone; the theme argument is not used. It needs stageMap, which exists
	/// only after the stage list has loaded.
	/// </summary>
	public StageInfo B(int theme, int stage)
	{
		if(stageMap.ContainsKey(stage))
			return stageMap[stage];
		return null;
	}
	/// <summary>
	/// Passes 0 as the theme, which the lookup ignores anyway.
	/// </summary>
	public StageInfo git(int stage)
	{
		return B(0, stage);
	}

	/// <summary>
	/// These public wrappers forward unchanged to the private request methods above.
	/// </summary>
	public void D(int theme, int stage, TX callback)
	{
		RequestStartBattle(theme, stage, callback);
	}
	public void E(int theme, int stage ,TX callback)
	{
		RequestStartBattleAlt(theme, stage, callback);
	}

	public void C(int theme, int stage, int grade, VX callback)
	{
		RequestEndBattle(theme, stage, grade, callback);
	}

	public void D(int theme, int stage, int grade, int aliveCount, int clearTime, string ct, VX callback)
	{
		RequestStageVictory(theme, stage, grade, aliveCount, clearTime, ct, callback);
	}

	public void D(int theme, int stage, int wave, int clearTime, string ct, VX callback)
	{
		RequestStageDefeat(theme, stage, wave, clearTime, ct, callback);
	}

	/// <summary>
	/// These getters return the stored lists themselves, so changes made by a caller show up here;
	/// they are null until the theme list has loaded.
	/// </summary>
	public List<ThemeInfo> B()
	{
		return stageThemes;
	}

	public List<ThemeInfo> C()
	{
		return eliteThemes;
	}

	public List<ThemeInfo> D()
	{
		return dailyThemes;
	}

	public List<ThemeInfo> E()
	{
		return infiniteThemes;
	}

	public List<ThemeInfo> G()
	{
		return bossThemes;
	}

	public void giu(int theme)
	{
	}

	/// <summary>
	/// Returns null rather than an empty list when no stage has that theme.
	/// </summary>
	public List<StageInfo> giv(int theme)
	{
		if (stagesByTheme.ContainsKey(theme + ""))
			return stagesByTheme[theme + ""];
		return null;
	}

	/// <summary>
	/// A cached stage calls back synchronously. Otherwise units are grouped into waves by runs of
	/// equal TEAM_TYPE in reply order, so types A, A, B, A give waves [A, A], [B], [A]. An empty
	/// reply leaves the wave list holding one null entry. The result is cached before the callback,
	/// and two calls for the same stage before the reply arrives both go to the server.
	/// </summary>
	public void B(int stage, Action<List<List<global::UnitInfo>>> callback)
	{
		if(waveCache.ContainsKey(stage))
		{
			
			callback(waveCache[stage]);
			return;
		}
		
		QP request = new QP("stage/get_stage_wave");
		request.B("stage", stage);
		request.B<string>(delegate(string response){
			
			
			List<global::UnitInfo> units = JsonMapper.ToObject<List<global::UnitInfo>>(response);
			List<List<global::UnitInfo>> waves = new List<List<global::UnitInfo>>();
			List<global::UnitInfo> currentWave = null;
			string currentTeam = string.Empty;
			
			foreach (global::UnitInfo unit in units)
			{
				
				string team = unit.TEAM_TYPE;
				if (!currentTeam.Equals(team))
				{
					currentTeam = team;
					
					if (currentWave != null)
						waves.Add(currentWave);
					
					currentWave = new List<global::UnitInfo>();
				}
				currentWave.Add(unit);
			}
			waves.Add(currentWave);
			
			waveCache[stage] = waves;
			
			callback(waves);
		}, null);
	}

	/// <summary>
	/// Rebuilds the last battle's stage from the stage and theme ids kept in PlayerPrefs.
	/// </summary>
	public StageInfo gjb()
	{
		int stage = PlayerPrefsUtil.GetInt("BATTLE_STAGE");
		int theme = PlayerPrefsUtil.GetInt("BATTLE_THEME");
		return B(theme, stage);
	}

	public int giy()
	{
		return PlayerPrefsUtil.GetInt("BATTLE_STAGE");
	}

	private List<RewardInfo> ParseRewardList(string json)
	{
		List<RewardInfo> rewards = JsonMapper.ToObject<List<RewardInfo>>(json);
		
		return rewards;
	}

	/// <summary>
	/// Boss rewards are fetched every time and not cached.
	/// </summary>
	public void B(int theme, int stage, WX callback)
	{
		QP request = new QP("stage/load_boss_reward");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B<string>(delegate(string response){callback(ParseBossReward(response));}, null);
	}

	private List<RewardInfo> ParseBossReward(string json)
	{
		List<RewardInfo> rewards = JsonMapper.ToObject<List<RewardInfo>>(json);
		
		return rewards;
	}

	
	/// <summary>
	/// The cache is created on first use. A hit calls back synchronously, and a miss stores the
	/// parsed list in CacheEssenceReward before the callback runs.
	/// </summary>
	public void B(int stage, WX callback)
	{
		if(essenceRewardCache == null)
			essenceRewardCache = new Dictionary<int, List<RewardInfo>>();
		
		if(essenceRewardCache.ContainsKey(stage))
		{
			callback(essenceRewardCache[stage]);
		}
		else
		{
			QP request = new QP("stage/load_stage_essence_hero_reward");
			request.B("stage", stage);
			request.B<string>(delegate(string response){callback(CacheEssenceReward(stage, response));}, null);
		}
	}
	private List<RewardInfo> CacheEssenceReward(int stage, string json)
	{
		 List<RewardInfo> rewards = JsonMapper.ToObject<List<RewardInfo>>(json);
		
		
		essenceRewardCache[stage] = rewards;
		
		return rewards;
	}

	/// <summary>
	/// Item rewards for a theme are fetched every time and not cached.
	/// </summary>
	public void B(int theme, XX callback)
	{
		RequestThemeItemReward (theme, callback);
	}
	private void RequestThemeItemReward(int theme, XX callback)
	{
		QP request = new QP("stage/load_theme_item_reward");
		request.B("theme", theme);
		request.B<string>(delegate(string response){callback(ParseItemList(response));}, null);
	}

	private List<global::Item> ParseItemList(string json)
	{
		List<global::Item> items = JsonMapper.ToObject<List<global::Item>>(json);
		
		return items;
	}

	/// <summary>
	/// Value stored by gix and returned by gjc; nothing else here reads it.
	/// </summary>
	private int selectedValue;

	public void gix(int value)
	{
		selectedValue = value;
	}

	public int gjc()
	{
		return selectedValue;
	}
	
	private ThemeInfo selectedTheme;
	
	public void B(ThemeInfo theme)
	{
		selectedTheme = theme;
	}
	
	public ThemeInfo giz()
	{
		return selectedTheme;
	}
	
	/// <summary>
	/// Set by B(StageInfo) and read by gjg; kept apart from selectedStage, which C(StageInfo) and
	/// gjf use.
	/// </summary>
	private StageInfo currentStage;

	public void B(StageInfo stage)
	{
		currentStage = stage;
	}
	
	private StageInfo selectedStage;

	public void C(StageInfo stage)
	{
		selectedStage = stage;
	}
	
	public StageInfo gjf()
	{
		return selectedStage;
	}
    
    /// <summary>
    /// Set by C(ThemeInfo) and read by gjd and getSelectThemeIdx.
    /// </summary>
    private ThemeInfo savedTheme;

	public void C(ThemeInfo theme)
	{
		savedTheme = theme;
	}

	// 지금의 테마를 theme 으로 바꾸고 done 을 부른다
	public void Set_MyTheme(int theme, Action<VLB> done)
	{
		// The inner C(int) turns the id into a ThemeInfo, which is null if the id is unknown, and
		// the outer C(ThemeInfo) stores it. No request is sent, and done gets RESULT true even
		// when the lookup found nothing.
		C(C(theme));
		VLB result = new VLB();
		result.RESULT = true;
		done(result);
	}

    
    public ThemeInfo gjd()
	{
		return savedTheme;
	}
	
	/// <summary>
	/// Starts false; set by B(bool) and read by gja.
	/// </summary>
	private bool battleFlag = false;

	public void B(bool value)
	{
		battleFlag = value;
	}
	
	public bool gja()
	{
		return battleFlag;
	}

	public StageInfo gjg()
	{
		return currentStage;
	}
	
	/// <summary>
	/// Starts true; set by C(bool) and read by gje.
	/// </summary>
	private bool enabledFlag = true;

	public void C(bool value)
	{
		enabledFlag = value;
	}
	
	public bool gje()
	{
		return enabledFlag;
	}
	
	/// <summary>
	/// The reply is parsed into a VLB by the request itself and handed straight to the caller's
	/// callback.
	/// </summary>
	public void B(string type, Action<VLB> callback)
	{
		QP request = new QP("stage/check_event");
		request.C("type", type);
		request.C<VLB>(callback, null);
	}
	
	/// <summary>
	/// The cached list is reused unless it is empty or one entry with a non-empty RESET_TYPE has no
	/// reset info, or has remaining time below zero, for example -5 seconds. That first expired
	/// entry calls the equip manager's J() once and stops the scan. A refetch replaces the cached
	/// list before the callback, and a reuse calls back synchronously. dailyThemeStates must
	/// already have been created by the theme load.
	/// </summary>
	public void B(Action<List<StageClearInfo>> callback)
	{
		bool needsReload = false;
		foreach (StageClearInfo state in dailyThemeStates)
		{
			if (string.IsNullOrEmpty(state.RESET_TYPE))
				continue;
 
			ResetTimeInfo reset = global::MainDataManager.GetEquipCharManager().gnb(state.RESET_TYPE);
			if (reset == null || reset.GetRemainingTime().TotalSeconds < 0.0)
			{
				global::MainDataManager.GetEquipCharManager().J();
				needsReload = true;
				break;
			}
		}
		
		if(dailyThemeStates.Count <= 0 || needsReload)
		{
			
			QP request = new QP("theme/daily_theme_onoff");
			request.C(delegate(List<StageClearInfo> states){ dailyThemeStates = states;
				
				callback(dailyThemeStates);}, null);
		}
		else
			callback(dailyThemeStates);
	}
	
	/// <summary>
	/// The reply is parsed as a UserStageInfo and passed on without being stored here.
	/// </summary>
	public void B(int stage, Action<UserStageInfo> callback)
	{
		QP request = new QP("stage/reset_elite_stage");
		request.B("stage", stage);
		request.C<UserStageInfo>(callback, null);
	}
	
	/// <summary>
	/// Stage id to stage; replaced whole on each stage-list load.
	/// </summary>
	private Dictionary<int , StageInfo> stageMap;
	
	private Dictionary<string , bool> flagMap;
	
	private Dictionary<string, List<StageInfo>> stagesByTheme;
	
	/// <summary>
	/// Stage id to waves, filled by the wave request and never cleared here.
	/// </summary>
	private Dictionary<int, List<List<global::UnitInfo>>> waveCache;
	
	private List<ThemeInfo> stageThemes;
	
	private List<ThemeInfo> eliteThemes;
	
	private List<ThemeInfo> dailyThemes;
	
	private List<ThemeInfo> infiniteThemes;
	
	private List<ThemeInfo> bossThemes;
	
	/// <summary>
	/// Daily theme on/off states; emptied on each theme load and refilled from
	/// theme/daily_theme_onoff.
	/// </summary>
	private List<StageClearInfo> dailyThemeStates;
	
	private List<ThemeInfo> specialThemes;
	
	private List<ThemeInfo> allThemes;
	
    private List<StageInfo> allStages;
	
	private Dictionary<int, List<RewardInfo>> essenceRewardCache;

	// 인게임에서 골라 둔 테마 (C(ThemeInfo) 로 보관한 것) 의 번호, 없으면 0
	public int getSelectThemeIdx()
	{
		ThemeInfo theme = gjd();
		return theme == null ? 0 : theme.THEME;
	}

	// 방금 전투한 스테이지 (gjb) 의 테마, 없으면 null
	public ThemeInfo getRecentClearStageTheme()
	{
		StageInfo stage = gjb();
		// C can still return null when the stage's theme id is not in allThemes.
		return stage == null ? null : C(stage.THEME);
	}
}
}
#endregion
