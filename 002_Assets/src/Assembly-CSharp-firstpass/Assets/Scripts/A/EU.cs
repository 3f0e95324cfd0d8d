/*
 * Keeps the state of one battle (attacking and enemy units, helper, opponent, battle id, result
 * counts, log, replay data and mode) and sends the QP calls that carry a battle from opponent
 * search through start, result report, reward and log upload. Replies come back as strings, are
 * read with LitJson2 into VLB, ANB, HLB, ILB, JLB, FLB or ELB, and are handed to the caller's
 * delegate. Setters and getters share these fields, so call order matters: the seven-int C must
 * store the result counts before a defeat report reads them, the opponent must be set before a
 * battle result is parsed, and the StageInfo must be set before any boss call. The victory, defeat
 * and first boss-result calls retry once on a second path when their error delegate runs; that
 * second call parses the error text as its result. Several handlers also pass MEB.VBB values to
 * the equip-char manager, clear the opponent, or load LoadingScene.
 */
using GameCore;
using Util;
#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
namespace A
{
	public sealed class EU : FU
	{
		/// <summary>
		/// Team used in the fight: fresh UnitInfo objects filled by B(helper, useDefaultUnits),
		/// plus the helper appended last when there is one; returned by gco.
		/// </summary>
		private System.Collections.Generic.List<global::UnitInfo> attackUnits;

		/// <summary>
		/// Enemy waves as a list of groups, filled by the quest manager through C(theme, stage,
		/// callback) or as one group by B(list); gcl enumerates it, so it must be set before gcl
		/// runs or GetEnumerator throws on null.
		/// </summary>
		private System.Collections.Generic.List<System.Collections.Generic.List<global::UnitInfo>> enemyUnitGroups;

		/// <summary>
		/// A second set of UnitInfo objects filled from the same source units as attackUnits, but
		/// never given the helper; returned by gci.
		/// </summary>
		private System.Collections.Generic.List<global::UnitInfo> originalAttackUnits;

		/// <summary>
		/// Reset to empty, together with helperUserSeq, whenever B(helper, ...) or gct runs, then
		/// taken from the helper when there is one.
		/// </summary>
		private string helperImageUrl;

		private long helperUserSeq;

		/// <summary>
		/// Seq that gcf sends to stage/friend_reward; 0 stands for no friend and makes gcf send
		/// nothing.
		/// </summary>
		private long rewardHelperSeq;

		/// <summary>
		/// Four pairs: gdd and D(KS) pass each key to GetStageManager().ggz and give the returned
		/// unit the value as its JOB_IDX.
		/// </summary>
		private System.Collections.Generic.Dictionary<int, int> defaultUnitJobs;

		/// <summary>
		/// Four pairs with the same shape as defaultUnitJobs, read only by gdm, which also sets
		/// each unit's LEVEL to 30.
		/// </summary>
		private System.Collections.Generic.Dictionary<int, int> presetUnitJobs;

		private global::UnitInfo friendUnit;

		private global::UnitInfo helperUnit;

		private int selectedIndex;

		private long targetSeq;

		/// <summary>
		/// Current opponent: RequestFindOpponent sends its USER_SEQ as cancel_target_user_seq when
		/// set, and ParseBattleResult, ParseArenaResult and N(string) set it back to null.
		/// </summary>
		private ANB opponent;

		private string battleText;

		/// <summary>
		/// The seven result counts below are written together by the seven-int C; the three alive
		/// counts go out with every defeat report.
		/// </summary>
		private int aliveMyUnitCount;

		private int resultCountD;

		private int aliveHelperCount;

		private int aliveEnemyCount;

		private int resultCountB;

		private int resultCountF;

		private int resultCountG;

		private string mapName;

		/// <summary>
		/// D(string) compares the new value with the value held here before replacing it, so
		/// assigning this public field directly skips the BR.gbk() calls that D makes.
		/// </summary>
		public string cdd;

		/// <summary>
		/// Held until one upload, arena or league, takes it; both upload paths set it back to null
		/// after building their call, so a second upload finds null and sends nothing.
		/// </summary>
		private string battleLog;

		private string battleId;

		/// <summary>
		/// Kept apart from attackUnits: replaced by the attack unit list replies or built by D(KS),
		/// and gct appends the helper to it.
		/// </summary>
		private System.Collections.Generic.List<global::UnitInfo> attackUnitList;

		/// <summary>
		/// Base camp of the current user (gmq().USER_SEQ), stored by the attack-list paths before
		/// their callback runs; returned by gcm.
		/// </summary>
		private UserBaseCamp battleUserInfo;

		/// <summary>
		/// USER_SEQ of the opponent, copied just before the opponent is cleared by a parsed battle
		/// or arena result; returned by gde.
		/// </summary>
		private long lastOpponentSeq;

		/// <summary>
		/// Starts as WORLD; J(string) sets REPLAY and I(string) sets any other value.
		/// </summary>
		private string battleMode;

		private long replayLogSeq;

		private bool isReplayFlag;

		private string replayData;

		private bool optionFlag;

		private string extraText;

		private long revengeBattleSeq;

		/// <summary>
		/// gcd counts league, my_league, revenge_league, world_league and arena_league as league
		/// battles; stage, dungeon_infinite, dungeon_boss and tutorial are not.
		/// </summary>
		public enum BattleType
		{
			stage,
			league,
			world_league,
			my_league,
			revenge_league,
			dungeon_infinite,
			dungeon_boss,
			arena_league,
			tutorial
		}

		/// <summary>
		/// Delegate shapes for the reply handlers below: MS carries a VLB and is the most used,
		/// while OS, PS and US carry the league or buddy, arena and boss results.
		/// </summary>
		public delegate void SS(PLB ubc);

		public delegate void KS();

		public delegate void LS(System.Collections.Generic.List<global::UnitInfo> list);

		public delegate void MS(VLB result);

		public delegate void NS(FLB result);

		public delegate void OS(HLB result);

		public delegate void PS(ILB result);

		public delegate void QS(ANB fr);

		public delegate void RS(UserBaseCamp ubc);

		public delegate void TS(System.Collections.Generic.List<ELB> list);

		public delegate void US(JLB result);

		/// <summary>
		/// Battle type read by B() and gcd; it is public, so code can write it without going
		/// through B(BattleType).
		/// </summary>
		public EU.BattleType ccj;

		/// <summary>
		/// Set by D(bool) and read by gdf; the arena victory and defeat calls read
		/// GetLeagueManager().gdf() instead of this field.
		/// </summary>
		private bool isRealtime;

		/// <summary>
		/// Every boss result call and the boss cancel read STAGE, and the result calls also THEME,
		/// from this without a null check, so B(StageInfo) must run first.
		/// </summary>
		private StageInfo stageInfo;

		/// <summary>
		/// Seeds the two unit/job maps and sets the text fields to empty strings, so their getters
		/// return "" rather than null before any setter runs.
		/// </summary>
		public EU()
		{
			this.helperImageUrl = string.Empty;
			System.Collections.Generic.Dictionary<int, int> dictionary = new System.Collections.Generic.Dictionary<int, int>();
			dictionary.Add(1, 6);
			dictionary.Add(8, 25);
			dictionary.Add(25, 66);
			dictionary.Add(31, 77);
			this.defaultUnitJobs = dictionary;
			dictionary = new System.Collections.Generic.Dictionary<int, int>();
			dictionary.Add(2, 7);
			dictionary.Add(23, 60);
			dictionary.Add(28, 70);
			dictionary.Add(58, 142);
			this.presetUnitJobs = dictionary;
			this.battleText = string.Empty;
			this.mapName = string.Empty;
			this.cdd = string.Empty;
			this.battleMode = "WORLD";
			this.extraText = string.Empty;
		}

		/// <summary>
		/// Runs gds and then invokes callback straight away, not from OnCheckLeagueExit, so the
		/// callback cannot rely on that handler having run.
		/// </summary>
		public void B(System.Action callback)
		{
			gds();
			callback.Invoke();
		}

		public void B(EU.BattleType battleType)
		{
			this.ccj = battleType;
		}

		public EU.BattleType B()
		{
			return this.ccj;
		}

		/// <summary>
		/// Example: with ccj set to arena_league this returns true; with dungeon_boss or tutorial
		/// it falls to default and returns false.
		/// </summary>
		public bool gcd()
		{
			EU.BattleType battleType = B();
			switch (battleType)
			{
			case EU.BattleType.league:
			case EU.BattleType.my_league:
			case EU.BattleType.revenge_league:
			case EU.BattleType.world_league:
			case EU.BattleType.arena_league:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// Stores the friend and works out which seq the friend reward goes to: the unit's
		/// USER_SEQ, or 0 when unit is null.
		/// </summary>
		public void B(global::UnitInfo unit)
		{
			this.friendUnit = unit;
			if (unit != null)
			{
				this.rewardHelperSeq = unit.USER_SEQ;
				if (unit.IS_LEGEND)
				{
					// For a legend unit the reward seq comes from gmn() on the equip-char manager
					// instead of from the unit itself.
					this.rewardHelperSeq = global::MainDataManager.GetEquipCharManager().gmn().USER_SEQ;
				}
			}
			else
			{
				this.rewardHelperSeq = 0L;
			}
		}

		public global::UnitInfo gce()
		{
			return this.friendUnit;
		}

		public void gcf()
		{
			// Nothing is sent when no friend was set or the friend's seq is 0 or below.
			if (this.rewardHelperSeq > 0L)
			{
				QP q = new QP("stage/friend_reward");
				q.B("helper_seq", this.rewardHelperSeq);
				q.B(new YO.VO(M), null);
			}
		}

		public long gcg()
		{
			return this.rewardHelperSeq;
		}

		/// <summary>
		/// Sends the given helperSeq as it is and hands callback to q.C; rewardHelperSeq plays no
		/// part here.
		/// </summary>
		public void B(long helperSeq, System.Action<VLB> callback)
		{
			QP q = new QP("stage/sidekick_reward");
			q.B("helper_seq", helperSeq);
			q.C(callback, null);
		}

		public void C(global::UnitInfo helper)
		{
			B(helper, false);
		}

		/// <summary>
		/// The source is the four default-job units from gdd when useDefaultUnits is true,
		/// otherwise the list from GetBattleManager().gmd(); both team lists are rebuilt from
		/// scratch on each call.
		/// </summary>
		public void B(global::UnitInfo helper, bool useDefaultUnits)
		{
			this.helperUnit = helper;
			GameLog.Print("$$$$$$$$$$$$$$$$$$$ setAttackTeam ###############");
			System.Collections.Generic.List<global::UnitInfo> list;
			if (useDefaultUnits)
			{
				list = gdd();
			}
			else
			{
				list = global::MainDataManager.GetBattleManager().gmd();
			}
			this.attackUnits = new System.Collections.Generic.List<global::UnitInfo>();
			this.originalAttackUnits = new System.Collections.Generic.List<global::UnitInfo>();
			// Each source unit is given to GetBattleManager().C twice, once with each new
			// UnitInfo, so attackUnits and originalAttackUnits hold separate objects and a change
			// to one team leaves the other as it was.
			System.Collections.Generic.List<global::UnitInfo>.Enumerator enumerator = list.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					global::UnitInfo current = enumerator.Current;
					global::UnitInfo unitInfo = new global::UnitInfo();
					global::UnitInfo unitInfo2 = new global::UnitInfo();
					global::MainDataManager.GetBattleManager().C(unitInfo2, current);
					global::MainDataManager.GetBattleManager().C(unitInfo, current);
					this.originalAttackUnits.Add(unitInfo2);
					this.attackUnits.Add(unitInfo);
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			// Helper fields are cleared first so that a call with helper null leaves no helper
			// from an earlier team behind.
			this.helperImageUrl = string.Empty;
			this.helperUserSeq = 0L;
			if (helper != null)
			{
				this.helperImageUrl = helper.IMG_URL;
				this.helperUserSeq = helper.USER_SEQ;
				// The helper goes only into attackUnits: with four source units and a helper, gco
				// returns five entries and gci returns four.
				this.attackUnits.Add(helper);
			}
		}

		public string gch()
		{
			return this.helperImageUrl;
		}

		public long C()
		{
			return this.helperUserSeq;
		}

		public System.Collections.Generic.List<global::UnitInfo> gci()
		{
			return this.originalAttackUnits;
		}

		public void B(int index)
		{
			this.selectedIndex = index;
		}

		public int gcj()
		{
			return this.selectedIndex;
		}

		/// <summary>
		/// Only stage is passed to the quest manager; the groups it hands back replace
		/// enemyUnitGroups.
		/// </summary>
		public void C(int theme, int stage, System.Action callback)
		{
			GameLog.Print("SET STAGE!! : " + stage);
			global::MainDataManager.GetQuestManager().B(stage, delegate(System.Collections.Generic.List<System.Collections.Generic.List<global::UnitInfo>> groups)
			{
				// Stored before callback runs, so the callback can read the groups through gcl.
				this.enemyUnitGroups = groups;
				callback.Invoke();
			});
		}

		/// <summary>
		/// Wraps the list as the only group, so gcl then returns a list of exactly one group.
		/// </summary>
		public void B(System.Collections.Generic.List<global::UnitInfo> units)
		{
			System.Collections.Generic.List<System.Collections.Generic.List<global::UnitInfo>> list = new System.Collections.Generic.List<System.Collections.Generic.List<global::UnitInfo>>();
			list.Add(units);
			this.enemyUnitGroups = list;
		}

		public void B(ANB target)
		{
			this.opponent = target;
		}

		public ANB gck()
		{
			return this.opponent;
		}

		public void B(long seq)
		{
			this.targetSeq = seq;
		}

		public long D()
		{
			return this.targetSeq;
		}

		public System.Collections.Generic.List<global::UnitInfo> gco()
		{
			return this.attackUnits;
		}

		/// <summary>
		/// Walks every unit of every group before returning the groups themselves; a null group or
		/// a unit without HERO would throw here.
		/// </summary>
		public System.Collections.Generic.List<System.Collections.Generic.List<global::UnitInfo>> gcl()
		{
			System.Collections.Generic.List<System.Collections.Generic.List<global::UnitInfo>>.Enumerator enumerator = this.enemyUnitGroups.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					System.Collections.Generic.List<global::UnitInfo> current = enumerator.Current;
					System.Collections.Generic.List<global::UnitInfo>.Enumerator enumerator2 = current.GetEnumerator();
					try
					{
						while (enumerator2.MoveNext())
						{
							global::UnitInfo current2 = enumerator2.Current;
							// Units are skipped only when HERO.RARE is 1 or below and BOSS_YN is
							// not "Y": RARE 1 with "N" is skipped, RARE 1 with "Y" or RARE 2 with
							// "N" is passed on.
							if (current2.HERO.RARE <= 1 && current2.BOSS_YN != "Y")
							{
								continue;
							}
							// The name is built from the two indexes, so HERO_IDX 12 with JOB_IDX
							// 3 gives "hero_12_3".
							FQ.B((global::UITexture)null, "hero_" + current2.HERO_IDX + "_" + current2.JOB_IDX, true, null);
						}
					}
					finally
					{
						enumerator2.Dispose();
					}
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			return this.enemyUnitGroups;
		}

		public void B(string text)
		{
			this.battleText = text;
		}

		public string gcp()
		{
			return this.battleText;
		}

		/// <summary>
		/// Parameters map in order to aliveMyUnitCount, resultCountB, aliveHelperCount,
		/// resultCountD, aliveEnemyCount, resultCountF and resultCountG; the getters G, H, I, J, K,
		/// gcr and E read them back.
		/// </summary>
		public void C(int aliveMyUnits, int countB, int aliveHelpers, int countD, int aliveEnemies, int countF, int countG)
		{
			this.aliveMyUnitCount = aliveMyUnits;
			this.resultCountB = countB;
			this.aliveHelperCount = aliveHelpers;
			this.resultCountD = countD;
			this.aliveEnemyCount = aliveEnemies;
			this.resultCountF = countF;
			this.resultCountG = countG;
		}

		public int gcr()
		{
			return this.aliveEnemyCount;
		}

		// 우리 편이 이번 전투에서 적에게 입힌 피해의 합 (전투가 끝날 때 적힌다)
		public int myTotalDamage;

		// 결과 화면이 고른 스킬 번호 (null: 고른 것 없음)
		private string skillNo;

		public void ChangeSkillNo(string no)
		{
			this.skillNo = no;
		}

		// 결과 화면이 정하는 보스 전투 (null: 보스 전투가 아님)
		private string battleBossId;

		public void SetBattleBoss(string bossBattleId)
		{
			this.battleBossId = bossBattleId;
		}

		// 승리의 답이 리뷰를 청하는가 (REVIEW)
		private bool reviewRequested;

		public void setResultPoint(bool review)
		{
			this.reviewRequested = review;
		}

		public bool isReviewRequested()
		{
			return this.reviewRequested;
		}

		public int E()
		{
			return this.resultCountG;
		}

		public void C(string name)
		{
			this.mapName = name;
		}

		/// <summary>
		/// Any value other than the empty string, null included, goes to BR.gbk().B; an empty value
		/// instead calls BR.gbk().C with the previous value when that one was not empty, so
		/// clearing twice in a row makes the second call a no-op.
		/// </summary>
		public void D(string value)
		{
			if (value != string.Empty)
			{
				BR.gbk().B(value);
			}
			else if (this.cdd != string.Empty)
			{
				BR.gbk().C(this.cdd);
			}
			this.cdd = value;
		}

		/// <summary>
		/// Falls back to "TEST_01" when no map name was set or it was set to null or "".
		/// </summary>
		public string gcs()
		{
			string text = this.mapName;
			if (string.IsNullOrEmpty(text))
			{
				text = "TEST_01";
			}
			return text;
		}

		/// <summary>
		/// SHA-1 over the UTF-8 bytes of prefix followed by GetLeagueManager().gdc(), written out
		/// by GameExtensions.ToHex; the victory calls pass "SQ" plus the grade, so grade 3 hashes
		/// "SQ3" followed by that id, and the defeat and boss calls pass plain "SQ".
		/// </summary>
		private static string CreateBattleHash(string prefix)
		{
			using (System.Security.Cryptography.SHA1 sha1 = System.Security.Cryptography.SHA1.Create())
			{
				byte[] hashBytes = sha1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(prefix + global::MainDataManager.GetLeagueManager().gdc()));
				return GameExtensions.ToHex(hashBytes);
			}
		}

		/// <summary>
		/// First boss result call: on success it passes MEB.VBB.G to the equip-char manager and
		/// then parses; if the error delegate runs it moves on to C with the same arguments.
		/// </summary>
		public void B(string bossBattleId, int clearTime, EU.US callback)
		{
			string hash = CreateBattleHash("SQ");
			StageInfo stage = gcn();
			QP q = new QP("battle/get_boss_result");
			q.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
			q.C("battle_id2", hash);
			q.C("boss_battle_id", bossBattleId);
			q.B("stage", stage.STAGE);
			q.B("theme", stage.THEME);
			q.B("clear_time", clearTime);
			// The bsd value is built by HK.B from BattleScript.instance.Q(), so a BattleScript
			// instance must exist when any result call is built.
			q.C("bsd", HK.B(global::BattleScript.instance.Q()));
			q.B<string>(delegate(string data)
			{
				global::MainDataManager.GetEquipCharManager().B(MEB.VBB.G);
				callback.Invoke(ParseBossResult(data));
			}, delegate(string error)
			{
				C(bossBattleId, clearTime, callback);
			});
		}

		/// <summary>
		/// Retry on get_boss_result2: the error delegate does not retry again but parses the error
		/// text as a JLB, so callback gets a result either way.
		/// </summary>
		public void C(string bossBattleId, int clearTime, EU.US callback)
		{
			string hash = CreateBattleHash("SQ");
			StageInfo stage = gcn();
			QP q = new QP("battle/get_boss_result2");
			q.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
			q.C("battle_id2", hash);
			q.C("boss_battle_id", bossBattleId);
			q.B("stage", stage.STAGE);
			q.B("theme", stage.THEME);
			q.B("clear_time", clearTime);
			q.C("bsd", HK.B(global::BattleScript.instance.Q()));
			q.B<string>(delegate(string data)
			{
				global::MainDataManager.GetEquipCharManager().B(MEB.VBB.G);
				callback.Invoke(ParseBossResult(data));
			}, delegate(string error)
			{
				global::MainDataManager.GetEquipCharManager().B(MEB.VBB.G);
				callback.Invoke(ParseBossResult(error));
			});
		}

		/// <summary>
		/// Same fields as B but on get_new_boss_result and without the MEB.VBB.G step; on error it
		/// hands off to E.
		/// </summary>
		public void D(string bossBattleId, int clearTime, EU.US callback)
		{
			string hash = CreateBattleHash("SQ");
			StageInfo stage = gcn();
			QP q = new QP("battle/get_new_boss_result");
			q.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
			q.C("battle_id2", hash);
			q.C("boss_battle_id", bossBattleId);
			q.B("stage", stage.STAGE);
			q.B("theme", stage.THEME);
			q.B("clear_time", clearTime);
			q.C("bsd", HK.B(global::BattleScript.instance.Q()));
			q.B<string>(delegate(string data)
			{
				callback.Invoke(ParseBossResult(data));
			}, delegate(string error)
			{
				E(bossBattleId, clearTime, callback);
			});
		}

		/// <summary>
		/// Retry for D on get_boss_result2; like C it parses the error text as the result, but it
		/// never passes VBB.G.
		/// </summary>
		public void E(string bossBattleId, int clearTime, EU.US callback)
		{
			string hash = CreateBattleHash("SQ");
			StageInfo stage = gcn();
			QP q = new QP("battle/get_boss_result2");
			q.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
			q.C("battle_id2", hash);
			q.C("boss_battle_id", bossBattleId);
			q.B("stage", stage.STAGE);
			q.B("theme", stage.THEME);
			q.B("clear_time", clearTime);
			q.C("bsd", HK.B(global::BattleScript.instance.Q()));
			q.B<string>(delegate(string data)
			{
				callback.Invoke(ParseBossResult(data));
			}, delegate(string error)
			{
				callback.Invoke(ParseBossResult(error));
			});
		}

		/// <summary>
		/// Passes MEB.VBB.H before parsing, so on the B and C paths the equip-char manager receives
		/// G and then H before callback runs.
		/// </summary>
		private JLB ParseBossResult(string data)
		{
			global::MainDataManager.GetEquipCharManager().B(MEB.VBB.H);
			JLB result = LitJson2.JsonMapper.ToObject<JLB>(data);
			return result;
		}

		/// <summary>
		/// Sends only the boss battle id and parses the reply into a VLB for callback; no error
		/// delegate is given.
		/// </summary>
		public void B(string bossBattleId, EU.MS callback)
		{
			QP q = new QP("battle/get_boss_reward");
			q.C("boss_battle_id", bossBattleId);
			q.B(new YO.VO(delegate(string data)
			{
				callback.Invoke(ParseBossReward(data));
			}), null);
		}

		private VLB ParseBossReward(string data)
		{
			return LitJson2.JsonMapper.ToObject<VLB>(data);
		}

		public void E(string log)
		{
			this.battleLog = log;
		}

		public void G(string id)
		{
			GameLog.Print("SET BATTLE ID : " + id);
			this.battleId = id;
		}

		public string gdc()
		{
			return this.battleId;
		}

		/// <summary>
		/// Uploads only when both seqs are above 0 and a log is held; otherwise nothing happens and
		/// the log is kept for a later call.
		/// </summary>
		public void C(long historySeq, long targetHistorySeq)
		{
			if (historySeq > 0L && targetHistorySeq > 0L && this.battleLog != null)
			{
				UploadArenaBattleLog(historySeq, targetHistorySeq);
			}
		}

		private void UploadArenaBattleLog(long historySeq, long targetHistorySeq)
		{
			QP q = new QP("battle/upload_arena_battle_log");
			q.B("history_arena_seq", historySeq);
			q.B("target_history_arena_seq", targetHistorySeq);
			q.C("data", this.battleLog);
			q.B(new YO.VO(OnUploadBattleLog), null);
			// Cleared right after building the call, so the same log is not sent again by this or
			// by the league upload.
			this.battleLog = null;
		}

		/// <summary>
		/// Same checks as the arena variant, with the three inputs logged first; sends to
		/// upload_battle_log with league seq names.
		/// </summary>
		public void E(long historySeq, long targetHistorySeq)
		{
			GameLog.Print("UPLOAD BATTLE LOG : " + historySeq);
			GameLog.Print("UPLOAD TARGET BATTLE LOG : " + targetHistorySeq);
			GameLog.Print("battleLog : " + this.battleLog);
			if (historySeq > 0L && targetHistorySeq > 0L && this.battleLog != null)
			{
				UploadLeagueBattleLog(historySeq, targetHistorySeq);
			}
		}

		private void UploadLeagueBattleLog(long historySeq, long targetHistorySeq)
		{
			QP q = new QP("battle/upload_battle_log");
			q.B("history_league_seq", historySeq);
			q.B("target_history_league_seq", targetHistorySeq);
			q.C("data", this.battleLog);
			q.B(new YO.VO(OnUploadBattleLog), null);
			this.battleLog = null;
		}

		private void OnUploadBattleLog(string data)
		{
		}

		public int G()
		{
			return this.resultCountF;
		}

		public int H()
		{
			return this.aliveMyUnitCount;
		}

		public int I()
		{
			return this.resultCountB;
		}

		public int J()
		{
			return this.aliveHelperCount;
		}

		public int K()
		{
			return this.resultCountD;
		}

		/// <summary>
		/// The reward seq and battle id are sent; when the reply arrives callback gets the parsed
		/// VLB first, and only then do the reward-type updates and MEB.VBB.C run.
		/// </summary>
		public void B(MLB reward, EU.MS callback)
		{
			QP q = new QP("battle/get_stage_reward");
			q.C("reward_seq", reward.REWARD_SEQ.ToString());
			q.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
			q.B(new YO.VO(delegate(string data)
			{
				callback.Invoke(ParseStageReward(data));
				// REWARD_TYPE must not be null, since Equals is called on it; types other than
				// HERO, ITEM and ESSENCE skip to the final VBB.C step.
				if (reward.REWARD_TYPE.Equals("HERO"))
				{
					global::MainDataManager.GetBattleManager().B(TBB.GZ.B);
				}
				else if (reward.REWARD_TYPE.Equals("ITEM"))
				{
					global::MainDataManager.GetBattleManager().B(TBB.GZ.E);
				}
				else if (reward.REWARD_TYPE.Equals("ESSENCE"))
				{
					global::MainDataManager.GetEquipCharManager().U();
				}
				global::MainDataManager.GetEquipCharManager().B(MEB.VBB.C);
			}), null);
		}

		private VLB ParseStageReward(string data)
		{
			return LitJson2.JsonMapper.ToObject<VLB>(data);
		}

		/// <summary>
		/// Same flow as B(MLB, MS) on get_stage_reward_with_gem, with an extra log line before
		/// VBB.C.
		/// </summary>
		public void C(MLB reward, EU.MS callback)
		{
			QP q = new QP("battle/get_stage_reward_with_gem");
			q.C("reward_seq", reward.REWARD_SEQ.ToString());
			q.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
			q.B(new YO.VO(delegate(string data)
			{
				callback.Invoke(ParseStageReward(data));
				if (reward.REWARD_TYPE.Equals("HERO"))
				{
					global::MainDataManager.GetBattleManager().B(TBB.GZ.B);
				}
				else if (reward.REWARD_TYPE.Equals("ITEM"))
				{
					global::MainDataManager.GetBattleManager().B(TBB.GZ.E);
				}
				else if (reward.REWARD_TYPE.Equals("ESSENCE"))
				{
					global::MainDataManager.GetEquipCharManager().U();
				}
				GameLog.Print("ResourceUpdate");
				global::MainDataManager.GetEquipCharManager().B(MEB.VBB.C);
			}), null);
		}

		/// <summary>
		/// Sends the battle id; OnEndBattleInfo then passes an empty string to
		/// GetLeagueManager().G.
		/// </summary>
		public void gdp()
		{
			QP q = new QP("battle/end_battle_info");
			q.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
			q.B(new YO.VO(OnEndBattleInfo), null);
		}

		/// <summary>
		/// OnCheckLeagueExit passes MEB.VBB.C only when the reply's RESULT is true.
		/// </summary>
		public void gds()
		{
			GameLog.Print("####################### CHECK LEAGUE EXIT ########################");
			QP q = new QP("battle/check_league_exit");
			q.B(new YO.VO(OnCheckLeagueExit), null);
		}

		public void B(long userSeq, EU.LS callback)
		{
			RequestDefenceUnitList(userSeq, callback);
		}

		/// <summary>
		/// The reply is stored as the single enemy group by ParseDefenceUnitList before callback
		/// receives the same list.
		/// </summary>
		private void RequestDefenceUnitList(long userSeq, EU.LS callback)
		{
			QP q = new QP("unit/defence_unit_list");
			q.B("srch_user_seq", userSeq);
			q.B(new YO.VO(delegate(string data)
			{
				callback.Invoke(ParseDefenceUnitList(data));
			}), null);
		}

		private System.Collections.Generic.List<global::UnitInfo> ParseDefenceUnitList(string data)
		{
			System.Collections.Generic.List<global::UnitInfo> list = LitJson2.JsonMapper.ToObject<System.Collections.Generic.List<global::UnitInfo>>(data);
			B(list);
			return list;
		}

		/// <summary>
		/// Both attack list calls share OnAttackUnitList, which replaces attackUnitList and then
		/// loads the base camp before callback runs.
		/// </summary>
		public void B(EU.KS callback)
		{
			QP q = new QP("unit/attack_Infinite_unit_list");
			q.B(new YO.VO(delegate(string data)
			{
				OnAttackUnitList(data, callback);
			}), null);
		}

		public void C(EU.KS callback)
		{
			QP q = new QP("unit/attack_unit_list");
			q.B(new YO.VO(delegate(string data)
			{
				OnAttackUnitList(data, callback);
			}), null);
		}

		/// <summary>
		/// Builds attackUnitList locally from defaultUnitJobs instead of asking for it, then takes
		/// the same base camp step as OnAttackUnitList.
		/// </summary>
		public void D(EU.KS callback)
		{
			this.attackUnitList = new System.Collections.Generic.List<global::UnitInfo>();
			System.Collections.Generic.Dictionary<int, int>.Enumerator enumerator = this.defaultUnitJobs.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					System.Collections.Generic.KeyValuePair<int, int> current = enumerator.Current;
					global::UnitInfo unitInfo = global::MainDataManager.GetStageManager().ggz(current.Key);
					unitInfo.JOB_IDX = current.Value;
					// ACTIVE_SKILL_IDX is taken from the job after JOB_IDX is set; ggz must return
					// a unit whose JOB is not null.
					unitInfo.ACTIVE_SKILL_IDX = unitInfo.JOB.ACTIVE_SKILL_IDX;
					this.attackUnitList.Add(unitInfo);
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			global::MainDataManager.GetUnionSkillManager().RequestBaseCamp(global::MainDataManager.GetEquipCharManager().gmq().USER_SEQ, delegate(UserBaseCamp info)
			{
				this.battleUserInfo = info;
				callback();
			});
		}

		/// <summary>
		/// callback runs only from inside the base camp delegate, so by then both attackUnitList
		/// and battleUserInfo are in place.
		/// </summary>
		private void OnAttackUnitList(string data, EU.KS callback)
		{
			this.attackUnitList = LitJson2.JsonMapper.ToObject<System.Collections.Generic.List<global::UnitInfo>>(data);
			global::MainDataManager.GetUnionSkillManager().RequestBaseCamp(global::MainDataManager.GetEquipCharManager().gmq().USER_SEQ, delegate(UserBaseCamp info)
			{
				this.battleUserInfo = info;
				callback();
			});
		}

		public UserBaseCamp gcm()
		{
			return this.battleUserInfo;
		}

		/// <summary>
		/// Resets the helper fields, then adds helperUnit (from B(helper, ...)) to attackUnitList
		/// and returns that list; attackUnitList must already be set by B(KS), C(KS) or D(KS).
		/// </summary>
		public System.Collections.Generic.List<global::UnitInfo> gct()
		{
			this.helperImageUrl = string.Empty;
			this.helperUserSeq = 0L;
			if (this.helperUnit != null)
			{
				this.helperImageUrl = this.helperUnit.IMG_URL;
				this.helperUserSeq = this.helperUnit.USER_SEQ;
				this.attackUnitList.Add(this.helperUnit);
			}
			return this.attackUnitList;
		}

		/// <summary>
		/// Builds a new list on each call from the four defaultUnitJobs pairs; B(helper, true) uses
		/// it as its team source.
		/// </summary>
		public System.Collections.Generic.List<global::UnitInfo> gdd()
		{
			System.Collections.Generic.List<global::UnitInfo> list = new System.Collections.Generic.List<global::UnitInfo>();
			System.Collections.Generic.Dictionary<int, int>.Enumerator enumerator = this.defaultUnitJobs.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					System.Collections.Generic.KeyValuePair<int, int> current = enumerator.Current;
					global::UnitInfo unitInfo = global::MainDataManager.GetStageManager().ggz(current.Key);
					unitInfo.JOB_IDX = current.Value;
					unitInfo.ACTIVE_SKILL_IDX = unitInfo.JOB.ACTIVE_SKILL_IDX;
					list.Add(unitInfo);
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			return list;
		}

		/// <summary>
		/// Like gdd but from presetUnitJobs, and every unit also gets LEVEL 30.
		/// </summary>
		public System.Collections.Generic.List<global::UnitInfo> gdm()
		{
			System.Collections.Generic.List<global::UnitInfo> list = new System.Collections.Generic.List<global::UnitInfo>();
			System.Collections.Generic.Dictionary<int, int>.Enumerator enumerator = this.presetUnitJobs.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					System.Collections.Generic.KeyValuePair<int, int> current = enumerator.Current;
					global::UnitInfo unitInfo = global::MainDataManager.GetStageManager().ggz(current.Key);
					unitInfo.JOB_IDX = current.Value;
					unitInfo.LEVEL = 30;
					unitInfo.ACTIVE_SKILL_IDX = unitInfo.JOB.ACTIVE_SKILL_IDX;
					list.Add(unitInfo);
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			return list;
		}

		public void B(bool isFirst, EU.QS callback)
		{
			RequestFindOpponent(isFirst, callback);
		}

		/// <summary>
		/// is_first is sent as "1" or "0"; when an opponent is still set, its USER_SEQ goes along
		/// as cancel_target_user_seq.
		/// </summary>
		private void RequestFindOpponent(bool isFirst, EU.QS callback)
		{
			QP q = new QP("battle/find_opponent");
			string value;
			if (isFirst)
			{
				value = "1";
			}
			else
			{
				value = "0";
			}
			q.C("is_first", value);
			ANB aNB = gck();
			if (aNB != null)
			{
				q.B("cancel_target_user_seq", aNB.USER_SEQ);
			}
			q.B(new YO.VO(delegate(string data)
			{
				callback.Invoke(ParseOpponent(data, true));
			}), null);
		}

		/// <summary>
		/// With ALERT set, a new ANB carries only a message chosen by RESULT_CODE; otherwise the
		/// reply itself becomes the ANB.
		/// </summary>
		private ANB ParseOpponent(string data, bool refreshResources)
		{
			ANB aNB = null;
			GameLog.Print("data " + data);
			VLB vLB = LitJson2.JsonMapper.ToObject<VLB>(data);
			if (vLB.ALERT)
			{
				aNB = new ANB();
				string text = string.Empty;
				switch (vLB.RESULT_CODE)
				{
				case "E_BATTLE_FIND_CHECK_TIME":
					text = "점검 시간 동안 리그 대전 입장이 제한됩니다.\n불편을 드려 죄송합니다.";
					break;
				case "E_BATTLE_FIND_RANKING_INFO":
					text = "랭킹 정보 조회 중 오류가 발생했습니다.";
					break;
				case "E_BATTLE_FIND_RAKNING_INIT":
					text = "랭킹 초기화 작업 중으로 리그 전투가 불가능합니다.";
					break;
				case "E_BATTLE_USE_LEAGUE_TICKET":
					text = "리그 입장 티켓 차감 중 오류가 발생했습니다.";
					break;
				}
				// A RESULT_CODE outside the four cases leaves text empty, so MSG is MR.B of "".
				aNB.MSG = MR.B(text);
			}
			else
			{
				aNB = LitJson2.JsonMapper.ToObject<ANB>(data);
				// A non-zero LOGIN_READY_USER_SEQ triggers a BATTLE_END message to that user;
				// refreshResources (true for the league search, false for the arena one) decides
				// whether MEB.VBB.H is passed first.
				if (aNB.LOGIN_READY_USER_SEQ != 0L)
				{
					if (refreshResources)
					{
						global::MainDataManager.GetEquipCharManager().B(MEB.VBB.H);
					}
					SendBattleEndMessage(aNB.LOGIN_READY_USER_SEQ);
				}
			}
			return aNB;
		}

		public void B(EU.QS callback)
		{
			RequestFindArenaOpponent(callback);
		}

		private void RequestFindArenaOpponent(EU.QS callback)
		{
			QP q = new QP("battle/find_arena_opponent");
			q.B(new YO.VO(delegate(string data)
			{
				callback.Invoke(ParseOpponent(data, false));
			}), null);
		}

		public void B(long defenceUserSeq, EU.MS callback)
		{
			RequestPayLeagueCost(defenceUserSeq, callback);
		}

		/// <summary>
		/// Sends the defender seq and returns the parsed VLB; the reply text is also logged.
		/// </summary>
		private void RequestPayLeagueCost(long defenceUserSeq, EU.MS callback)
		{
			QP q = new QP("battle/pay_league_cost");
			q.B("defence_user_seq", defenceUserSeq);
			q.B(new YO.VO(delegate(string data)
			{
				callback(ParsePayLeagueCost(data));
			}), null);
		}

		private VLB ParsePayLeagueCost(string data)
		{
			GameLog.Print("data " + data);
			VLB result = LitJson2.JsonMapper.ToObject<VLB>(data);
			return result;
		}

		public void D(long defenceUserSeq, EU.MS callback)
		{
			QP q = new QP("battle/lock_target_user");
			q.B("defence_user_seq", defenceUserSeq);
			q.B(new YO.VO(delegate(string data)
			{
				callback(ParseLockTarget(data));
			}), null);
		}

		private VLB ParseLockTarget(string data)
		{
			VLB result = LitJson2.JsonMapper.ToObject<VLB>(data);
			return result;
		}

		public void B(long targetUserSeq, EU.NS callback)
		{
			RequestLeagueReward(targetUserSeq, callback);
		}

		private void RequestLeagueReward(long targetUserSeq, EU.NS callback)
		{
			QP q = new QP("battle/league_reward");
			q.B("target_user_seq", targetUserSeq);
			q.B(new YO.VO(delegate(string data)
			{
				callback(ParseBattleReward(data));
			}), null);
		}

		public void D(long targetUserSeq, EU.NS callback)
		{
			RequestArenaReward(targetUserSeq, callback);
		}

		private void RequestArenaReward(long targetUserSeq, EU.NS callback)
		{
			QP q = new QP("battle/arena_reward");
			q.B("target_user_seq", targetUserSeq);
			q.B(new YO.VO(delegate(string data)
			{
				callback(ParseBattleReward(data));
			}), null);
		}

		/// <summary>
		/// Shared by the league and arena reward calls; the reply text is logged and parsed into an
		/// FLB.
		/// </summary>
		private FLB ParseBattleReward(string data)
		{
			GameLog.Print("DATA : " + data);
			FLB result = LitJson2.JsonMapper.ToObject<FLB>(data);
			return result;
		}

		public void B(long targetUserSeq, int grade, int clearTime, string ct, EU.OS callback)
		{
			SendLeagueVictory(targetUserSeq, grade, clearTime, ct, callback);
		}

		/// <summary>
		/// First league victory call: on success MEB.VBB.G is passed and the result parsed; if the
		/// error delegate runs, RetryLeagueVictory sends the same fields to league_victory2.
		/// </summary>
		private void SendLeagueVictory(long targetUserSeq, int grade, int clearTime, string ct, EU.OS callback)
		{
			string hash = CreateBattleHash("SQ" + grade.ToString());
			QP q = new QP("battle/league_victory");
			q.B("target_user_seq", targetUserSeq);
			q.B("grade", grade);
			q.B("clear_time", clearTime);
			q.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
			q.C("battle_id2", hash);
			q.C("ct", ct);
			q.C("bsd", HK.B(global::BattleScript.instance.Q()));
			q.B<string>(delegate(string data)
			{
				global::MainDataManager.GetEquipCharManager().B(MEB.VBB.G);
				callback.Invoke(ParseBattleResult(data));
			}, delegate(string error)
			{
				RetryLeagueVictory(targetUserSeq, grade, clearTime, ct, callback);
			});
		}

		/// <summary>
		/// The hash and bsd are computed again rather than reused; here the error delegate parses
		/// the error text too, so callback always receives an HLB.
		/// </summary>
		private void RetryLeagueVictory(long targetUserSeq, int grade, int clearTime, string ct, EU.OS callback)
		{
			string hash = CreateBattleHash("SQ" + grade.ToString());
			QP q = new QP("battle/league_victory2");
			q.B("target_user_seq", targetUserSeq);
			q.B("grade", grade);
			q.B("clear_time", clearTime);
			q.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
			q.C("battle_id2", hash);
			q.C("ct", ct);
			q.C("bsd", HK.B(global::BattleScript.instance.Q()));
			q.B<string>(delegate(string data)
			{
				global::MainDataManager.GetEquipCharManager().B(MEB.VBB.G);
				callback.Invoke(ParseBattleResult(data));
			}, delegate(string error)
			{
				global::MainDataManager.GetEquipCharManager().B(MEB.VBB.G);
				callback.Invoke(ParseBattleResult(error));
			});
		}

		public void E(long targetUserSeq, int grade, int clearTime, string ct, EU.OS callback)
		{
			SendBuddyVictory(targetUserSeq, grade, clearTime, ct, callback);
		}

		/// <summary>
		/// Same fields as the league victory on buddy_victory, without the MEB.VBB.G step on either
		/// path.
		/// </summary>
		private void SendBuddyVictory(long targetUserSeq, int grade, int clearTime, string ct, EU.OS callback)
		{
			string hash = CreateBattleHash("SQ" + grade.ToString());
			QP q = new QP("battle/buddy_victory");
			q.B("target_user_seq", targetUserSeq);
			q.B("grade", grade);
			q.B("clear_time", clearTime);
			q.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
			q.C("battle_id2", hash);
			q.C("ct", ct);
			q.C("bsd", HK.B(global::BattleScript.instance.Q()));
			q.B<string>(delegate(string data)
			{
				callback.Invoke(ParseBattleResult(data));
			}, delegate(string error)
			{
				RetryBuddyVictory(targetUserSeq, grade, clearTime, ct, callback);
			});
		}

		private void RetryBuddyVictory(long targetUserSeq, int grade, int clearTime, string ct, EU.OS callback)
		{
			string hash = CreateBattleHash("SQ" + grade.ToString());
			QP q = new QP("battle/buddy_victory2");
			q.B("target_user_seq", targetUserSeq);
			q.B("grade", grade);
			q.B("clear_time", clearTime);
			q.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
			q.C("battle_id2", hash);
			q.C("ct", ct);
			q.C("bsd", HK.B(global::BattleScript.instance.Q()));
			q.B<string>(delegate(string data)
			{
				callback.Invoke(ParseBattleResult(data));
			}, delegate(string error)
			{
				callback.Invoke(ParseBattleResult(error));
			});
		}

		public void B(long targetUserSeq, int grade, int clearTime, string ct, EU.PS callback)
		{
			SendArenaVictory(targetUserSeq, grade, clearTime, ct, callback);
		}

		/// <summary>
		/// Adds is_realtime "1" only when GetLeagueManager().gdf() is true; the result goes through
		/// ParseArenaResult instead of ParseBattleResult.
		/// </summary>
		private void SendArenaVictory(long targetUserSeq, int grade, int clearTime, string ct, EU.PS callback)
		{
			string hash = CreateBattleHash("SQ" + grade.ToString());
			QP q = new QP("battle/arena_victory");
			q.B("target_user_seq", targetUserSeq);
			q.B("grade", grade);
			q.B("clear_time", clearTime);
			q.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
			q.C("battle_id2", hash);
			q.C("ct", ct);
			q.C("bsd", HK.B(global::BattleScript.instance.Q()));
			if (global::MainDataManager.GetLeagueManager().gdf())
			{
				q.C("is_realtime", "1");
			}
			q.B<string>(delegate(string data)
			{
				global::MainDataManager.GetEquipCharManager().B(MEB.VBB.G);
				callback.Invoke(ParseArenaResult(data));
			}, delegate(string error)
			{
				RetryArenaVictory(targetUserSeq, grade, clearTime, ct, callback);
			});
		}

		private void RetryArenaVictory(long targetUserSeq, int grade, int clearTime, string ct, EU.PS callback)
		{
			string hash = CreateBattleHash("SQ" + grade.ToString());
			QP q = new QP("battle/arena_victory2");
			q.B("target_user_seq", targetUserSeq);
			q.B("grade", grade);
			q.B("clear_time", clearTime);
			q.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
			q.C("battle_id2", hash);
			q.C("ct", ct);
			q.C("bsd", HK.B(global::BattleScript.instance.Q()));
			if (global::MainDataManager.GetLeagueManager().gdf())
			{
				q.C("is_realtime", "1");
			}
			q.B<string>(delegate(string data)
			{
				global::MainDataManager.GetEquipCharManager().B(MEB.VBB.G);
				callback.Invoke(ParseArenaResult(data));
			}, delegate(string error)
			{
				global::MainDataManager.GetEquipCharManager().B(MEB.VBB.G);
				callback.Invoke(ParseArenaResult(error));
			});
		}

		/// <summary>
		/// Both reply handlers are empty, so nothing is read back from update_stage_status.
		/// </summary>
		public void J(string status, string battleType)
		{
			QP q = new QP("user_resource/update_stage_status");
			q.C("battle_type", battleType);
			q.C("status", status);
			q.B(new YO.VO(OnUpdateStageStatus), new System.Action<string>(OnUpdateStageStatusError));
		}

		/// <summary>
		/// Shared by league and buddy results: passes an empty string to GetLeagueManager().G,
		/// sends BATTLE_END when LOGIN_READY_USER_SEQ is non-zero, then moves the opponent's seq
		/// into lastOpponentSeq and clears the opponent.
		/// </summary>
		private HLB ParseBattleResult(string data)
		{
			HLB hLB = LitJson2.JsonMapper.ToObject<HLB>(data);
			global::MainDataManager.GetLeagueManager().G(string.Empty);
			if (hLB.LOGIN_READY_USER_SEQ != 0L)
			{
				SendBattleEndMessage(hLB.LOGIN_READY_USER_SEQ);
			}
			// opponent must still be set here; a second parse after it was cleared, or a result
			// with no opponent, throws a NullReferenceException.
			this.lastOpponentSeq = this.opponent.USER_SEQ;
			B((ANB)null);
			return hLB;
		}

		/// <summary>
		/// Like ParseBattleResult but sends no BATTLE_END message and also passes false to
		/// GetLeagueManager().D.
		/// </summary>
		private ILB ParseArenaResult(string data)
		{
			ILB iLB = LitJson2.JsonMapper.ToObject<ILB>(data);
			global::MainDataManager.GetLeagueManager().G(string.Empty);
			this.lastOpponentSeq = this.opponent.USER_SEQ;
			B((ANB)null);
			global::MainDataManager.GetLeagueManager().D(false);
			return iLB;
		}

		public long gde()
		{
			return this.lastOpponentSeq;
		}

		public void B(long targetUserSeq, int clearTime, string ct, EU.OS callback)
		{
			SendLeagueDefeat(targetUserSeq, clearTime, ct, callback);
		}

		/// <summary>
		/// Defeat reports send the three alive counts stored by the seven-int C, so that call must
		/// come first or the counts from an earlier battle (or 0) go out.
		/// </summary>
		private void SendLeagueDefeat(long targetUserSeq, int clearTime, string ct, EU.OS callback)
		{
			string hash = CreateBattleHash("SQ");
			QP q = new QP("battle/league_defeat");
			q.B("target_user_seq", targetUserSeq);
			q.B("alive_myunit_cnt", this.aliveMyUnitCount);
			q.B("alive_helper_cnt", this.aliveHelperCount);
			q.B("alive_enemy_cnt", this.aliveEnemyCount);
			q.B("clear_time", clearTime);
			q.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
			q.C("battle_id2", hash);
			q.C("ct", ct);
			q.C("bsd", HK.B(global::BattleScript.instance.Q()));
			q.B<string>(delegate(string data)
			{
				callback.Invoke(ParseBattleResult(data));
			}, delegate(string error)
			{
				RetryLeagueDefeat(targetUserSeq, clearTime, ct, callback);
			});
			// Set as soon as the call is built, whatever the reply; RetryLeagueDefeat sets it
			// again.
			PlayerPrefsUtil.SetString("IS_SHOW_PACKAGE_PURCHASE", "Y", false, false);
		}

		private void RetryLeagueDefeat(long targetUserSeq, int clearTime, string ct, EU.OS callback)
		{
			string hash = CreateBattleHash("SQ");
			QP q = new QP("battle/league_defeat2");
			q.B("target_user_seq", targetUserSeq);
			q.B("alive_myunit_cnt", this.aliveMyUnitCount);
			q.B("alive_helper_cnt", this.aliveHelperCount);
			q.B("alive_enemy_cnt", this.aliveEnemyCount);
			q.B("clear_time", clearTime);
			q.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
			q.C("battle_id2", hash);
			q.C("ct", ct);
			q.C("bsd", HK.B(global::BattleScript.instance.Q()));
			q.B<string>(delegate(string data)
			{
				callback.Invoke(ParseBattleResult(data));
			}, delegate(string error)
			{
				callback.Invoke(ParseBattleResult(error));
			});
			PlayerPrefsUtil.SetString("IS_SHOW_PACKAGE_PURCHASE", "Y", false, false);
		}

		public void E(long targetUserSeq, int clearTime, string ct, EU.OS callback)
		{
			SendBuddyDefeat(targetUserSeq, clearTime, ct, callback);
		}

		/// <summary>
		/// Buddy defeats follow the league defeat flow but never set IS_SHOW_PACKAGE_PURCHASE.
		/// </summary>
		private void SendBuddyDefeat(long targetUserSeq, int clearTime, string ct, EU.OS callback)
		{
			string hash = CreateBattleHash("SQ");
			QP q = new QP("battle/buddy_defeat");
			q.B("target_user_seq", targetUserSeq);
			q.B("alive_myunit_cnt", this.aliveMyUnitCount);
			q.B("alive_helper_cnt", this.aliveHelperCount);
			q.B("alive_enemy_cnt", this.aliveEnemyCount);
			q.B("clear_time", clearTime);
			q.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
			q.C("battle_id2", hash);
			q.C("ct", ct);
			q.C("bsd", HK.B(global::BattleScript.instance.Q()));
			q.B<string>(delegate(string data)
			{
				callback.Invoke(ParseBattleResult(data));
			}, delegate(string error)
			{
				RetryBuddyDefeat(targetUserSeq, clearTime, ct, callback);
			});
		}

		private void RetryBuddyDefeat(long targetUserSeq, int clearTime, string ct, EU.OS callback)
		{
			string hash = CreateBattleHash("SQ");
			QP q = new QP("battle/buddy_defeat2");
			q.B("target_user_seq", targetUserSeq);
			q.B("alive_myunit_cnt", this.aliveMyUnitCount);
			q.B("alive_helper_cnt", this.aliveHelperCount);
			q.B("alive_enemy_cnt", this.aliveEnemyCount);
			q.B("clear_time", clearTime);
			q.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
			q.C("battle_id2", hash);
			q.C("ct", ct);
			q.C("bsd", HK.B(global::BattleScript.instance.Q()));
			q.B<string>(delegate(string data)
			{
				callback.Invoke(ParseBattleResult(data));
			}, delegate(string error)
			{
				callback.Invoke(ParseBattleResult(error));
			});
		}

		public void B(long targetUserSeq, int clearTime, string ct, EU.PS callback)
		{
			SendArenaDefeat(targetUserSeq, clearTime, ct, callback);
		}

		/// <summary>
		/// Arena defeats combine the defeat fields with the arena is_realtime rule and parse into
		/// an ILB; both this and its retry set IS_SHOW_PACKAGE_PURCHASE.
		/// </summary>
		private void SendArenaDefeat(long targetUserSeq, int clearTime, string ct, EU.PS callback)
		{
			string hash = CreateBattleHash("SQ");
			QP q = new QP("battle/arena_defeat");
			q.B("target_user_seq", targetUserSeq);
			q.B("alive_myunit_cnt", this.aliveMyUnitCount);
			q.B("alive_helper_cnt", this.aliveHelperCount);
			q.B("alive_enemy_cnt", this.aliveEnemyCount);
			q.B("clear_time", clearTime);
			q.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
			q.C("battle_id2", hash);
			q.C("ct", ct);
			q.C("bsd", HK.B(global::BattleScript.instance.Q()));
			if (global::MainDataManager.GetLeagueManager().gdf())
			{
				q.C("is_realtime", "1");
			}
			q.B<string>(delegate(string data)
			{
				callback.Invoke(ParseArenaResult(data));
			}, delegate(string error)
			{
				RetryArenaDefeat(targetUserSeq, clearTime, ct, callback);
			});
			PlayerPrefsUtil.SetString("IS_SHOW_PACKAGE_PURCHASE", "Y", false, false);
		}

		private void RetryArenaDefeat(long targetUserSeq, int clearTime, string ct, EU.PS callback)
		{
			string hash = CreateBattleHash("SQ");
			QP q = new QP("battle/arena_defeat2");
			q.B("target_user_seq", targetUserSeq);
			q.B("alive_myunit_cnt", this.aliveMyUnitCount);
			q.B("alive_helper_cnt", this.aliveHelperCount);
			q.B("alive_enemy_cnt", this.aliveEnemyCount);
			q.B("clear_time", clearTime);
			q.C("battle_id", global::MainDataManager.GetLeagueManager().gdc());
			q.C("battle_id2", hash);
			q.C("ct", ct);
			q.C("bsd", HK.B(global::BattleScript.instance.Q()));
			if (global::MainDataManager.GetLeagueManager().gdf())
			{
				q.C("is_realtime", "1");
			}
			q.B<string>(delegate(string data)
			{
				callback.Invoke(ParseArenaResult(data));
			}, delegate(string error)
			{
				callback.Invoke(ParseArenaResult(error));
			});
			PlayerPrefsUtil.SetString("IS_SHOW_PACKAGE_PURCHASE", "Y", false, false);
		}

		public void I(string mode)
		{
			this.battleMode = mode;
		}

		public string gdn()
		{
			return this.battleMode;
		}

		// 이름이 다른 호출들 (같은 것을 한다)
		public void setTeams(string mode)
		{
			this.I(mode);
		}

		public void requestGetDefenceTeam(long userSeq, EU.LS callback)
		{
			this.B(userSeq, callback);
		}

		/// <summary>
		/// The flag and log seq are stored before the call is built, so gcq and gdo answer for this
		/// replay even before the reply arrives.
		/// </summary>
		public void B(long logSeq, bool flag, long targetUserSeq)
		{
			this.isReplayFlag = flag;
			this.replayLogSeq = logSeq;
			QP q = new QP("battle/replay");
			q.B("log_seq", logSeq);
			q.B("target_user_seq", targetUserSeq);
			q.B(new YO.VO(J), null);
		}

		public bool gcq()
		{
			return this.isReplayFlag;
		}

		public long gdo()
		{
			return this.replayLogSeq;
		}

		/// <summary>
		/// Reply handler for the replay call: stores the data, switches the mode to REPLAY and then
		/// loads LoadingScene.
		/// </summary>
		public void J(string data)
		{
			this.replayData = data;
			I("REPLAY");
			global::MainDataManager.LoadLevel("LoadingScene");
		}

		public string gdq()
		{
			return this.replayData;
		}

		public void C(bool flag)
		{
			this.optionFlag = flag;
		}

		public bool gcu()
		{
			return this.optionFlag;
		}

		public void K(string text)
		{
			this.extraText = text;
		}

		public string gdt()
		{
			return this.extraText;
		}

		/// <summary>
		/// log_seq goes as a string and the reply is read by gdb into a list of ELB.
		/// </summary>
		public void B(long logSeq, EU.TS callback)
		{
			QP q = new QP("battle/league_result");
			q.C("log_seq", logSeq.ToString());
			q.B(new YO.VO(delegate(string data)
			{
				callback(gdb(data));
			}), null);
		}

		public System.Collections.Generic.List<ELB> gdb(string data)
		{
			System.Collections.Generic.List<ELB> list = LitJson2.JsonMapper.ToObject<System.Collections.Generic.List<ELB>>(data);
			return list;
		}

		public void C(long battleSeq)
		{
			this.revengeBattleSeq = battleSeq;
		}

		public long gdr()
		{
			return this.revengeBattleSeq;
		}

		/// <summary>
		/// Sends revengeBattleSeq from C(long battleSeq); when the reply arrives, OnStartRevenge
		/// passes MEB.VBB.C.
		/// </summary>
		public void gdu()
		{
			QP q = new QP("battle/start_revenge");
			q.C("battle_seq", this.revengeBattleSeq.ToString());
			q.B(new YO.VO(OnStartRevenge), null);
		}

		public void M(string data)
		{
		}

		/// <summary>
		/// is_random_attack is sent as "1" or "0"; the reply goes through OnCancelLeague to
		/// N(string).
		/// </summary>
		public void B(long cancelTargetUserSeq, bool isRandomAttack)
		{
			QP q = new QP("battle/cancel_league");
			q.C("cancel_target_user_seq", cancelTargetUserSeq.ToString());
			string value;
			if (isRandomAttack)
			{
				value = "1";
			}
			else
			{
				value = "0";
			}
			q.C("is_random_attack", value);
			q.B(new YO.VO(OnCancelLeague), null);
		}

		/// <summary>
		/// A LONG_VALUE above 0 is a user seq to notify with BATTLE_END; MEB.VBB.H is then passed
		/// and the opponent cleared in all cases.
		/// </summary>
		public void N(string data)
		{
			VLB vLB = LitJson2.JsonMapper.ToObject<VLB>(data);
			if (vLB.LONG_VALUE > 0L)
			{
				SendBattleEndMessage(vLB.LONG_VALUE);
			}
			global::MainDataManager.GetEquipCharManager().B(MEB.VBB.H);
			B((ANB)null);
		}

		/// <summary>
		/// from is the current user's seq from gmq(), to is the given seq, both as decimal strings,
		/// and type is BATTLE_END; the message goes to BR.gbk().C.
		/// </summary>
		private void SendBattleEndMessage(long targetUserSeq)
		{
			UserLoginInfo gmq = global::MainDataManager.GetEquipCharManager().gmq();
			BR.PQ data = new BR.PQ();
			data.from = gmq.USER_SEQ.ToString();
			data.to = targetUserSeq.ToString();
			data.type = "BATTLE_END";
			BR.gbk().C(data);
		}

		public void B(long targetUserSeq, string type, EU.MS callback)
		{
			RequestStartBattle(targetUserSeq, type, callback);
		}

		/// <summary>
		/// Handles the reply before callback: a success with RESULT_CODE LOCKED returns early and
		/// callback is never called.
		/// </summary>
		private void RequestStartBattle(long targetUserSeq, string type, EU.MS callback)
		{
			QP q = new QP("battle/start_battle");
			q.C("target_user_seq", targetUserSeq.ToString());
			q.C("type", type);
			q.B(new YO.VO(delegate(string data)
			{
				VLB vLB = ParseStartBattle(data);
				if (vLB.RESULT && vLB.RESULT_CODE == "LOCKED")
				{
					return;
				}
				if (!vLB.RESULT)
				{
					// Default text for a failure whose code is not matched below; a matched code
					// replaces it, and either way RESULT_MSG is overwritten with MR.B of the text.
					string text = "오류가 발생했습니다.\n잠시 후 다시 이용해 주세요.";
					switch (vLB.RESULT_CODE)
					{
					case "E_BATTLE_CHECK_TIME":
						text = "점검 시간 동안 리그 대전 입장이 제한됩니다.\n불편을 드려 죄송합니다.";
						break;
					case "E_BATTLE_RANKING_INFO":
						text = "랭킹 정보 조회 중 오류가 발생했습니다.";
						break;
					case "E_BATTLE_RANKING_INIT":
						text = "랭킹 초기화 작업 중으로 리그 전투가 불가능합니다.";
						break;
					case "E_BATTLE_ENTER_LEAGUE":
						text = "리그 입장 중 오류가 발생했습니다.";
						break;
					case "E_BATTLE_ENTER_ARENA":
						text = "아레나 대전 입장 중 오류가 발생했습니다.";
						break;
					case "E_BATTLE_LEAGUE_TICKET":
						text = "리그 입장 티켓이 부족합니다.";
						break;
					case "E_BATTLE_UPDATE_TIME_LEAGUE_TICKET":
						text = "리그 입장 티켓 업데이트 시간 변경 중 오류가 발생했습니다.";
						break;
					case "E_BATTLE_USE_LEAGUE_TICKET":
						text = "리그 입장 티켓 차감 중 오류가 발생했습니다.";
						break;
					}
					vLB.RESULT_MSG = MR.B(text);
				}
				callback(vLB);
			}), null);
		}

		private VLB ParseStartBattle(string data)
		{
			VLB result = LitJson2.JsonMapper.ToObject<VLB>(data);
			return result;
		}

		public void B(StageInfo stage)
		{
			this.stageInfo = stage;
		}

		public StageInfo gcn()
		{
			return this.stageInfo;
		}

		public void D(bool realtime)
		{
			this.isRealtime = realtime;
		}

		public bool gdf()
		{
			return this.isRealtime;
		}

		public void B(EU.MS callback)
		{
			QP q = new QP("battle/check_arena_active");
			q.B(new YO.VO(delegate(string data)
			{
				callback(ParseArenaActive(data));
			}), null);
		}

		/// <summary>
		/// When neither RESULT nor ALERT is set, RESULT_MSG is blanked so the caller gets an empty
		/// message.
		/// </summary>
		private VLB ParseArenaActive(string data)
		{
			VLB vLB = LitJson2.JsonMapper.ToObject<VLB>(data);
			if (!vLB.RESULT && !vLB.ALERT)
			{
				vLB.RESULT_MSG = string.Empty;
			}
			return vLB;
		}

		/// <summary>
		/// The target seq comes from GetLeagueManager().gck(), so an opponent must be set there
		/// before this call.
		/// </summary>
		public void C(EU.MS callback)
		{
			QP q = new QP("battle/cancel_arena");
			q.B("target_user_seq", global::MainDataManager.GetLeagueManager().gck().USER_SEQ);
			q.B(new YO.VO(delegate(string data)
			{
				callback(ParseCancelArena(data));
			}), null);
		}

		private VLB ParseCancelArena(string data)
		{
			VLB result = LitJson2.JsonMapper.ToObject<VLB>(data);
			return result;
		}

		/// <summary>
		/// Shows the alert only when the 00_Common object with a MainViewController exists;
		/// otherwise nothing happens. Confirming leads to OnOpponentDisconnected and the arena
		/// cancel.
		/// </summary>
		public void M()
		{
			if (UnityEngine.GameObject.Find("00_Common") != null && UnityEngine.GameObject.Find("00_Common").GetComponent<global::MainViewController>() != null)
			{
				global::MainViewController component = UnityEngine.GameObject.Find("00_Common").GetComponent<global::MainViewController>();
				string text = MR.B("상대방의 연결이 끊겼습니다.");
				component.alert(text, new global::MainViewController.confirmCallBack(OnOpponentDisconnected), 0f);
			}
		}

		/// <summary>
		/// Same lookup as M(); confirming runs OnConnectionClosed, which cancels the boss battle.
		/// </summary>
		public void N()
		{
			if (UnityEngine.GameObject.Find("00_Common") != null && UnityEngine.GameObject.Find("00_Common").GetComponent<global::MainViewController>() != null)
			{
				global::MainViewController component = UnityEngine.GameObject.Find("00_Common").GetComponent<global::MainViewController>();
				string text = MR.B("다른 사용자와의 연결이 종료되었습니다.");
				component.alert(text, new global::MainViewController.confirmCallBack(OnConnectionClosed), 0f);
			}
		}

		/// <summary>
		/// Sends the stage from gcn(), which must be set, and hands callback to q.C.
		/// </summary>
		public void B(System.Action<VLB> callback)
		{
			QP q = new QP("battle/cancel_boss");
			StageInfo data = gcn();
			q.B("stage", data.STAGE);
			q.C(callback, null);
		}

		private static void OnEndBattleInfo(string data)
		{
			global::MainDataManager.GetLeagueManager().G(string.Empty);
		}

		private static void OnCheckLeagueExit(string data)
		{
			VLB vLB = LitJson2.JsonMapper.ToObject<VLB>(data);
			if (vLB.RESULT)
			{
				global::MainDataManager.GetEquipCharManager().B(MEB.VBB.C);
			}
		}

		private static void OnUpdateStageStatus(string data)
		{
		}

		private static void OnUpdateStageStatusError(string error)
		{
		}

		private static void OnStartRevenge(string data)
		{
			global::MainDataManager.GetEquipCharManager().B(MEB.VBB.C);
		}

		private void OnCancelLeague(string data)
		{
			N(data);
		}

		/// <summary>
		/// Static, so it reaches the manager through GetLeagueManager() and cancels with
		/// OnCancelArena as the reply handler.
		/// </summary>
		private static void OnOpponentDisconnected()
		{
			global::MainDataManager.GetLeagueManager().C(new EU.MS(OnCancelArena));
		}

		private static void OnConnectionClosed()
		{
			global::MainDataManager.GetLeagueManager().B(new System.Action<VLB>(OnCancelBoss));
		}

		/// <summary>
		/// MEB.VBB.C is passed only when RESULT is true, but the mode is set to BATTLE and
		/// LoadingScene loaded in every case, failure included.
		/// </summary>
		private static void OnCancelArena(VLB result)
		{
			if (result.RESULT)
			{
				global::MainDataManager.GetEquipCharManager().B(MEB.VBB.C);
			}
			global::MainDataManager.GetLeagueManager().I("BATTLE");
			global::MainDataManager.LoadLevel("LoadingScene");
		}

		/// <summary>
		/// Same ending as OnCancelArena, for the boss cancel reply.
		/// </summary>
		private static void OnCancelBoss(VLB result)
		{
			if (result.RESULT)
			{
				global::MainDataManager.GetEquipCharManager().B(MEB.VBB.C);
			}
			global::MainDataManager.GetLeagueManager().I("BATTLE");
			global::MainDataManager.LoadLevel("LoadingScene");
		}

		// BattleDataManager (the result screens' name for this manager): what the boss, infinite and replay
		// result screens ask that no member above holds
		// 보스 전투의 아이디: 초대받아 정해진 것 (SetBattleBoss), 없으면 이 전투의 아이디
		public string GetBossBattleID()
		{
			return string.IsNullOrEmpty(this.battleBossId) ? this.gdc() : this.battleBossId;
		}

		// 무한 던전: 이번 전투에서 쓰러뜨린 적 (나온 적 - 남은 적)
		public int KillCnt
		{
			// Count from the seven-int C's sixth argument minus the alive enemies: 12 and 3 give
			// 9; if more are alive than that count, the result is negative.
			get { return this.G() - this.gcr(); }
		}

		// 아레나의 승리 화면 (ResultVictoryArenaController): 최고 연승 수 (있으면 별 하나). 그 수를 주는 답도,
		// 적는 코드도 없다: 아레나의 답 (ILB) 은 이번 연승 (VICTORY_CNT) 만 준다
		public int GetMaxContinueVictoryCnt()
		{
			return 0;
		}
	}
}
