using System.Collections.Generic;
using UnityEngine;
using A;

// 전투의 시작과 끝: EU 가 든 두 편 (우리 팀 gco, 적의 웨이브들 gcl) 을 팀 (KO) 과 편 (OO) 으로 세우고,
// 적이 모두 쓰러지면 다음 웨이브나 승리, 우리 편이 모두 쓰러지면 패배: 남은 수를 EU 에 적고 결과 화면을 띄운다.
public partial class BattleScript
{
	// 결과 화면의 원본 (장면에서 꺼져 있다): 끝나면 복사해서 켠다
	public GameObject victoryResult;
	public GameObject defeatResult;

	// 다른 전투의 결과 화면 원본: 보스 던전의 승리와 패배, 무한 던전 (끝나면 처치 수), 리플레이 (EU 의 모드 "REPLAY")
	public GameObject bossVictoryResult;
	public GameObject bossDefeatResult;
	public GameObject infiniteResult;
	public GameObject replayResult;

	// 아레나 (EU 의 arena_league) 의 승리와 패배 화면 원본
	public GameObject arenaVictoryResult;
	public GameObject arenaDefeatResult;

	// 유닛 머리 위의 체력 막대 (SliderFade) 의 원본
	public GameObject healthSlider;

	// 적의 몇 번째 웨이브인가 (1 부터)
	public int waveCount;

	// 끝났는가, 이겼는가
	public bool finished;
	public bool victory;

	// 장면이 열릴 때: EU 가 전투 (전투 아이디와 우리 팀) 를 들고 있으면 차린다
	private void SetUpFromBattleManager()
	{
		// Skipped when there is no data manager or the teams already exist, so a second call keeps
		// the current battle.
		if (MainDataManager.instance == null || this.ourTeam != null)
		{
			return;
		}
		EU battle = MainDataManager.GetLeagueManager();
		// Replay is checked before the id and team check, so a replay starts even without them.
		if (battle != null && battle.gdn() == "REPLAY" && !string.IsNullOrEmpty(battle.gdq()))
		{
			this.SetUpReplay(battle.gdq());
			return;
		}
		if (battle == null || string.IsNullOrEmpty(battle.gdc()) || battle.gco() == null)
		{
			return;
		}
		this.SetUp(battle.gco(), battle.gcl(), battle.gcd());
	}

	// 두 편을 세운다: 우리 편 (왼쪽, 첫 웨이브뿐) 과 적 (오른쪽, 웨이브마다 한 무리, 스킬은 스스로 쓴다). league: 리그의 팀 설정
	public void SetUp(List<UnitInfo> ours, List<List<UnitInfo>> enemyWaves, bool league)
	{
		UN config = UN.gah(league);
		TK ourSide = new TK(ours, 0L, 0, 0, false);
		ourSide.isLeftTeam = true;
		TK enemySide = new TK(enemyWaves, 0L, 0, 0, false);
		enemySide.autoJobSkill = true;
		enemySide.autoBurstSkill = true;
		this.ourTeam = new OO();
		this.ourTeam.B(new KO[] { new KO(this, config, ourSide, true) });
		this.enemyTeam = new OO();
		this.enemyTeam.B(new KO[] { new KO(this, config, enemySide, false) });
		// The end handlers and health bars are wired before SpawnMembers, so spawned units are
		// already hooked up.
		this.ourTeam.onAllTeamsOut += this.OnOurTeamOut;
		this.enemyTeam.onAllTeamsOut += this.OnEnemyTeamOut;
		foreach (OO side in new OO[] { this.ourTeam, this.enemyTeam })
		{
			side.teams[0].SetHealthSliderResource(this.healthSlider);
			side.onHit += this.ShowHealthBar;
		}
		// The first wave counts as 1.
		this.waveCount = 1;
		this.ourTeam.teams[0].SpawnMembers(false);
		this.enemyTeam.teams[0].SpawnMembers(false);
	}

	// 유닛이 나오거나 쓰러지면: 살아 있는 동안 그 체력 막대를 보인다
	private void ShowHealthBar(SM unit)
	{
		HL view = unit.afs as HL;
		if (view != null && view.aae != null)
		{
			view.aae.SetActive(!unit.C());
		}
	}

	// 적이 모두 쓰러졌다: 다음 웨이브가 있으면 이 틱이 끝난 뒤 들이고, 없으면 승리
	private void OnEnemyTeamOut()
	{
		KO enemies = this.enemyTeam.teams[0];
		VH next = enemies.TakeNextReinforcement();
		if (next == null)
		{
			// EndBattle is put off with J, so the current tick finishes before counts are read and
			// the screen opens.
			this.J(() => this.EndBattle(true));
			return;
		}
		// Counted before the wave joins, so the reported wave number includes this one.
		this.waveCount++;
		this.J(() => enemies.JoinReinforcement(next, II.E(this, enemies.ajg.gaf()), 0));
	}

	private void OnOurTeamOut()
	{
		this.J(() => this.EndBattle(false));
	}

	// 전투를 끝낸다: 시계를 멈추고, 남은 수를 EU 에 적고 (우리 유닛, 도우미, 적, 웨이브), 결과 화면을 켠다
	private void EndBattle(bool won)
	{
		// Both sides can fall in the same tick. This guard stops a second call from reporting
		// again or opening a second screen.
		if (this.finished)
		{
			return;
		}
		this.finished = true;
		this.victory = won;
		this.running = false;
		EU battle = MainDataManager.instance != null ? MainDataManager.GetLeagueManager() : null;
		if (battle != null)
		{
			int aliveMine = 0, mine = 0, aliveHelpers = 0, helpers = 0;
			foreach (SM unit in this.ourTeam.teams[0].aiv)
			{
				// A unit is a helper only when battle.C() is non-zero and equals its owner; with 0
				// every unit counts as the player's.
				bool helper = battle.C() != 0L && unit.acu.userSeq == battle.C();
				if (helper)
				{
					helpers++;
				}
				else
				{
					mine++;
				}
				if (!unit.C())
				{
					if (helper)
					{
						aliveHelpers++;
					}
					else
					{
						aliveMine++;
					}
				}
			}
			int aliveEnemies = 0, damage = 0;
			this.enemyTeam.B((SM unit) =>
			{
				if (!unit.C())
				{
					aliveEnemies++;
				}
				// Adds get_N minus aek, with a negative aek counted as 0. Example: N 1000 and aek
				// -50 adds 1000.
				damage += unit.get_N() - Mathf.Max(KYB.C(unit.aek), 0);
			});
			battle.myTotalDamage = damage;
			battle.C(aliveMine, mine, aliveHelpers, helpers, aliveEnemies, this.enemyTeam.teams[0].aiv.Count, this.waveCount);
		}
		// The result screen still opens without a data manager, using the plain victory or defeat
		// screen.
		GameObject screen = this.ResultScreen(battle, won);
		if (screen != null)
		{
			// The template stays inactive; only the copy is turned on, so the template can be
			// reused.
			GameObject shown = Object.Instantiate(screen) as GameObject;
			shown.SetActive(true);
		}
	}

	// 전투의 종류 (EU 의 B, 모드 gdn) 에 맞는 결과 화면의 원본, 장면에 없으면 스테이지 (리그) 의 것
	private GameObject ResultScreen(EU battle, bool won)
	{
		GameObject screen = null;
		// Replay comes before battle type. Any type without its own screen, or with an empty slot,
		// falls back to the plain screens.
		if (battle != null && battle.gdn() == "REPLAY")
		{
			screen = this.replayResult;
		}
		else if (battle != null && battle.B() == EU.BattleType.dungeon_infinite)
		{
			screen = this.infiniteResult;
		}
		else if (battle != null && battle.B() == EU.BattleType.dungeon_boss)
		{
			screen = won ? this.bossVictoryResult : this.bossDefeatResult;
		}
		else if (battle != null && battle.B() == EU.BattleType.arena_league)
		{
			screen = won ? this.arenaVictoryResult : this.arenaDefeatResult;
		}
		if (screen == null)
		{
			screen = won ? this.victoryResult : this.defeatResult;
		}
		return screen;
	}

	// 상대가 정해지면 (리그의 전투 준비): EU 가 든 두 편을 세우고 시계를 돌린다
	public void InvokeBattleReady()
	{
		this.SetUpFromBattleManager();
		// RB still runs when set-up was skipped because the teams already existed.
		this.RB();
	}

	// 다음 상대를 찾는 동안 유닛들의 모습을 내리고 (ReleaseImageAll), 찾으면 다시 보인다 (ReloadImageAll)
	public void ReleaseImageAll()
	{
		this.ShowUnits(false);
	}

	public void ReloadImageAll()
	{
		this.ShowUnits(true);
	}

	private void ShowUnits(bool visible)
	{
		foreach (TM element in this.elements)
		{
			AL view = element.afs;
			if (view != null && view.zy != null)
			{
				view.zy.SetActive(visible);
			}
		}
	}

	// 우리 유닛들 (영웅 번호_직업 번호, 쉼표로): 결과와 함께 서버에 보낸다 (ct)
	public string GetUnitIdxData()
	{
		List<string> units = new List<string>();
		foreach (UK unit in this.ourTeam.teams[0].aix)
		{
			// Format is heroIndex_jobIndex joined by commas, such as 12_3,15_1. An empty team
			// gives an empty string.
			units.Add(KYB.C(unit.heroIndex) + "_" + KYB.C(unit.jobIndex));
		}
		return string.Join(",", units.ToArray());
	}

	// 상대 편 유닛들이 어떻게 끝났는가 (영웅 번호_직업 번호:남은 체력, 쉼표로): 리그의 결과와 함께 서버에 보낸다
	public string getOppBattleResult()
	{
		List<string> units = new List<string>();
		this.enemyTeam.B((SM unit) =>
		{
			units.Add(KYB.C(unit.acu.heroIndex) + "_" + KYB.C(unit.acu.jobIndex) + ":" + Mathf.Max(KYB.C(unit.aek), 0));
		});
		return string.Join(",", units.ToArray());
	}

	// 우리 유닛이 스킬을 쓴 횟수 (영웅 번호:횟수, 쉼표로): 패배와 함께 서버에 보낸다
	public string getUsedHeroNoAndSkillNoString()
	{
		List<string> used = new List<string>();
		foreach (SM unit in this.ourTeam.teams[0].aiv)
		{
			int count = 0;
			foreach (EH skill in unit.aej)
			{
				// Adds up J over all of the unit's skills.
				count += skill.J;
			}
			used.Add(KYB.C(unit.acu.heroIndex) + ":" + count);
		}
		return string.Join(",", used.ToArray());
	}
}
