/*
 * Tracks one side of a battle: spawned members in aiv, waiting waves in aiw, the starting roster
 * in aix and a reinforcement queue in ajz. Spawning runs from SpawnMembers, the gaj coroutine or
 * JoinReinforcement through the private C helper into SpawnCharacter, which registers each new SM
 * with ait and hooks its callbacks; D then lines living members up along one axis. Death callbacks
 * count deaths in ajk and raise OnAllCharactersDead once no member is alive. The ajx map, when
 * set, is read by ApplyHpRate and UpdateHpRecovery, and the latter clears it when every entry is
 * done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	public sealed partial class KO : IEnumerable
	{
		public delegate void YN();

		public delegate void ZN();

		public delegate void AO();

		public delegate void BO(SM unit);

		public GI ait;

		public readonly List<SM> aiv = new List<SM>();

		public readonly List<VH> aiw = new List<VH>();

		public readonly List<UK> aix = new List<UK>();

		public bool ajd;

		public KYB aje;

		public AI ajf;

		public UN ajg;

		public KYB ajj;

		public KYB ajk;

		public KYB ajl;

		public KYB ajm;

		public int ajo;

		public int ajq;

		public bool ajr;

		public long ajs;

		public PN ajt;

		public GameObject aju;

		public Dictionary<SM, int> ajx;

		public bool ajy;

		public readonly Queue<UK> ajz = new Queue<UK>();

		public KYB H;

		public KYB I;

		/// <summary>
		/// Each add_C overload forwards to the event whose delegate type matches, so the handler's
		/// type selects the event.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public void add_C(YN handler)
		{
			this.OnTeamHpChanged += handler;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void add_C(ZN handler)
		{
			this.OnAllCharactersDead += handler;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void add_C(AO handler)
		{
			this.OnMapReinforceStart += handler;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void add_C(BO handler)
		{
			this.OnCharacterChanged += handler;
		}

		// 전투 (battle) 의 팀 하나: 팀 설정 (config), 팀 (team: 첫 웨이브의 멤버, 다음 웨이브들, 왼쪽인가, 자동 스킬, 진지, 룬),
		// 우리 편인가 (ours). 필살 포인트는 설정의 최대 (ahy.B) 까지 찬다.
		public KO(GI battle, UN config, TK team, bool ours)
		{
			this.ait = battle;
			this.ajg = config;
			this.ajd = team.ftz();
			this.ajr = ours;
			this.ajs = team.fua();
			this.ajq = team.D();
			// All four counters start at zero; ajj counts spawns and feeds names and the ajf spawn
			// check, while ajk counts deaths.
			this.aje = KYB.B(0);
			this.ajj = KYB.B(0);
			this.ajk = KYB.B(0);
			this.ajl = KYB.B(0);
			// A zero ajm makes SpawnPresetCharacter return null at once, so an inactive base camp
			// turns preset spawning off.
			this.ajm = team.baseCampActivated ? team.baseCamp.skillIndex : KYB.B(0);
			this.H = team.baseCamp.skillLevel;
			this.I = KYB.B(config.ahy.B);
			this.aix.AddRange(team.ftx());
			foreach (OK wave in team.fty())
			{
				// Each wave becomes one VH, and TakeNextReinforcement takes them from the front of
				// aiw.
				this.aiw.Add(new VH(battle, wave));
			}
			this.autoActivateJobSkill = team.fuc();
			this.autoActivateBurstSkill = team.fue();
		}

		public int C()
		{
			return KYB.C(this.ajk);
		}

		public event YN OnTeamHpChanged;

		public event ZN OnAllCharactersDead;

		public event AO OnMapReinforceStart;

		public event BO OnCharacterChanged;

		public event ORB OnJobSkillActivateChanged;

		public event ORB OnBurstSkillActivateChanged;

		public bool autoActivateJobSkill { get; private set; }

		public bool autoActivateBurstSkill { get; private set; }

		public int GetCounterTotal()
		{
			return KYB.C(this.ajl) + KYB.C(this.ajk);
		}

		public void StartWaitCoroutine()
		{
			// ait must be a BattleScript; otherwise the as cast gives null and the call throws a
			// NullReferenceException.
			Coroutine coroutine = (this.ait as global::BattleScript).StartCoroutine(this.gaj());
		}

		public GameObject GetHealthSliderResource()
		{
			return this.aju;
		}

		public void SetHealthSliderResource(GameObject g)
		{
			this.aju = g;
		}

		/// <summary>
		/// Mixes status values, ajo, ajt's value (or a fixed fallback when ajt is null), the death
		/// count shifted 16 bits and aje; e.g. C=5, B=3, ajo=0, num2=0, ajk=1, aje=0 gives ((5^3) -
		/// 0 + 65536) ^ 0 = 65542.
		/// </summary>
		public int ComputeStateHash()
		{
			SN statusData = this.ajg.ahy;
			int num;
			if (this.ajt != null)
			{
				num = this.ajt.ahk.C();
			}
			else
			{
				num = 234322;
			}
			int num2 = num;
			int num3 = (statusData.C ^ statusData.B) - (this.ajo ^ num2) + (KYB.C(this.ajk) << 16) ^ KYB.C(this.aje);
			return num3;
		}

		public void SetAutoActivateJobSkill(bool activate)
		{
			this.autoActivateJobSkill = activate;
			// The event fires on every call, even when the value does not change.
			if (this.OnJobSkillActivateChanged != null)
			{
				this.OnJobSkillActivateChanged();
			}
		}

		public void SetAutoActivateBurstSkill(bool activate)
		{
			this.autoActivateBurstSkill = activate;
			if (this.OnBurstSkillActivateChanged != null)
			{
				this.OnBurstSkillActivateChanged();
			}
		}

		public bool HasAliveCharacter()
		{
			foreach (SM sm in this.aiv)
			{
				// A member counts as alive when C() is false; D, GetNearCharacters and gak use the
				// same test.
				if (!sm.C())
				{
					return true;
				}
			}
			return false;
		}

		public float GetHpRate()
		{
			int num = 0;
			int num2 = 0;
			foreach (SM sm in this.aiv)
			{
				num += sm.get_N();
				// Negative aek is clamped to zero; e.g. aek 50 and -10 against get_N 100 each
				// gives 50 / 200 = 0.25.
				num2 += Mathf.Max(KYB.C(sm.aek), 0);
			}
			return (float)num2 / (float)num;
		}

		public void SpawnMembers(bool visibleExp)
		{
			int num = II.E(this.ait, this.ajg.D());
			int num2 = II.E(this.ait, this.ajg.gad());
			int num3 = II.E(this.ait, this.ajg.gaf());
			IEnumerable<UK> members = this.aix;
			// With ajf set, the roster becomes ajf.B() random picks from aix instead of the full
			// list.
			if (this.ajf != null)
			{
				members = this.PickRandomMembers(members, this.ajf.B());
			}
			this.C(members, false, true, num3, visibleExp);
			// Lining up runs after spawning, so the new members get their places.
			this.D(num, num2);
		}

		public bool HasReinforcements()
		{
			return this.ajz.Count > 0;
		}

		public SM SpawnReinforcement()
		{
			GameLog.Print("############ ENTER REIN : ");
			if (this.ajz.Count == 0)
			{
				return null;
			}
			this.ajy = true;
			UK uk = this.ajz.Dequeue();
			// Finds the smallest get_I among living members; with members at 300 and 500 and an
			// offset of 100, the newcomer is placed at 200.
			int num = int.MaxValue;
			foreach (SM sm in this.aiv)
			{
				if (!sm.C())
				{
					num = Mathf.Min(sm.get_I(), num);
				}
			}
			// A value still at int.MaxValue means no member is alive, so nothing is spawned.
			if (num == int.MaxValue)
			{
				return null;
			}
			int num2 = num - II.E(this.ait, global::TeamCommon.gbr().S());
			SM sm2 = this.SpawnCharacter(uk, false, num2, true, null);
			sm2.fuw();
			sm2.fvd();
			sm2.aex = II.B(this.ait, global::TeamCommon.gbr().R());
			return sm2;
		}

		public SM CreatePresetCharacter(JSB job, string tagA, string tagB, int num)
		{
			SM sm = new SM(this, tagA, job, tagB, num);
			this.ait.K(sm);
			return sm;
		}

		public SM SpawnCharacter(UK character, bool isPlayer, int num, bool flag, SM summoner = null)
		{
			// The counter rises before use, so each spawn gets its own name suffix on ahx.
			this.ajj = KYB.B(KYB.C(this.ajj) + 1);
			HL hl = new HL(this.ajg.ahx + this.ajj.ToString(), character, flag, this.ajd, false);
			// Count is read before the Add, so the first member gets 1 and 0, the second 2 and 10.
			SM sm = new SM(this, this.aiv.Count + 1, num, 0, this.aiv.Count * 10, character, hl, summoner, false);
			if (this.aju != null)
			{
				// Each member gets its own slider copy; it starts full and is refilled from aek /
				// get_N on every change the listener reports.
				GameObject gameObject = UnityEngine.Object.Instantiate(this.aju) as GameObject;
				global::SliderFade slider = gameObject.GetComponent<global::SliderFade>();
				if (slider != null)
				{
					slider.C(1f);
					sm.add_I(new SM.VL(delegate(SM battleCharacterData, SD first, SD second)
					{
						slider.B((float)KYB.C(sm.aek) / (float)sm.get_N());
					}));
				}
				hl.C(gameObject, this.ajg.aik);
				hl.aae = gameObject;
				// The slider object stays hidden after being attached to hl.
				gameObject.SetActive(false);
			}
			sm.add_I(new SM.VL(this.OnCharacterHpChanged));
			sm.add_I(new SM.WL(this.OnCharacterDead));
			if (isPlayer)
			{
				sm.aem = true;
			}
			this.aiv.Add(sm);
			this.ait.K(sm);
			// The three display flags are the negations of the matching config flags.
			hl.aah = !this.ajg.aid;
			hl.aag = !this.ajg.aie;
			hl.aaf = !this.ajg.aif;
			if (this.ajf != null)
			{
				sm.fvd();
				SM sm2 = this.SpawnPresetCharacter(false);
			}
			// Listeners see the member only after it is in aiv and registered with ait.
			if (this.OnCharacterChanged != null)
			{
				this.OnCharacterChanged(sm);
			}
			return sm;
		}

		private IEnumerable<UK> PickRandomMembers(IEnumerable<UK> original, int count)
		{
			// Partial shuffle: a random slot among the first num is swapped to the end and the
			// range shrinks; when num reaches 0 it resets, so asking 5 from a roster of 3 yields 3
			// distinct picks, then 2 from a new round.
			UK[] array = new List<UK>(original).ToArray();
			int num = array.Length;
			while (count > 0)
			{
				if (num == 0)
				{
					num = array.Length;
				}
				int num2 = this.ait.H(0, num - 1);
				UK uk = array[num2];
				array[num2] = array[num - 1];
				array[num - 1] = uk;
				num--;
				yield return uk;
				count--;
			}
		}

		private void OnCharacterHpChanged(SM character, SD first, SD second)
		{
			if (this.OnTeamHpChanged != null)
			{
				this.OnTeamHpChanged();
			}
		}

		private void OnCharacterDead(SM sm)
		{
			// Deaths are counted before the change event so listeners read the new count.
			this.ajk = KYB.B(KYB.C(this.ajk) + 1);
			if (this.OnCharacterChanged != null)
			{
				this.OnCharacterChanged(sm);
			}
			foreach (SM sm2 in this.aiv)
			{
				if (!sm2.C())
				{
					return;
				}
			}
			if (this.ajf != null)
			{
				// While ajf is set, the team is not finished until at least ajf.H() spawns have
				// happened.
				if (KYB.C(this.ajj) < this.ajf.H())
				{
					return;
				}
			}
			if (this.OnAllCharactersDead != null)
			{
				this.OnAllCharactersDead();
			}
		}

		public VH TakeNextReinforcement()
		{
			VH found = null;
			// Removes leading entries with td 0 plus the first nonzero one and keeps the rest; [0,
			// 2, 0] removes the first two, returns the td 2 entry and leaves the last; found stays
			// null when none qualifies.
			this.aiw.RemoveAll(delegate(VH item)
			{
				if (found != null)
				{
					return false;
				}
				if (item.td == 0)
				{
					return true;
				}
				found = item;
				return true;
			});
			return found;
		}

		public SM SpawnPresetCharacter(bool usePreset)
		{
			if (KYB.C(this.ajm) == 0)
			{
				return null;
			}
			// aiv must hold at least one member, since the effect is applied to the first one.
			SM sm = this.aiv[0];
			UM um = global::SecureJobPreset.fzw(this.ajs > 0L, KYB.C(this.ajm));
			if (um == null)
			{
				return null;
			}
			if (um.G() != null)
			{
				// Level tags in the effect resolve through GetLevelGetter.
				UH uh = MK.B(um.G(), sm, new LK(new URB(this.GetLevelGetter), string.Empty));
				NL nl = new NL();
				nl.B(new ZG());
				(uh as QG).R(null, sm, nl);
			}
			// With usePreset false the effect is still applied but no character is created, which
			// is how SpawnCharacter calls it.
			if (!usePreset)
			{
				return null;
			}
			GSB gsb = um.E();
			if (gsb == null)
			{
				return null;
			}
			if (!(gsb is JSB))
			{
				return null;
			}
			return this.CreatePresetCharacter(gsb as JSB, "baseCamp", "camplevel", KYB.C(this.H));
		}

		public void JoinReinforcement(VH vh, int base_exp, int base_elp)
		{
			// Wave members spawn with isPlayer true and base_exp as their x value.
			this.C(vh.tc, true, false, base_exp, false);
			this.D(base_elp + II.E(this.ait, this.ajg.D()), II.E(this.ait, this.ajg.gad()));
			if (this.OnTeamHpChanged != null)
			{
				this.OnTeamHpChanged();
			}
			if (vh.te != null)
			{
				// The instantiated object is not kept.
				UnityEngine.Object @object = UnityEngine.Object.Instantiate(vh.te);
			}
		}

		public void ApplyHpRate(float rate)
		{
			if (this.ajx == null)
			{
				return;
			}
			foreach (KeyValuePair<SM, int> keyValuePair in this.ajx)
			{
				// Each entry is moved by its stored value minus its current get_I plus the scaled
				// rate; stored 400, current 350 and scaled rate 20 pass 70.
				keyValuePair.Key.N(keyValuePair.Value - keyValuePair.Key.get_I() + II.E(this.ait, rate), 0);
				keyValuePair.Key.fyz();
			}
		}

		public bool UpdateHpRecovery(float num)
		{
			if (this.ajx == null)
			{
				return true;
			}
			bool result = true;
			// Scaling by Time.deltaTime makes the step per second rather than per frame.
			int num2 = II.E(this.ait, num * Time.deltaTime);
			foreach (KeyValuePair<SM, int> keyValuePair in this.ajx)
			{
				// A nonzero return means the entry is still moving, so the whole pass is not
				// finished.
				if (keyValuePair.Key.I(num2, keyValuePair.Value, 0, null) != 0)
				{
					keyValuePair.Key.fyz();
					result = false;
				}
				else
				{
					keyValuePair.Key.I(default(FUB));
				}
			}
			// The map is dropped only when every entry finished this frame; later calls return
			// true at once.
			if (result)
			{
				this.ajx = null;
			}
			return result;
		}

		public IEnumerable<SM> GetNearCharacters(SM sm, int near_value, int count)
		{
			List<SM> list = new List<SM>();
			foreach (SM sm2 in this.aiv)
			{
				// The caller itself and dead members are skipped.
				if (sm2 != sm && !sm2.C() && Mathf.Abs(sm.get_I() - sm2.get_I()) <= near_value)
				{
					list.Add(sm2);
				}
			}
			list.Sort(delegate(SM left, SM right)
			{
				int num = Mathf.Abs(left.get_I() - sm.get_I());
				return num.CompareTo(Mathf.Abs(right.get_I() - sm.get_I()));
			});
			// After sorting by distance only the nearest count stay; sm at 100 with others at 90,
			// 130 and 200, near 50 and count 1 gives [90].
			if (list.Count > count)
			{
				list.RemoveRange(count, list.Count - count);
			}
			return list;
		}

		public IEnumerator<SM> GetEnumerator()
		{
			return this.aiv.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.aiv.GetEnumerator();
		}

		private TRB GetLevelGetter(string tag)
		{
			// Tags match without regard to case; unknown tags give null.
			string a = tag.ToLower();
			if (a == "camplevel")
			{
				return new TRB(this.GetCampLevel);
			}
			if (a == "skilllevel")
			{
				return new TRB(this.GetSkillLevel);
			}
			if (a == "equiplevel")
			{
				return new TRB(this.GetEquipLevel);
			}
			return null;
		}

		private float GetCampLevel()
		{
			return KYB.C(this.H);
		}

		private float GetSkillLevel()
		{
			return KYB.C(this.H);
		}

		private float GetEquipLevel()
		{
			return KYB.C(this.H);
		}

		private IEnumerator gaj()
		{
			if (this.ajf == null)
			{
				yield break;
			}
			// Waits ajf.I() seconds, then spawns with experience hidden; without ajf nothing
			// happens.
			yield return new WaitForSeconds(this.ajf.I());
			this.SpawnMembers(false);
		}

		private void C(IEnumerable<UK> members, bool isPlayer, bool flag, int x, bool visibleExp)
		{
			foreach (UK uk in members)
			{
				SM sm = this.SpawnCharacter(uk, isPlayer, x, flag, null);
				sm.fuw();
			}
		}

		private void D(int x, int spacing)
		{
			int num = x;
			foreach (SM sm in this.aiv)
			{
				// Dead members take no slot.
				if (sm.C())
				{
					continue;
				}
				sm.J(num, sm.get_J());
				// Slots run forward when ajd is true, backward otherwise; x 0 and spacing 100 give
				// 0, 100, 200 or 0, -100, -200.
				num += this.ajd ? spacing : -spacing;
			}
		}

		// 팀 유닛의 필살 포인트가 바뀔 때마다 그 값을 알린다 (튜토리얼이 필살 게이지가 찼는지, 필살기를 썼는지 본다)
		private Action<int> burstChanged;

		private readonly List<SM> burstWatched = new List<SM>();

		public event Action<int> OnBurstChanged
		{
			add
			{
				// The first subscription watches existing members and follows OnCharacterChanged
				// for later ones; a non-empty burstWatched stops this from running twice.
				if (this.burstChanged == null && this.burstWatched.Count == 0)
				{
					foreach (SM sm in this.aiv)
					{
						this.WatchBurst(sm);
					}
					this.OnCharacterChanged += this.WatchBurst;
				}
				this.burstChanged += value;
			}
			remove
			{
				this.burstChanged -= value;
			}
		}

		private void WatchBurst(SM sm)
		{
			// OnCharacterChanged also fires on death, so without this check the same member would
			// be hooked twice and report each change twice.
			if (this.burstWatched.Contains(sm))
			{
				return;
			}
			this.burstWatched.Add(sm);
			sm.add_I(new SM.AM(this.RaiseBurstChanged));
		}

		private void RaiseBurstChanged(SM unit, int points)
		{
			if (this.burstChanged != null)
			{
				this.burstChanged(points);
			}
		}

		// 살아 있는 유닛의 필살 포인트를 가득 채운다 (최대 I)
		public void gak()
		{
			foreach (SM sm in this.aiv)
			{
				if (sm.C())
				{
					continue;
				}
				sm.fxi(KYB.C(this.I));
			}
		}
	}
}
