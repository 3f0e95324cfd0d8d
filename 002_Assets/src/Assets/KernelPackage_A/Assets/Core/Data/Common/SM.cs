/*
 * Models one battle unit and runs its combat loop. The constructors copy the unit's stats into
 * working sets, build its formulas and attach its skills; fvd then applies talents, passives and
 * accessories and refills HP. Each tick, UpdateAction advances and expires buffs, then either
 * continues the skill in ada against the target in ael, starts a new skill through
 * TryActivateSkill, or falls back to TryNormalAttack. Hits go through I(SL, KF, ...), which
 * applies buff modifiers and then the damage method, which raises the HP and death events. Formula
 * variables are looked up by name in lazily built dictionaries that read or write the working
 * stats.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	public sealed partial class SM : SL
	{
		/// <summary>
		/// Signature of afe, which the damage method raises after HP drops; that call passes null
		/// for both SD arguments.
		/// </summary>
		public delegate void VL(SM unit, SD first, SD second);

		/// <summary>
		/// Signature of afm, raised with the new point total whenever aee changes through
		/// ConsumeBurstPoints or fxi.
		/// </summary>
		public delegate void AM(SM unit, int points);

		/// <summary>
		/// Signature of aff, raised once HP reaches zero or below inside the damage method.
		/// </summary>
		public delegate void WL(SM unit);

		/// <summary>
		/// Signature shared by afg, raised on the defender after a hit, and afh, raised on the
		/// attacker after the same hit.
		/// </summary>
		public delegate void XL(SM unit, SM source, KF hit);

		public delegate void YL(SM unit);

		/// <summary>
		/// Signature shared by afi, raised by J(SM, SD), and afj, raised by I(SM, SD).
		/// </summary>
		public delegate void ZL(SM unit, SM source, SD buff);

		private static readonly byte[] acj;

		private static readonly int aey;

		public bool aci;

		/// <summary>
		/// Burst request flag: fvy sets it only when a burst skill exists; fxe and H clear it;
		/// TryActivateSkill reads it to allow the burst skill.
		/// </summary>
		private bool ack;

		/// <summary>
		/// Job skill request flag: fvt sets it, fxe and H clear it, and fve also clears it when the
		/// job skill is disabled.
		/// </summary>
		private bool acl;

		/// <summary>
		/// Refreshed on every UpdateAction: true if the current skill reports X or an IG buff is
		/// active.
		/// </summary>
		private bool acm;

		private bool acn;

		private bool aco;

		/// <summary>
		/// Set through I(bool); when true the job skill may fire on its own even if the team
		/// setting does not allow it.
		/// </summary>
		private bool acp;

		public int acr;

		/// <summary>
		/// Set when a burst skill fires; fws consumes it once, skipping its colour and N() reset
		/// for that call.
		/// </summary>
		private bool acs;

		public UK acu;

		/// <summary>
		/// Job data taken from unit.B(); it supplies the formula expressions, the projectile point
		/// and the list of job skills.
		/// </summary>
		public QK acv;

		/// <summary>
		/// Base secondary stats as given by the unit (or a fresh set); buffs write to acy instead,
		/// so this set stays as loaded.
		/// </summary>
		public WXB acw;

		public ZXB acx;

		/// <summary>
		/// Working secondary stats: getters and formula variables read these, and the fxv setters
		/// write into them.
		/// </summary>
		public WXB acy;

		/// <summary>
		/// Skill currently in progress, null while idle; Q ends it and clears it together with the
		/// target.
		/// </summary>
		public EH ada;

		public List<SD> adb = new List<SD>();

		/// <summary>
		/// Active buffs. fwh adds without duplicates and refuses while dead; RemoveBuffs ends and
		/// drops them.
		/// </summary>
		public List<SD> adc = new List<SD>();

		/// <summary>
		/// Interval formula: its value is the base attack interval in TryNormalAttack and the
		/// divisor for animation speed in I(FUB).
		/// </summary>
		public ZEB adu;

		public ZEB ady;

		public ZEB adz;

		public ZEB aea;

		public ZEB aeb;

		/// <summary>
		/// Burst points: ConsumeBurstPoints spends them, fxi adds them up to the cap base.B.I.
		/// </summary>
		public KYB aee;

		public string aef;

		/// <summary>
		/// Tick count set by H and TryNormalAttack and read by I(FUB) to scale animation speed.
		/// </summary>
		public int aeg;

		public bool aeh;

		/// <summary>
		/// Set whenever a UG buff is added or removed; fvk clears it after reapplying UG buffs.
		/// </summary>
		public bool aei;

		/// <summary>
		/// All skills in the order they were added; TryActivateSkill and S try them in this order,
		/// so the first ready one wins.
		/// </summary>
		public List<EH> aej = new List<EH>();

		/// <summary>
		/// Current HP. C() treats any value at or below zero as dead; it is refilled from get_N()
		/// by the constructor, fvd, I(GSB) and fvp.
		/// </summary>
		public KYB aek;

		public SL ael;

		public bool aem;

		public HL aen;

		public EH aeo;

		public EH aep;

		/// <summary>
		/// Summoner used by K() to resolve "mommy." and "m." names; aew holds the same unit and R()
		/// tests that one.
		/// </summary>
		public SM aeq;

		/// <summary>
		/// No-HP flag: get_N() returns -1, G() returns false, and TryActivateSkill lets the job
		/// skill fire without a request.
		/// </summary>
		public bool aet;

		public IF aev;

		public SM aew;

		public int aex;

		/// <summary>
		/// Read-only unit variables, built lazily by BuildUnitVariables.
		/// </summary>
		private Dictionary<string, Func<TRB>> afa;

		/// <summary>
		/// Battle variables: a copy of afa plus stats and, in a BattleScript, team counters; built
		/// lazily by BuildBattleVariables.
		/// </summary>
		private Dictionary<string, Func<TRB>> afb;

		/// <summary>
		/// Writers for the primary stats in acx, built lazily by fxt.
		/// </summary>
		private Dictionary<string, Func<RRB>> afc;

		/// <summary>
		/// Writers for the secondary stats in acy, built lazily by fxv.
		/// </summary>
		private Dictionary<string, Func<RRB>> afd;

		/// <summary>
		/// Event backing fields; the add_ and remove_ methods below combine into them and remove
		/// from them.
		/// </summary>
		private VL afe;

		private WL aff;

		private XL afg;

		private XL afh;

		private ZL afi;

		private ZL afj;

		private YL afk;

		private ORB afl;

		private AM afm;

		static SM()
		{
			acj = new byte[] { 3, 2, 4, 5 };
			aey = 323340203;
		}

		// 팀 안의 자리 (1 부터): 식의 "position"
		public int aes;

		// 발사체가 나가는 자리 (유닛 기준, 직업 데이터 QK.H())
		public Vector3 aeu;

		/// <summary>
		/// 팀 (body) 의 유닛: position 번째 자리, 화면 좌표 (x, y, z), 유닛 데이터 (unit), 모습 (view), 불러낸 유닛 (summoner).
		/// noHp 이면 체력이 없는 유닛이다 (get_N() 이 -1).
		/// </summary>
		public SM(KO body, int position, int x, int y, int z, UK unit, HL view, SM summoner, bool noHp)
			: base(body.ait, view, body, unit.unitName, x, y, z, (int)unit.B().B().ew)
		{
			// Position in the team, counted from 1; formulas read it as "position".
			this.aes = position;
			this.acu = unit;
			this.acv = unit.B();
			// CopyFields gives the unit its own ZXB, so the fxt setters change this copy and not
			// unit.stat.
			this.acx = CopyFields(unit.stat ?? new ZXB());
			this.acw = unit.stat2 ?? new WXB();
			// acy starts as a field copy of acw, so buffs that write to acy leave the base set in
			// acw as it was.
			this.acy = CopyFields(this.acw);
			this.aef = unit.unitName;
			this.aen = view;
			this.aeq = summoner;
			this.aew = summoner;
			this.aet = noHp;
			this.aeu = this.acv.H();
			this.SetFormulas(this.acv.B());
			foreach (JSB job in this.acv.E())
			{
				// Every job skill reads its level through ResolveSkillLevelVariable, which answers
				// only "skilllevel" and uses the first active skill's level.
				this.AddSkill(job, new LK(new URB(this.ResolveSkillLevelVariable), string.Empty));
			}
			// Starts at full HP; for a noHp unit get_N() is -1, so aek starts at -1.
			this.aek = KYB.B(this.get_N());
		}

		/// <summary>
		/// 팀 (body) 의 진지 같은, 체력이 없고 스킬 (job) 하나만 가진 유닛: 스킬의 levelTag 레벨은 level 이다.
		/// </summary>
		public SM(KO body, string name, JSB job, string levelTag, int level)
			: base(body.ait, new HL(name, null, body.ajd, false), body, name, 0, 0, 0, 0)
		{
			this.acx = new ZXB();
			this.acw = new WXB();
			this.acy = CopyFields(this.acw);
			this.aef = name;
			// Takes the view back from the base field afs, which holds the HL that was passed to
			// the base constructor.
			this.aen = this.afs as HL;
			this.aet = true;
			this.SetFormulas(new BXB());
			// The resolver answers only a name equal to levelTag, ignoring case, returning level;
			// every other name gives null.
			this.AddSkill(job, new LK(new URB(delegate(string key)
			{
				return key.ToLower() == levelTag.ToLower() ? new TRB(() => level) : null;
			}), string.Empty));
			// Starts with 1 HP, so C() reports the unit as alive.
			this.aek = KYB.B(1);
		}

		/// <summary>
		/// Creates a new T and copies each public field by reflection; reference-type fields end up
		/// shared with the source, and properties are not copied.
		/// </summary>
		private static T CopyFields<T>(T source) where T : new()
		{
			T copy = new T();
			foreach (System.Reflection.FieldInfo field in typeof(T).GetFields())
			{
				field.SetValue(copy, field.GetValue(source));
			}
			return copy;
		}

		// 직업 (BXB) 의 식: 이동 속도 (M), 명중 (H), 회피 (I), 상태이상 저항 (J), 질병 저항 (K)
		private void SetFormulas(BXB job)
		{
			// Each expression is parsed by fxu, whose resolver J lets formulas refer to this
			// unit's own stats.
			this.adu = this.fxu(job.M);
			this.ady = this.fxu(job.H);
			this.adz = this.fxu(job.I);
			this.aea = this.fxu(job.J);
			this.aeb = this.fxu(job.K);
		}

		// 스킬 (EH) 을 더한다: 직업 스킬 (VTB.C) 은 aep, 필살기 (VTB.D) 는 aeo
		private void AddSkill(JSB job, LK origin)
		{
			// A null skill is skipped; if several skills share a kind, the last one added stays in
			// aep or aeo.
			if (job == null)
			{
				return;
			}
			EH skill = new EH(this, job, origin);
			this.aej.Add(skill);
			if (skill.rz == VTB.C)
			{
				this.aep = skill;
			}
			else if (skill.rz == VTB.D)
			{
				this.aeo = skill;
				this.aeh = true;
			}
		}

		/// <summary>
		/// skill 의 대상: 이 유닛이 칠 수 있는 (SL.E) 가장 가까운 유닛, 없으면 null.
		/// </summary>
		public SL I(EH skill)
		{
			// Picks the unit nearest by base.I among those for which unit.E(this) holds, skipping
			// this unit; on a tie the first one found is kept, and null is returned if none
			// qualifies.
			SL found = null;
			int nearest = int.MaxValue;
			foreach (TM element in this.afr.M())
			{
				SL unit = element as SL;
				if (unit == null || unit == this || !unit.E(this))
				{
					continue;
				}
				int distance = base.I(element);
				if (distance < nearest)
				{
					nearest = distance;
					found = unit;
				}
			}
			return found;
		}

		/// <summary>
		/// attacker 에게 amount 만큼 피해를 입는다: 체력은 minHp (nonLethal 이면 1 이상) 밑으로 내려가지 않는다.
		/// 체력이 바뀌면 afe, 죽으면 쓰러지는 동작과 aff 를 부른다. 실제로 줄어든 체력을 돌려준다.
		/// </summary>
		public int I(SM attacker, int amount, int minHp, bool nonLethal)
		{
			// A dead unit or a non-positive amount takes nothing and raises no event.
			if (this.C() || amount <= 0)
			{
				return 0;
			}
			int hp = KYB.C(this.aek);
			// Example: hp 50, amount 80, minHp 0, nonLethal true gives floor 1, next 1, and the
			// call returns 49, leaving the unit alive.
			int floor = nonLethal ? Mathf.Max(minHp, 1) : Mathf.Max(minHp, 0);
			int next = Mathf.Max(hp - amount, floor);
			// Happens when the floor already sits at or above the current HP; nothing changes and
			// no event is raised.
			if (next >= hp)
			{
				return 0;
			}
			this.aek = KYB.B(next);
			if (this.afe != null)
			{
				this.afe(this, null, null);
			}
			if (this.C())
			{
				// On death the unit drops its skill and target, switches to state G, and only then
				// raises aff.
				this.Q();
				this.I(FUB.G);
				if (this.aff != null)
				{
					this.aff(this);
				}
			}
			return hp - next;
		}

		/// <summary>
		/// 치명타 확률 (0~100): 치명 (cri_power) 스탯.
		/// </summary>
		public float I(VTB kind, CUB mode, DUB level)
		{
			// Every argument is ignored; the value is the cri_power stat read from acy.
			return (float)KYB.C(this.acy.I);
		}

		/// <summary>
		/// target 을 hit 으로 친다: 막는 효과 (PG 가 OG.E) 가 있으면 false. 이 유닛의 효과 (MG) 와 대상의 효과 (NG) 로 피해를 고치고,
		/// 대상이 피해를 입고 (nonLethal: 죽이지 않는다), 숫자를 보이고 (hit.C), afg (대상) 와 afh (이 유닛) 를 부른다.
		/// </summary>
		public bool I(SL target, KF hit, bool flagG, bool flagDc, bool nonLethal)
		{
			SM defender = target as SM;
			if (defender == null || defender.C())
			{
				return false;
			}
			// Any PG buff on the defender that answers OG.E blocks the hit before damage is
			// changed or events are raised.
			foreach (SD buff in defender.adc)
			{
				PG guard = buff as PG;
				if (guard != null && guard.I(this, hit.rj) == OG.E)
				{
					return false;
				}
			}
			int amount = hit.ri;
			// The lists are copied with ToArray, so a modifier that adds or removes buffs does not
			// break the loop.
			foreach (SD buff in this.adc.ToArray())
			{
				MG outgoing = buff as MG;
				if (outgoing != null)
				{
					amount = outgoing.J(target, amount);
				}
			}
			foreach (SD buff in defender.adc.ToArray())
			{
				NG incoming = buff as NG;
				if (incoming != null)
				{
					amount = incoming.M(this, amount);
				}
			}
			// The defender applies the damage with minHp 0, and hit.ri is overwritten with the HP
			// actually lost, which is the figure shown and passed to the events.
			hit.ri = defender.I(this, amount, 0, nonLethal);
			if (hit.C)
			{
				defender.ShowDamageText(hit.ri.ToString(), hit.rg, hit.rj);
			}
			if (defender.afg != null)
			{
				defender.afg(defender, this, hit);
			}
			if (this.afh != null)
			{
				this.afh(this, defender, hit);
			}
			return true;
		}

		/// <summary>
		/// Each add_/remove_ pair is synchronized on the instance and combines into, or removes
		/// from, one backing delegate.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[System.Runtime.CompilerServices.SpecialName]
		public void add_I(VL handler)
		{
			this.afe = (VL)System.Delegate.Combine(this.afe, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[System.Runtime.CompilerServices.SpecialName]
		public void remove_I(VL handler)
		{
			this.afe = (VL)System.Delegate.Remove(this.afe, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[System.Runtime.CompilerServices.SpecialName]
		public void add_I(WL handler)
		{
			this.aff = (WL)System.Delegate.Combine(this.aff, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[System.Runtime.CompilerServices.SpecialName]
		public void remove_I(WL handler)
		{
			this.aff = (WL)System.Delegate.Remove(this.aff, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[System.Runtime.CompilerServices.SpecialName]
		public void add_I(XL handler)
		{
			this.afg = (XL)System.Delegate.Combine(this.afg, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[System.Runtime.CompilerServices.SpecialName]
		public void remove_I(XL handler)
		{
			this.afg = (XL)System.Delegate.Remove(this.afg, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[System.Runtime.CompilerServices.SpecialName]
		public void add_J(XL handler)
		{
			this.afh = (XL)System.Delegate.Combine(this.afh, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[System.Runtime.CompilerServices.SpecialName]
		public void remove_J(XL handler)
		{
			this.afh = (XL)System.Delegate.Remove(this.afh, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[System.Runtime.CompilerServices.SpecialName]
		public void add_I(ZL handler)
		{
			this.afi = (ZL)System.Delegate.Combine(this.afi, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[System.Runtime.CompilerServices.SpecialName]
		public void remove_I(ZL handler)
		{
			this.afi = (ZL)System.Delegate.Remove(this.afi, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[System.Runtime.CompilerServices.SpecialName]
		public void add_J(ZL handler)
		{
			this.afj = (ZL)System.Delegate.Combine(this.afj, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[System.Runtime.CompilerServices.SpecialName]
		public void remove_J(ZL handler)
		{
			this.afj = (ZL)System.Delegate.Remove(this.afj, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[System.Runtime.CompilerServices.SpecialName]
		public void add_I(YL handler)
		{
			this.afk = (YL)System.Delegate.Combine(this.afk, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[System.Runtime.CompilerServices.SpecialName]
		public void remove_I(YL handler)
		{
			this.afk = (YL)System.Delegate.Remove(this.afk, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[System.Runtime.CompilerServices.SpecialName]
		public void add_I(ORB handler)
		{
			this.afl = (ORB)System.Delegate.Combine(this.afl, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[System.Runtime.CompilerServices.SpecialName]
		public void remove_I(ORB handler)
		{
			this.afl = (ORB)System.Delegate.Remove(this.afl, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[System.Runtime.CompilerServices.SpecialName]
		public void add_I(AM handler)
		{
			this.afm = (AM)System.Delegate.Combine(this.afm, handler);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[System.Runtime.CompilerServices.SpecialName]
		public void remove_I(AM handler)
		{
			this.afm = (AM)System.Delegate.Remove(this.afm, handler);
		}

		public HL I()
		{
			return this.aen;
		}

		public int fup()
		{
			return KYB.C(this.acy.O);
		}

		public int J()
		{
			return KYB.C(this.acy.P);
		}

		public int K()
		{
			return 0;
		}

		public int M()
		{
			return KYB.C(this.acu.unitLevel);
		}

		public string fur()
		{
			return this.acu.unitName;
		}

		public string fvb()
		{
			return this.aef;
		}

		public bool fvc()
		{
			return this.acs;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public int get_N()
		{
			// A no-HP unit reports -1 as its maximum HP.
			if (this.aet)
			{
				return -1;
			}
			return KYB.C(this.acy.B);
		}

		public EH fus()
		{
			return this.aep;
		}

		public bool fvj()
		{
			return this.aco;
		}

		public bool fvo()
		{
			return this.acn;
		}

		public bool N()
		{
			return this.acm;
		}

		public BUB fuu()
		{
			return this.acv.B().B;
		}

		public int O()
		{
			return KYB.C(this.acu.jobIndex);
		}

		public bool fvx()
		{
			return false;
		}

		public FUB fuv()
		{
			return this.aen.fum();
		}

		public void fuw()
		{
			foreach (EH skill in this.aej)
			{
				skill.fsv();
			}
		}

		public void fvd()
		{
			if (this.C())
			{
				// Dead units get nothing; otherwise talents, passives and accessories apply in
				// that order and HP is refilled at the end from any new maximum.
				return;
			}
			foreach (WK talent in this.acu.talents)
			{
				// Index 0 in a talent or passive slot is skipped; accessory slots are checked only
				// for a null set.
				if (KYB.C(talent.skillIndex) == 0)
				{
					continue;
				}
				GSB talentSkill = SecureJobPreset.fzr(KYB.C(talent.skillIndex));
				if (talentSkill == null)
				{
					continue;
				}
				this.ApplySkill(talentSkill, KYB.C(talent.skillLevel), string.Empty);
			}
			foreach (WK passive in this.acu.passiveSkills)
			{
				if (KYB.C(passive.skillIndex) == 0)
				{
					continue;
				}
				GSB passiveSkill = SecureJobPreset.fzu(KYB.C(passive.skillIndex));
				if (passiveSkill == null)
				{
					continue;
				}
				// Passive skills carry the SUBTITLE from the char manager entry with the same
				// index.
				this.ApplySkill(passiveSkill, KYB.C(passive.skillLevel), MainDataManager.GetCharManager().C(KYB.C(passive.skillIndex)).SUBTITLE);
			}
			foreach (WK accessory in this.acu.accessories)
			{
				FSB accessorySet = SecureJobPreset.fzs(KYB.C(accessory.skillIndex));
				if (accessorySet == null)
				{
					continue;
				}
				foreach (GSB accessorySkill in accessorySet.E())
				{
					this.ApplySkill(accessorySkill, KYB.C(accessory.skillLevel), string.Empty);
				}
			}
			// Last, the preset skill with index 99999 is applied at level 100.
			this.ApplySkill(SecureJobPreset.fzr(99999), 100, string.Empty);
			this.aek = KYB.B(this.get_N());
		}

		public bool P()
		{
			return this.aev != null;
		}

		public float fux()
		{
			// With no aev buff set, the factor is 1.
			if (this.aev == null)
			{
				return 1f;
			}
			return this.aev.fsn();
		}

		public void I(SD buff)
		{
			this.aev = buff as IF;
		}

		private QG ApplySkill(GSB skill, int level = 100, string subtitle = "")
		{
			if (skill == null)
			{
				return null;
			}
			// The resolver gives all four names (skilllevel, itemlevel, talentlevel, equiplevel)
			// the same level, ignoring case; other names give null.
			QG qG = MK.B(skill, this, new LK(new URB(delegate(string name)
			{
				if (name.ToLower() == "skilllevel")
				{
					return new TRB(() => level);
				}
				if (name.ToLower() == "itemlevel")
				{
					return new TRB(() => level);
				}
				if (name.ToLower() == "talentlevel")
				{
					return new TRB(() => level);
				}
				if (name.ToLower() == "equiplevel")
				{
					return new TRB(() => level);
				}
				return null;
			}), subtitle)) as QG;
			// Null is returned when MK.B does not produce a QG, and nothing is applied.
			if (qG == null)
			{
				return null;
			}
			NL nL = new NL();
			nL.B(new XG());
			qG.R(null, this, nL);
			return qG;
		}

		private bool ApplyPassiveSkill(GSB skill, int level = 100)
		{
			if (skill == null)
			{
				return false;
			}
			// Unlike ApplySkill, only skilllevel and itemlevel resolve here, and the context holds
			// a YG instead of an XG.
			QG qG = MK.B(skill, this, new LK(new URB(delegate(string name)
			{
				if (name.ToLower() == "skilllevel")
				{
					return new TRB(() => level);
				}
				if (name.ToLower() == "itemlevel")
				{
					return new TRB(() => level);
				}
				return null;
			}), string.Empty)) as QG;
			if (qG == null)
			{
				return false;
			}
			NL nL = new NL((NL)null);
			nL.B(new YG());
			qG.R(null, this, nL);
			return true;
		}

		public QG I(GSB skill)
		{
			// Applies the skill at level 100, reapplies UG buffs through fvk, then refills HP to
			// the new maximum.
			QG qG = this.ApplySkill(skill, 100, string.Empty);
			if (qG == null)
			{
				return null;
			}
			this.fvk();
			this.aek = KYB.B(this.get_N());
			return qG;
		}

		public void fwi(GSB skill)
		{
			if (this.C())
			{
				return;
			}
			if (skill == null)
			{
				return;
			}
			// The resolver answers null for every name, so this skill gets no level variables.
			UH uH = MK.B(skill, this, new LK(new URB(name => null), string.Empty));
			if (uH == null)
			{
				return;
			}
			if (uH is QG)
			{
				(uH as QG).R(null, this, new NL());
			}
		}

		public void I(bool enable)
		{
			this.acp = enable;
		}

		public override bool G()
		{
			// True only for a unit with HP that has activated a skill at least once.
			return !this.aet && this.aem;
		}

		public void fvp()
		{
			if (this.C())
			{
				return;
			}
			// HP is refilled only when afr.I() returns 1000.
			if (this.afr.I() == 1000)
			{
				this.aek = KYB.B(this.get_N());
			}
		}

		public float fve()
		{
			if (this.aep == null)
			{
				return 0f;
			}
			// A disabled job skill reports 0 and also drops any pending request.
			if (this.aep.sd)
			{
				this.acl = false;
				return 0f;
			}
			// A unit with HP reports 0 while dead or while a request is pending; a no-HP unit
			// skips this check.
			if (!this.aet && (this.C() || this.acl))
			{
				return 0f;
			}
			return this.aep.W();
		}

		/// <summary>
		/// The first burst skill found wins at once; otherwise the last job skill is returned, or
		/// null if there is none.
		/// </summary>
		private EH FindPrimarySkill()
		{
			EH jobSkill = null;
			foreach (EH skill in this.aej)
			{
				if (skill.rz == VTB.D)
				{
					return skill;
				}
				if (skill.rz == VTB.C)
				{
					jobSkill = skill;
				}
			}
			return jobSkill;
		}

		public void fvt()
		{
			if (this.aep == null)
			{
				return;
			}
			// Sets the request that TryActivateSkill reads, then raises afl; without a job skill
			// nothing happens.
			this.acl = true;
			if (this.afl != null)
			{
				this.afl();
			}
		}

		public void fvy()
		{
			if (this.aeo != null)
			{
				this.ack = true;
			}
		}

		public override bool C()
		{
			return KYB.C(this.aek) <= 0;
		}

		public bool Q()
		{
			// The target is cleared even when no skill is running; the return value says whether
			// one was ended.
			this.ael = null;
			if (this.ada == null)
			{
				return false;
			}
			this.ada.fsx();
			this.ada = null;
			return true;
		}

		public void I(FUB state)
		{
			FUB newState;
			if (this.C())
			{
				newState = FUB.G;
			}
			else
			{
				newState = state;
			}
			state = newState;
			// A dead unit is forced into state G; playback speed is II.D(afr, aeg) divided by the
			// interval formula's value.
			this.aen.C(state, II.D(this.afr, this.aeg) / this.adu.B());
		}

		public bool R()
		{
			return (object)this.aew != null;
		}

		public int fwc()
		{
			if (this.C())
			{
				return 0;
			}
			// A dead unit gives 0; otherwise the stat objects' hashes, the HP values and aey are
			// combined with base.B.ComputeStateHash().
			return (((this.acw.GetHashCode() ^ this.acx.GetHashCode()) - (this.get_N() ^ KYB.C(this.aek) ^ KYB.C(base.B.ajk))) ^ aey) + base.B.ComputeStateHash();
		}

		public bool S()
		{
			foreach (EH skill in this.aej)
			{
				skill.C();
			}
			// A running skill that fails fsz or U is stopped and false is returned; otherwise the
			// unit stays on it.
			if (this.ada != null)
			{
				if (!this.ada.fsz())
				{
					this.Q();
					this.ada = null;
					return false;
				}
				if (!this.ada.U((SL)this))
				{
					this.Q();
					this.ada = null;
					return false;
				}
				return this.ada != null;
			}
			// With nothing running, the first non-burst skill whose U succeeds is started; true is
			// returned even if none starts.
			foreach (EH skill in this.aej)
			{
				if (skill.rz != VTB.D && skill.U((SL)this))
				{
					this.ada = skill;
					return true;
				}
			}
			return true;
		}

		public override bool UpdateAction()
		{
			if (base.get_J() > 0)
			{
				// Example: base.get_J() of 500 passes -333 to N, so at most 333 comes off per
				// call.
				this.N(0, -Mathf.Min(base.get_J(), 333));
			}
			bool canAttack = !this.aet;
			bool canAct = true;
			bool skillEnabled = true;
			bool needsRefresh = false;
			bool flagE = this.ada != null && this.ada.X;
			bool flagH = false;
			bool flagG = false;
			// While time is paused only DE buffs advance; every other buff counts as active and is
			// kept.
			bool timePaused = this.afr.G();
			// The predicate marks which buffs are expired so RemoveBuffs can end them, and along
			// the way it collects the flags from the buffs still active.
			this.RemoveBuffsWhere(delegate(SD buff)
			{
				bool active = true;
				if (!timePaused || buff is DE)
				{
					active = buff.C();
				}
				if (active)
				{
					if (buff is VG)
					{
						canAct = false;
					}
					if (buff is HG)
					{
						canAttack = false;
					}
					if (buff is IG)
					{
						flagE = true;
					}
					if (buff is GF)
					{
						flagG = true;
					}
					if (buff is DE)
					{
						flagH = true;
					}
					if (buff is GG)
					{
						skillEnabled = false;
					}
					return false;
				}
				if (buff is UG)
				{
					needsRefresh = true;
				}
				if (buff is HF)
				{
					// When an HF buff expires, the view's tint goes back to white.
					this.aen.C((Color32)Color.white);
				}
				return true;
			});
			this.acm = flagE;
			this.acn = flagH;
			this.aco = flagG;
			if (this.aep != null)
			{
				// An active GG buff disables the job skill until it expires.
				this.aep.sd = !skillEnabled;
			}
			if (needsRefresh)
			{
				this.fvk();
			}
			foreach (EH skill in this.aej)
			{
				skill.C();
			}
			// An active VG buff stops the current skill and ends the tick.
			if (!canAct)
			{
				this.Q();
				return true;
			}
			// A pending job skill request cancels any other running skill so the job skill can
			// start this tick.
			if (this.ada != null && this.acl && this.ada.rz != VTB.C)
			{
				this.Q();
			}
			if (this.ada == null)
			{
				if (this.TryActivateSkill())
				{
					// The view is turned by comparing the target's get_I() with this unit's; on
					// equal values it stays as it is.
					if (this.ael.get_I() > base.get_I())
					{
						((AL)this.aen).C(true);
					}
					else if (this.ael.get_I() < base.get_I())
					{
						((AL)this.aen).C(false);
					}
					this.aem = true;
					return true;
				}
				// With no skill ready, the idle state is scheduled on afr for later.
				this.afr.J(new Action(this.OnActionIdle));
				return false;
			}
			// When the target has died, the skill is dropped so a new one can be picked next tick.
			if (this.ael != null && this.ael.C())
			{
				this.Q();
				return true;
			}
			if (this.ada.U(this.ael))
			{
				return true;
			}
			// Normal attacks are skipped for a no-HP unit and while an HG buff is active.
			if (!canAttack)
			{
				return false;
			}
			if (this.ael == null)
			{
				return false;
			}
			return this.TryNormalAttack();
		}

		public float fvl()
		{
			return this.adu.B();
		}

		public bool V()
		{
			return this.aeo != null;
		}

		public void fxe(EH skill)
		{
			// When a burst skill ends, the job skill is told through fta; both request flags are
			// cleared for any skill.
			if (skill.rz == VTB.D && this.aep != null)
			{
				this.aep.fta();
			}
			this.ack = false;
			this.acl = false;
		}

		private bool ConsumeBurstCost()
		{
			return this.ConsumeBurstPoints(base.B.ajg.ahy.C);
		}

		private bool ConsumeBurstPoints(int cost)
		{
			// Example: 100 points and a cost of 60 leave 40 and raise afm; a cost above the points
			// changes nothing and returns false.
			if (cost > KYB.C(this.aee))
			{
				return false;
			}
			this.aee = KYB.B(KYB.C(this.aee) - cost);
			if (this.afm != null)
			{
				this.afm(this, KYB.C(this.aee));
			}
			return true;
		}

		public bool X()
		{
			return KYB.C(this.aee) >= base.B.ajg.ahy.C;
		}

		public void fxi(int amount)
		{
			// Example: cap 100, points 90, amount 20 gives 100; if the result equals the current
			// points, no event is raised.
			int points = Mathf.Min(KYB.C(base.B.I), KYB.C(this.aee) + amount);
			if (points == KYB.C(this.aee))
			{
				return;
			}
			this.aee = KYB.B(points);
			if (this.afm != null)
			{
				this.afm(this, KYB.C(this.aee));
			}
		}

		private bool TryActivateSkill()
		{
			// Non-short-circuit operators are used, so every operand is evaluated.
			bool autoJobSkill = base.B.autoActivateJobSkill | this.acp;
			// A job skill may fire when auto mode or acp is on, when a request is pending, or when
			// the unit has no HP.
			bool jobSkillAllowed = autoJobSkill | this.acl | this.aet;
			bool burstSkillAllowed = this.aeh & (this.ack | base.B.autoActivateBurstSkill);
			foreach (EH skill in this.aej)
			{
				if (!skill.fsy())
				{
					continue;
				}
				if (skill.rz == VTB.C)
				{
					if (!jobSkillAllowed)
					{
						continue;
					}
				}
				else if (skill.rz == VTB.D)
				{
					if (!burstSkillAllowed)
					{
						continue;
					}
					// A burst skill that cannot pay its cost is skipped, and the loop goes on to
					// the next ready skill.
					if (!this.ConsumeBurstCost())
					{
						continue;
					}
					// Before the burst goes ahead, buffs flagged px are removed, acs is set, and
					// an ML battle is told about the skill.
					this.fwo();
					this.acs = true;
					ML ml = this.afr as ML;
					if (ml != null)
					{
						ml.O(base.B.ajg, skill);
					}
				}
				// The first allowed, ready skill that has a target becomes ada, and the result of
				// its U is returned.
				this.ael = this.I(skill);
				if (this.ael != null)
				{
					this.ada = skill;
					return this.ada.U(this.ael);
				}
			}
			return false;
		}

		public void fwd()
		{
			this.aen.fuj(base.B.ajg.gai(), "Pivot/Center");
		}

		private void ShowText(string text, GameObject prefab)
		{
			// The prefab is spawned at the view's "Pivot/Center"; nothing further happens if no
			// object comes back.
			GameObject gameObject = this.aen.fuj(prefab, "Pivot/Center");
			if (gameObject == null)
			{
				return;
			}
			TextMesh component = gameObject.GetComponent<TextMesh>();
			if (component != null)
			{
				component.text = text;
			}
			DamageTextMesh damageTextMesh = gameObject.GetComponent<DamageTextMesh>() ?? gameObject.GetComponentInChildren<DamageTextMesh>();
			if (damageTextMesh != null)
			{
				damageTextMesh.Input(text);
			}
			// The text is moved by base.B.ajg.C() scaled by a random factor in [0, 1], plus
			// base.B.ajg.B().
			gameObject.transform.Translate(base.B.ajg.C() * UnityEngine.Random.Range(0f, 1f) + base.B.ajg.B());
		}

		private void ShowDamageText(string text, CUB hitType, bool flag)
		{
			// Only hit types B, C and D show text; any other type shows nothing.
			switch (hitType)
			{
			case CUB.B:
				this.ShowText(text, base.B.ajg.C(flag));
				return;
			case CUB.C:
				this.ShowText(text, base.B.ajg.B(flag));
				return;
			case CUB.D:
				this.ShowText(text, base.B.ajg.D(flag));
				return;
			default:
				return;
			}
		}

		private void ShowStatusText(string text, bool flag)
		{
			this.ShowText(text, base.B.ajg.E(flag));
		}

		public float fvq()
		{
			return this.aea.B();
		}

		public float fvu()
		{
			return this.aeb.B();
		}

		public float fvz()
		{
			return this.adz.B();
		}

		public float fwe()
		{
			return this.ady.B();
		}

		public float I(SD buff, float value)
		{
			// Returns the value unchanged; the buff is not used.
			return value;
		}

		private IEnumerator RecordPeakValue(int value)
		{
			BattleScript battleScript = this.afr as BattleScript;
			if (base.B.ajr)
			{
				battleScript.Q().E = KYB.B(Mathf.Max(KYB.C(battleScript.Q().E), value));
			}
			else
			{
				battleScript.Q().G = KYB.B(Mathf.Max(KYB.C(battleScript.Q().G), value));
			}
			yield break;
		}

		private IEnumerator RecordSecondPeakValue(int value)
		{
			BattleScript battleScript = this.afr as BattleScript;
			if (base.B.ajr)
			{
				battleScript.Q().H = KYB.B(Mathf.Max(KYB.C(battleScript.Q().H), value));
			}
			else
			{
				battleScript.Q().I = KYB.B(Mathf.Max(KYB.C(battleScript.Q().I), value));
			}
			yield break;
		}

		private void RemoveBuffs(Predicate<SD> match)
		{
			// For each matching buff: a UG buff sets aei, then E() and U() are called on it before
			// it leaves the list.
			this.adc.RemoveAll(delegate(SD buff)
			{
				if (!match(buff))
				{
					return false;
				}
				if (buff is UG)
				{
					this.aei = true;
				}
				buff.E();
				buff.U((SL)this, new NL());
				return true;
			});
		}

		private void RemoveBuffsWhere(Predicate<SD> match)
		{
			this.RemoveBuffs(match);
		}

		public void fwj()
		{
			this.Q();
		}

		public override bool H()
		{
			// A dead unit returns true at once and keeps its buffs.
			if (this.C())
			{
				return true;
			}
			// Resets the unit: recomputes aeg, stops the skill, goes idle, clears both requests,
			// calls O() on the view and removes every buff.
			this.aeg = II.E(this.afr, this.adu.B());
			this.Q();
			this.I(FUB.B);
			this.acl = false;
			this.ack = false;
			this.aen.O();
			this.RemoveBuffs(buff => true);
			return true;
		}

		public void fwo()
		{
			if (this.C())
			{
				return;
			}
			// Removes only buffs whose px flag is set; a dead unit is left as it is.
			this.RemoveBuffs(buff => buff.px);
		}

		public bool J(SD buff)
		{
			return this.fwh(buff);
		}

		public void I(bool enable, Color32 color)
		{
			if (this.C())
			{
				return;
			}
			// Passing false does nothing; true marks afz and tints the view.
			if (enable)
			{
				this.afz = true;
				this.I().C(color);
				this.I().M();
			}
		}

		public void fws()
		{
			this.I().C(false, Vector3.one, TeamCommon.gbr().N());
			// When a burst just fired, the flag is consumed and the view's N() call and white tint
			// are skipped once.
			if (this.acs)
			{
				this.acs = false;
				return;
			}
			this.I().N();
			this.I().C((Color32)Color.white);
		}

		private bool TryNormalAttack()
		{
			float interval = this.adu.B();
			// Example: interval 1.0 plus a skill fsu of 0.5 gives 1.5; if II.E turns that into 30
			// ticks and stat Q is 50, ticks become 15.
			float duration = interval + ((this.ada != null) ? this.ada.fsu() : 0f);
			int ticks = II.E(this.afr, duration);
			this.aeg = ticks;
			ticks = ticks * KYB.C(this.acy.Q) / 100;
			if (ticks <= 0)
			{
				return false;
			}
			if (this.ael == null)
			{
				return false;
			}
			int minRemaining = int.MaxValue;
			foreach (EH skill in this.aej)
			{
				// Takes the smallest rt among all skills and subtracts ticks, stopping at 0: with
				// a smallest rt of 40 and 15 ticks, 25 remains.
				minRemaining = Mathf.Min(minRemaining, skill.rt);
			}
			if (minRemaining < ticks)
			{
				minRemaining = 0;
			}
			else
			{
				minRemaining -= ticks;
			}
			// Returns false when base.I to the target is below the remaining value computed above.
			if (base.I((TM)this.ael) < minRemaining)
			{
				return false;
			}
			bool attackCancelled = false;
			// OnAttackHit runs as the hit callback; zero hits means the attack did not start.
			int hits = this.I(ticks, (TM)this.ael, minRemaining, true, new PRB(this.OnAttackHit));
			if (attackCancelled)
			{
				return false;
			}
			if (hits == 0)
			{
				return false;
			}
			this.I(FUB.C);
			return true;
		}

		/// <summary>
		/// 스탯을 바꾸는 효과(UG)들을 다시 적용합니다.
		/// </summary>
		public void fvk()
		{
			foreach (SD buff in this.adc)
			{
				if (buff is UG)
				{
					(buff as UG).O();
				}
			}
			// Cleared only after every UG buff has been reapplied.
			this.aei = false;
		}

		/// <summary>
		/// 효과를 붙입니다. 죽었거나 이미 붙어 있으면 false.
		/// </summary>
		private bool fwh(SD buff)
		{
			if (this.C() || buff == null || this.adc.Contains(buff))
			{
				return false;
			}
			this.adc.Add(buff);
			if (buff is UG)
			{
				this.aei = true;
			}
			return true;
		}

		private void OnActionIdle()
		{
			this.I(FUB.B);
		}

		private void OnAttackHit()
		{
			// The attack callback does nothing once the target has died or been cleared, or the
			// skill has ended.
			if (this.ael == null || this.ael.C() || this.ada == null)
			{
				return;
			}
			this.ada.U(this.ael);
		}

		private void BuildUnitVariables()
		{
			// "deadcount" takes base.B.C() when the variable is looked up, while
			// "deadcountdynamic" reads it inside its lambda.
			this.afa = new Dictionary<string, Func<TRB>>
			{
				{ "deadcount", this.DeadCountVariable },
				{ "ldeadcount", this.LogDeadCountVariable },
				{ "deadcountdynamic", () => new TRB(() => base.B.C()) },
				{ "basecamplevel", () => new TRB(() => KYB.C(base.B.H)) },
				{ "unitrank", () => new TRB(() => KYB.C(this.acu.unitRank)) },
				{ "unitlevel", () => new TRB(() => KYB.C(this.acu.unitLevel)) },
				{ "position", () => new TRB(() => this.aes) },
				{ "ghs", () => new TRB(() => KYB.C(this.acu.ghs)) }
			};
		}

		private void BuildBattleVariables()
		{
			if (this.afa == null)
			{
				this.BuildUnitVariables();
			}
			// Starts from a copy of afa, so every unit variable is also a battle variable;
			// ppen/ppenetration and movespeed/movespeed_power are aliases for the same stats.
			Dictionary<string, Func<TRB>> dictionary = new Dictionary<string, Func<TRB>>(this.afa)
			{
				{ "p_att", this.LegacyPhysicalAttackVariable },
				{ "m_att", this.LegacyMagicAttackVariable },
				{ "patt", () => new TRB(() => KYB.C(this.acy.C)) },
				{ "matt", () => new TRB(() => KYB.C(this.acy.D)) },
				{ "pdef", () => new TRB(() => KYB.C(this.acy.E)) },
				{ "mdef", () => new TRB(() => KYB.C(this.acy.G)) },
				{ "heal_power", () => new TRB(() => KYB.C(this.acy.H)) },
				{ "cri_power", () => new TRB(() => KYB.C(this.acy.I)) },
				{ "att_speed", () => new TRB(() => KYB.C(this.acy.O)) },
				{ "hitrate_power", () => new TRB(() => KYB.C(this.acy.J)) },
				{ "dodge_power", () => new TRB(() => KYB.C(this.acy.K)) },
				{ "ppenetration", () => new TRB(() => KYB.C(this.acy.M)) },
				{ "mpenetration", () => new TRB(() => KYB.C(this.acy.N)) },
				{ "ppen", () => new TRB(() => KYB.C(this.acy.M)) },
				{ "mpen", () => new TRB(() => KYB.C(this.acy.N)) },
				{ "hp", () => new TRB(() => KYB.C(this.aek)) },
				{ "maxhp", () => new TRB(() => KYB.C(this.acy.B)) },
				{ "str", () => new TRB(() => KYB.C(this.acx.fw)) },
				{ "agi", () => new TRB(() => KYB.C(this.acx.E)) },
				{ "int", () => new TRB(() => KYB.C(this.acx.fx)) },
				{ "sta", () => new TRB(() => KYB.C(this.acx.fy)) },
				{ "damagereduce_power", () => new TRB(() => KYB.C(this.acy.U)) },
				{ "jobskillattack_speed", () => new TRB(() => KYB.C(this.acy.P)) },
				{ "registcc", () => new TRB(() => KYB.C(this.acy.S)) },
				{ "registdisease", () => new TRB(() => KYB.C(this.acy.R)) },
				{ "movespeed_power", () => new TRB(() => KYB.C(this.acy.Q)) },
				{ "movespeed", () => new TRB(() => KYB.C(this.acy.Q)) },
				{ "rand", () => new TRB(() => this.afr.H(0f, 100f)) }
			};
			// afb must be assigned before AddTeamVariables runs, because it adds the team entries
			// straight into afb.
			this.afb = dictionary;
			BattleScript battleScript = this.afr as BattleScript;
			if (battleScript == null)
			{
				return;
			}
			Action<string, OO> action = new Action<string, OO>(this.AddTeamVariables);
			// Team variables are added only when afr is a BattleScript; "our_" refers to the team
			// selected by base.B.ajr, "enemy_" to the other.
			action("our_", battleScript.Q(base.B.ajr));
			action("enemy_", battleScript.Q(!base.B.ajr));
		}

		public TRB I(string name)
		{
			if (this.afa == null)
			{
				this.BuildUnitVariables();
			}
			Func<TRB> func;
			if (this.afa.TryGetValue(name, out func))
			{
				return func();
			}
			return null;
		}

		public TRB I(OO team, string name)
		{
			// Unprefixed team counters for a given team; any other name, "hpratio" included, gives
			// null.
			if (name == "tanker_count")
			{
				return new TRB(() => team.gax());
			}
			if (name == "melee_count")
			{
				return new TRB(() => team.gba());
			}
			if (name == "healer_count")
			{
				return new TRB(() => team.E());
			}
			if (name == "range_count")
			{
				return new TRB(() => team.gbb());
			}
			if (name == "magic_count")
			{
				return new TRB(() => team.G());
			}
			return null;
		}

		internal TRB J(string name)
		{
			// The dictionary is built on first use; unknown names give null.
			if (this.afb == null)
			{
				this.BuildBattleVariables();
			}
			Func<TRB> func;
			if (this.afb.TryGetValue(name, out func))
			{
				return func();
			}
			return null;
		}

		internal TRB K(string name)
		{
			// Names are resolved on the summoner, so without one every name gives null; for
			// example, "m.patt" becomes the summoner's "patt".
			if (this.aeq == null)
			{
				return null;
			}
			if (name.StartsWith("mommy."))
			{
				return this.aeq.J(name.Substring(6));
			}
			if (name.StartsWith("m."))
			{
				return this.aeq.J(name.Substring(2));
			}
			return null;
		}

		public TRB M(string name)
		{
			// The prefix is removed and the rest is looked up in this unit's own battle variables,
			// so "c.patt" reads "patt" here; N and O do the same for their prefixes.
			if (name.StartsWith("caster."))
			{
				return this.J(name.Substring(7));
			}
			if (name.StartsWith("c."))
			{
				return this.J(name.Substring(2));
			}
			return null;
		}

		public TRB N(string name)
		{
			if (name.StartsWith("holder."))
			{
				return this.J(name.Substring(7));
			}
			if (name.StartsWith("h."))
			{
				return this.J(name.Substring(2));
			}
			return null;
		}

		public TRB O(string name)
		{
			if (name.StartsWith("target."))
			{
				return this.J(name.Substring(7));
			}
			if (name.StartsWith("t."))
			{
				return this.J(name.Substring(2));
			}
			return null;
		}

		public RRB fxt(string name)
		{
			if (this.afc == null)
			{
				// Each writer truncates the float value to int, so 12.9 is stored as 12.
				this.afc = new Dictionary<string, Func<RRB>>
				{
					{ "str", () => new RRB(value => this.acx.fw = KYB.B((int)value)) },
					{ "sta", () => new RRB(value => this.acx.fy = KYB.B((int)value)) },
					{ "int", () => new RRB(value => this.acx.fx = KYB.B((int)value)) },
					{ "agi", () => new RRB(value => this.acx.E = KYB.B((int)value)) }
				};
			}
			Func<RRB> func;
			if (this.afc.TryGetValue(name, out func))
			{
				return func();
			}
			return null;
		}

		public RRB fxv(string name)
		{
			if (this.afd == null)
			{
				// These writers cover secondary stats in acy only; "hp" can be read through J but
				// has no writer.
				this.afd = new Dictionary<string, Func<RRB>>
				{
					{ "patt", () => new RRB(value => this.acy.C = KYB.B((int)value)) },
					{ "matt", () => new RRB(value => this.acy.D = KYB.B((int)value)) },
					{ "pdef", () => new RRB(value => this.acy.E = KYB.B((int)value)) },
					{ "mdef", () => new RRB(value => this.acy.G = KYB.B((int)value)) },
					{ "heal_power", () => new RRB(value => this.acy.H = KYB.B((int)value)) },
					{ "cri_power", () => new RRB(value => this.acy.I = KYB.B((int)value)) },
					{ "att_speed", () => new RRB(value => this.acy.O = KYB.B((int)value)) },
					{ "hitrate_power", () => new RRB(value => this.acy.J = KYB.B((int)value)) },
					{ "dodge_power", () => new RRB(value => this.acy.K = KYB.B((int)value)) },
					{ "ppenetration", () => new RRB(value => this.acy.M = KYB.B((int)value)) },
					{ "mpenetration", () => new RRB(value => this.acy.N = KYB.B((int)value)) },
					{ "ppen", () => new RRB(value => this.acy.M = KYB.B((int)value)) },
					{ "mpen", () => new RRB(value => this.acy.N = KYB.B((int)value)) },
					{ "maxhp", () => new RRB(value => this.acy.B = KYB.B((int)value)) },
					{ "damagereduce_power", () => new RRB(value => this.acy.U = KYB.B((int)value)) },
					{ "jobskillattack_speed", () => new RRB(value => this.acy.P = KYB.B((int)value)) },
					{ "registcc", () => new RRB(value => this.acy.S = KYB.B((int)value)) },
					{ "registdisease", () => new RRB(value => this.acy.R = KYB.B((int)value)) },
					{ "movespeed_power", () => new RRB(value => this.acy.Q = KYB.B((int)value)) },
					{ "movespeed", () => new RRB(value => this.acy.Q = KYB.B((int)value)) }
				};
			}
			Func<RRB> func;
			if (this.afd.TryGetValue(name, out func))
			{
				return func();
			}
			return null;
		}

		public ZEB fxu(string expression)
		{
			ZEB zEB = new ZEB(ZKB.B(), expression);
			// Names in the expression are resolved through J, that is, this unit's battle
			// variables.
			zEB.B(new URB(this.J));
			return zEB;
		}

		public PEB I(string expression, URB resolver)
		{
			// Builds a formula that writes through fxt, the primary stat writers; the J overload
			// below writes through fxv, the secondary stat writers.
			PEB pEB = new PEB(ZKB.B(), expression, new SRB(this.fxt));
			pEB.B(resolver);
			return pEB;
		}

		public PEB J(string expression, URB resolver)
		{
			PEB pEB = new PEB(ZKB.B(), expression, new SRB(this.fxv));
			pEB.B(resolver);
			return pEB;
		}

		public void I(float value)
		{
			foreach (EH skill in this.aej)
			{
				// Passes value to U on every skill.
				skill.U(value);
			}
		}

		public bool AB()
		{
			return this.aet;
		}

		public void I(SM source, SD buff)
		{
			if (this.afj == null)
			{
				return;
			}
			// Raises afj; J(SM, SD) below raises afi.
			this.afj(this, source, buff);
		}

		public void J(SM source, SD buff)
		{
			if (this.afi == null)
			{
				return;
			}
			this.afi(this, source, buff);
		}

		public int fwk()
		{
			if (this.aep == null)
			{
				return 0;
			}
			// Returns the job skill's J value, or 0 without a job skill.
			return this.aep.J;
		}

		private TRB ResolveSkillLevelVariable(string name)
		{
			if (name.ToLower() == "skilllevel")
			{
				// Matches "skilllevel" in any case and reads the first active skill's level each
				// time it is evaluated.
				return new TRB(() => KYB.C(this.acu.activeSkills[0].skillLevel));
			}
			return null;
		}

		private TRB DeadCountVariable()
		{
			float deadCount = base.B.C();
			return new TRB(() => deadCount);
		}

		private TRB LogDeadCountVariable()
		{
			int deadCount = base.B.C();
			float logValue;
			if (deadCount == 0)
			{
				logValue = 0f;
			}
			else
			{
				// Example: 100 dead gives 2; 0 gives 0 instead of Log10(0).
				logValue = Mathf.Log10((float)deadCount);
			}
			return new TRB(() => logValue);
		}

		private TRB LegacyPhysicalAttackVariable()
		{
			// Logs a message on every lookup and then reads the same value as "patt".
			GameLog.Print("p_att deprected");
			return new TRB(() => KYB.C(this.acy.C));
		}

		private TRB LegacyMagicAttackVariable()
		{
			GameLog.Print("m_att deprecated");
			return new TRB(() => KYB.C(this.acy.D));
		}

		private void AddTeamVariables(string prefix, OO team)
		{
			this.afb.Add(prefix + "tanker_count", () => new TRB(() => team.gax()));
			this.afb.Add(prefix + "melee_count", () => new TRB(() => team.gba()));
			this.afb.Add(prefix + "healer_count", () => new TRB(() => team.E()));
			this.afb.Add(prefix + "range_count", () => new TRB(() => team.gbb()));
			this.afb.Add(prefix + "magic_count", () => new TRB(() => team.G()));
			// The team ratio is scaled by 100: a gaz() of 0.5 reads as 50.
			this.afb.Add(prefix + "hpratio", () => new TRB(() => team.gaz() * 100f));
		}
	}
}
