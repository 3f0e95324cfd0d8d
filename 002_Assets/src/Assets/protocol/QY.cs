using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using LitJson2;
using System.Linq;
using System.Security.Cryptography;
#region protocol 1
namespace A
{
public sealed class QY:FU{
	#region delegate 
	public delegate void TX(VLB result);
	public delegate void UX(MNB result);
	public delegate void VX(FLB result);
	public delegate void WX(List<VOB> list);
	public delegate void XX(List<global::Item> list);
	public delegate void YX(KLB result);
	#endregion
	
	public QY()
	{
		stagesByTheme = new Dictionary<string, List<XOB>>();
		flagMap = new Dictionary<string, bool>();
		waveCache = new Dictionary<int, List<List<global::UnitInfo>>>();
	}

	public void B(Action onLoaded)
	{
		KP loader = new KP();
		loader.C("themes_list",delegate(string json){this.OnThemesList(json);});
		loader.C("stage_list",delegate(string json){this.OnStageList(json);});
		loader.B(delegate(bool done){onLoaded();});
	}
	private void OnThemesList(string json)
	{
		allThemes = JsonMapper.ToObject<List<GPB>>(json);
		stageThemes = new List<GPB>();
		eliteThemes = new List<GPB>();
		dailyThemes = new List<GPB>();
		infiniteThemes = new List<GPB>();
		bossThemes = new List<GPB>();
		dailyThemeStates = new List<XPB>();
		specialThemes = new List<GPB>();
		
		foreach(GPB theme in allThemes)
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
	
	public GPB B(int preTheme)
	{
		foreach(GPB theme in specialThemes)
		{
			if(theme.PRE_THEME == preTheme)
				return theme;
		}
		return null;
	}
	
	private void OnStageList(string json)
	{
		stageMap = new Dictionary<int, XOB>();
		allStages = JsonMapper.ToObject<List<XOB>>(json);
		stagesByTheme = new Dictionary<string, List<XOB>>();
		foreach (var temp in allStages)
		{
			stageMap[temp.STAGE] = temp;
  			if(!stagesByTheme.ContainsKey(temp.THEME.ToString() + ""))
				stagesByTheme[temp.THEME.ToString() + ""] = new List<XOB>();
			stagesByTheme[temp.THEME.ToString() + ""].Add(temp);
		}
	}

	public GPB C(int themeId)
	{
		foreach(GPB theme in allThemes)
		{
			if(theme.THEME == themeId)
				return theme;
		}
		return null;
	}

	public GPB D(int themeId)
	{
		foreach(GPB theme in allThemes)
		{
			if(theme.THEME == themeId)
				return theme;
		}
		return null;
	}

	private void RequestStartBattle(int theme, int stage, TX callback)
	{
		QP request = new QP("stage/start_battle");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B(delegate(string response){VLB result = ParseResult(response);
			if(result.RESULT && result.RESULT_CODE == "LOCKED")
				return;
			callback(result);}, null);
	}
	private void RequestStartBattleAlt(int theme, int stage, TX callback)
	{
		QP request = new QP("stage/start_battle_");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B(delegate(string response){callback(ParseResult(response));}, null);
	}

	public void B(int theme, int stage, UX callback)
	{
		QP request = new QP("stage/start_infinite_battle");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B(delegate(string response){callback(ParseInfiniteStart(response));}, null);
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
		request.B(delegate(string response){callback(ParseBattleEnd(response));}, null);
	}
	
	private void RequestStageVictory(int theme, int stage, int grade, int aliveCount, int clearTime, string ct, VX callback)
	{		
		string battleHash;
		using (SHA1 sha = SHA1.Create())
		{
			byte[] hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes("SQ" + grade + global::MainDataManager.gfj().gdc()));
			battleHash = EFB.G(hash);
		}
		
		QP request = new QP("battle/stage_victory");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B("alive_myunit_cnt", aliveCount);
		request.B("clear_time", clearTime);
		request.C("battle_id", global::MainDataManager.gfj().gdc());
		request.C("battle_id2", battleHash);
		request.C("ct", ct);
		request.B("grade", grade);
		request.C("bsd",HK.B(global::BattleScript.instance.Q()));
		request.B<string> (delegate(string response){EFB.B(global::MainDataManager.instance, delegate {global::MainDataManager.gff().M();global::MainDataManager.gff().B(MEB.VBB.G);}, 2f);
			callback(ParseBattleEnd(response));},delegate(string response){TO.C(response);this.RetryStageVictory(theme,stage,grade,aliveCount,clearTime,ct,callback);});
	}
	private void RetryStageVictory(int theme, int stage, int grade, int aliveCount, int clearTime, string ct, VX callback)
	{		
		string battleHash;
		using (SHA1 sha = SHA1.Create())
		{
			byte[] hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes("SQ" + grade + global::MainDataManager.gfj().gdc()));
			battleHash = EFB.G(hash);
		}
		QP request = new QP("battle/stage_victory2");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B("alive_myunit_cnt", aliveCount);
		request.B("clear_time", clearTime);
		request.C("battle_id", global::MainDataManager.gfj().gdc());
		request.C("battle_id2", battleHash);
		request.C("ct", ct);
		request.B("grade", grade);
		request.C("bsd",HK.B(global::BattleScript.instance.Q()));
		request.B<string> (delegate(string response){
			EFB.B(global::MainDataManager.instance, delegate {global::MainDataManager.gff().M();}, 2f);
			global::MainDataManager.gff().B(MEB.VBB.G);callback(ParseBattleEnd(response));},delegate(string response){
			EFB.B(global::MainDataManager.instance, delegate {global::MainDataManager.gff().M();}, 2f);
			global::MainDataManager.gff().B(MEB.VBB.G);callback(ParseBattleEnd(response));});
	}
	
	
	public void B(int stage, bool useGem, Action<GLB> callback)
	{
		QP request = new QP("battle/raid_stage");
		request.B("stage", stage);
		request.C("use_gem", useGem?"Y":"N");
		request.B<string> (delegate(string response) {GLB raid = JsonMapper.ToObject<GLB> (response);global::MainDataManager.gff().B(MEB.VBB.D);global::MainDataManager.gff().B(MEB.VBB.C);global::MainDataManager.gff().B(MEB.VBB.G);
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
				global::MainDataManager.gfg().B(delegate(VLB refreshed) {});
			if(hasItem)
				global::MainDataManager.gfg().C(delegate(VLB refreshed) {});
			if(hasAccessory)
				global::MainDataManager.gfg().D(delegate(VLB refreshed) {});
			callback(raid);
	}, null);

	}
	private FLB ParseBattleEnd(string json)
	{
		FLB result = JsonMapper.ToObject<FLB>(json);
		
		if(result.IS_REFRESH_TRY_CNT)
		{
			global::MainDataManager.gff().B(MEB.VBB.H);
		}
		
		global::MainDataManager.gff().Z();
		
		return result;
	}

	public void B(int theme, int stage, int grade, int clearTime, int killCount, YX callback)
	{		
		string battleHash;
		using (SHA1 sha = SHA1.Create())
		{
			byte[] hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes("SQ" + grade + "_" + killCount + global::MainDataManager.gfj().gdc()));
			battleHash = EFB.G(hash);
		}
		
		QP request = new QP("battle/end_dungeon_infinite");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B("grade", grade);
		request.B("clear_time", clearTime);
		request.C("battle_id", global::MainDataManager.gfj().gdc());
		request.C("battle_id2", battleHash);
		request.B("alpha", HK.ftw(global::BattleScript.instance.Q()));
		request.C("bsd",HK.B(global::BattleScript.instance.Q()));
		request.B<string> (delegate(string response){global::MainDataManager.gfg().B(delegate(VLB refreshed) {});global::MainDataManager.gff().B(MEB.VBB.G);callback(this.gip(response));}, delegate(string response){TO.C(response);this.C(theme,stage,grade,clearTime,killCount,callback);});
	}
	
	public void C(int theme, int stage, int grade, int clearTime, int killCount, YX callback)
	{		
		string battleHash;
		using (SHA1 sha = SHA1.Create())
		{
			byte[] hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes("SQ" + grade + "_" + killCount + global::MainDataManager.gfj().gdc()));
			battleHash = EFB.G(hash);
		}
		
		QP request = new QP("battle/end_dungeon_infinite2");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B("grade", grade);
		request.B("clear_time", clearTime);
		request.C("battle_id", global::MainDataManager.gfj().gdc());
		request.C("battle_id2", battleHash);
		request.B("alpha", HK.ftw(global::BattleScript.instance.Q()));
		request.C("bsd", HK.B(global::BattleScript.instance.Q()));
		request.B<string> (delegate(string response){global::MainDataManager.gfg().B(delegate(VLB refreshed) {});global::MainDataManager.gff().B(MEB.VBB.G);callback(this.gip(response));}, delegate(string response){global::MainDataManager.gfg().B(delegate(VLB refreshed) {});global::MainDataManager.gff().B(MEB.VBB.G);callback(this.gip(response));});
	}

	public KLB gip(string json)
	{
		global::MainDataManager.gfj().G(string.Empty);
		KLB result = JsonMapper.ToObject<KLB>(json);
		
		MNB infinite = global::MainDataManager.gff().gms();
		infinite.RESET_AT = result.RESET_AT;
		infinite.MAX_KILL = result.MAX_KILL;
		
		return result;
	}

	
	private void RequestStageDefeat(int theme, int stage, int wave, int clearTime, string ct, VX callback)
	{		
		string battleHash;
		using (SHA1 sha = SHA1.Create())
		{
			byte[] hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes("SQ" + global::MainDataManager.gfj().gdc()));
			battleHash = EFB.G(hash);
		}
		
		QP request = new QP("battle/stage_defeat");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B("wave", wave);
		request.B("clear_time", clearTime);
		request.C("battle_id", global::MainDataManager.gfj().gdc());
		request.C("battle_id2", battleHash);
		request.C("ct", ct);
		request.C("bsd",HK.B(global::BattleScript.instance.Q()));
		request.B<string> (delegate(string response){callback(this.ParseBattleEnd(response));}, delegate(string response){TO.C(response);this.RetryStageDefeat(theme,stage,wave,clearTime,ct,callback);});
	}
	private void RetryStageDefeat(int theme, int stage, int wave, int clearTime, string ct, VX callback)
	{		
		string battleHash;
		using (SHA1 sha = SHA1.Create())
		{
			byte[] hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes("SQ" + global::MainDataManager.gfj().gdc()));
			battleHash = EFB.G(hash);
		}
		
		QP request = new QP("battle/stage_defeat2");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B("wave", wave);
		request.B("clear_time", clearTime);
		request.C("battle_id", global::MainDataManager.gfj().gdc());
		request.C("battle_id2", battleHash);
		request.C("ct", ct);
		request.C("bsd", HK.B(global::BattleScript.instance.Q()));
		request.B<string> (delegate(string response){EFB.B(global::MainDataManager.instance, delegate {global::MainDataManager.gff().M();}, 2f);callback(this.ParseBattleEnd(response));}, delegate(string response){EFB.B(global::MainDataManager.instance, delegate {global::MainDataManager.gff().M();}, 2f);callback(this.ParseBattleEnd(response));});
	}

	public bool gis(int key)
	{
		if(flagMap.ContainsKey(key + ""))
			return true;
		
		return false;
	}

	public XOB B(int theme, int stage)
	{
		if(stageMap.ContainsKey(stage))
			return stageMap[stage];
		return null;
	}
	public XOB git(int stage)
	{
		return B(0, stage);
	}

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

	public List<GPB> B()
	{
		return stageThemes;
	}

	public List<GPB> C()
	{
		return eliteThemes;
	}

	public List<GPB> D()
	{
		return dailyThemes;
	}

	public List<GPB> E()
	{
		return infiniteThemes;
	}

	public List<GPB> G()
	{
		return bossThemes;
	}

	public void giu(int theme)
	{
	}

	public List<XOB> giv(int theme)
	{
		if (stagesByTheme.ContainsKey(theme + ""))
			return stagesByTheme[theme + ""];
		return null;
	}

	public void B(int stage, Action<List<List<global::UnitInfo>>> callback)
	{
		if(waveCache.ContainsKey(stage))
		{
			
			callback(waveCache[stage]);
			return;
		}
		
		QP request = new QP("stage/get_stage_wave");
		request.B("stage", stage);
		request.B(delegate(string response){
			
			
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

	public XOB gjb()
	{
		int stage = CR.gbn("BATTLE_STAGE");
		int theme = CR.gbn("BATTLE_THEME");
		return B(theme, stage);
	}

	public int giy()
	{
		return CR.gbn("BATTLE_STAGE");
	}

	private List<VOB> ParseRewardList(string json)
	{
		List<VOB> rewards = JsonMapper.ToObject<List<VOB>>(json);
		
		return rewards;
	}

	public void B(int theme, int stage, WX callback)
	{
		QP request = new QP("stage/load_boss_reward");
		request.B("theme", theme);
		request.B("stage", stage);
		request.B(delegate(string response){callback(ParseBossReward(response));}, null);
	}

	private List<VOB> ParseBossReward(string json)
	{
		List<VOB> rewards = JsonMapper.ToObject<List<VOB>>(json);
		
		return rewards;
	}

	
	public void B(int stage, WX callback)
	{
		if(essenceRewardCache == null)
			essenceRewardCache = new Dictionary<int, List<VOB>>();
		
		if(essenceRewardCache.ContainsKey(stage))
		{
			callback(essenceRewardCache[stage]);
		}
		else
		{
			QP request = new QP("stage/load_stage_essence_hero_reward");
			request.B("stage", stage);
			request.B(delegate(string response){callback(CacheEssenceReward(stage, response));}, null);
		}
	}
	private List<VOB> CacheEssenceReward(int stage, string json)
	{
		 List<VOB> rewards = JsonMapper.ToObject<List<VOB>>(json);
		
		
		essenceRewardCache[stage] = rewards;
		
		return rewards;
	}

	public void B(int theme, XX callback)
	{
		RequestThemeItemReward (theme, callback);
	}
	private void RequestThemeItemReward(int theme, XX callback)
	{
		QP request = new QP("stage/load_theme_item_reward");
		request.B("theme", theme);
		request.B(delegate(string response){callback(ParseItemList(response));}, null);
	}

	private List<global::Item> ParseItemList(string json)
	{
		List<global::Item> items = JsonMapper.ToObject<List<global::Item>>(json);
		
		return items;
	}

	private int selectedValue;

	public void gix(int value)
	{
		selectedValue = value;
	}

	public int gjc()
	{
		return selectedValue;
	}
	
	private GPB selectedTheme;
	
	public void B(GPB theme)
	{
		selectedTheme = theme;
	}
	
	public GPB giz()
	{
		return selectedTheme;
	}
	
	private XOB currentStage;

	public void B(XOB stage)
	{
		currentStage = stage;
	}
	
	private XOB selectedStage;

	public void C(XOB stage)
	{
		selectedStage = stage;
	}
	
	public XOB gjf()
	{
		return selectedStage;
	}
    
    private GPB savedTheme;

	public void C(GPB theme)
	{
		savedTheme = theme;
	}
    
    public GPB gjd()
	{
		return savedTheme;
	}
	
	private bool battleFlag = false;

	public void B(bool value)
	{
		battleFlag = value;
	}
	
	public bool gja()
	{
		return battleFlag;
	}

	public XOB gjg()
	{
		return currentStage;
	}
	
	private bool enabledFlag = true;

	public void C(bool value)
	{
		enabledFlag = value;
	}
	
	public bool gje()
	{
		return enabledFlag;
	}
	
	public void B(string type, Action<VLB> callback)
	{
		QP request = new QP("stage/check_event");
		request.C("type", type);
		request.C<VLB>(callback, null);
	}
	
	public void B(Action<List<XPB>> callback)
	{
		bool needsReload = false;
		foreach (XPB state in dailyThemeStates)
		{
			if (string.IsNullOrEmpty(state.RESET_TYPE))
				continue;
 
			SOB reset = global::MainDataManager.gff().gnb(state.RESET_TYPE);
			if (reset == null || reset.B().TotalSeconds < 0.0)
			{
				global::MainDataManager.gff().J();
				needsReload = true;
				break;
			}
		}
		
		if(dailyThemeStates.Count <= 0 || needsReload)
		{
			
			QP request = new QP("theme/daily_theme_onoff");
			request.C(delegate(List<XPB> states){ dailyThemeStates = states;
				
				callback(dailyThemeStates);}, null);
		}
		else
			callback(dailyThemeStates);
	}
	
	public void B(int stage, Action<WPB> callback)
	{
		QP request = new QP("stage/reset_elite_stage");
		request.B("stage", stage);
		request.C<WPB>(callback, null);
	}
	
	private Dictionary<int , XOB> stageMap;
	
	private Dictionary<string , bool> flagMap;
	
	private Dictionary<string, List<XOB>> stagesByTheme;
	
	private Dictionary<int, List<List<global::UnitInfo>>> waveCache;
	
	private List<GPB> stageThemes;
	
	private List<GPB> eliteThemes;
	
	private List<GPB> dailyThemes;
	
	private List<GPB> infiniteThemes;
	
	private List<GPB> bossThemes;
	
	private List<XPB> dailyThemeStates;
	
	private List<GPB> specialThemes;
	
	private List<GPB> allThemes;
	
    private List<XOB> allStages;
	
	private Dictionary<int, List<VOB>> essenceRewardCache;
}
}
#endregion
