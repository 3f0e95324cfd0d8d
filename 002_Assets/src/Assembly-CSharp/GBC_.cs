/*
 * Classes built on the abstract SD share a remaining count pv that C() lowers, a stack count pz
 * capped by py, and a one-shot handler list qb that E() fires and clears. D() decides, per
 * subclass, how an incoming SD b meets this one, usually by merging counts, ending this one or
 * rolling a chance. Values come from expressions compiled by SD.U, whose key resolver searches
 * several sources in a fixed order. IF adds a cooldown measured against pw.acr, JF adds a use
 * limit that ends the instance by zeroing pv, and WG adds a per-value de-duplication set for
 * event-driven triggers. The UH nodes implementing QG.R filter or mark the target and context
 * before passing them on with S, spawn a prefab, or hand data to an FI or XN found on the owner's
 * afr.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace A
{
    public abstract partial class SD : UH, LG
    {
        /// <summary>
        /// Remaining count: C lowers it by one per call and reports expiry once it is zero or
        /// below; fsm sets it straight to 0.
        /// </summary>
        public int pv;
        public readonly SM pw;
        public readonly bool px;
        /// <summary>
        /// Cap on pz, read from d.d; the default D stops stacking once pz reaches it.
        /// </summary>
        public readonly int py;
        /// <summary>
        /// Current stack count, readable from expressions under the key "stackcount".
        /// </summary>
        public int pz;
        /// <summary>
        /// Handlers that E runs once and then drops; G and the Ended accessors add to it.
        /// </summary>
        private NRB qb;

        /// <summary>
        /// The base UH is built first, so sz and ta, which U reads, exist before pv is computed
        /// from the d.b expression.
        /// </summary>
        protected SD(UH a, SM b, TH c, SSB d, LK e) : base(a, e)
        {
            // pw is assigned before U is called, because the key resolver that U installs reads
            // this.pw.
            this.pw = b;
            this.px = d.B;
            this.py = d.d;
            this.pv = II.B(b.afr, this.U(d.b, null).B());
        }

        private event NRB Ended
        {
            // Synchronized locks on the instance, so concurrent adds and removes on qb do not lose
            // updates.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.qb += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.qb -= value;
            }
        }

        public int U()
        {
            return this.pv;
        }

        /// <summary>
        /// Compiles a, then attaches a resolver with a fixed order: ta.zo, the literal key
        /// "stackcount", sz.I, pw.J, sz.M, pw.N, and finally b.O when b is given. The first
        /// non-null answer wins, so a key found in ta hides the same key in any later source. When
        /// every source misses, null is returned.
        /// </summary>
        public ZEB U(string a, SM b = null)
        {
            ZEB result = this.sz.fxu(a);
            result.B(delegate(string key)
            {
                TRB value = this.ta.zo(key);
                TRB resolved;
                if (value != null)
                {
                    resolved = value;
                }
                else if (key == "stackcount")
                {
                    // The lambda reads pz when it is evaluated, not when it is bound, so later
                    // stacking is seen by the same expression.
                    resolved = new TRB(() => this.pz);
                }
                else
                {
                    value = this.sz.I(key);
                    if (value != null)
                    {
                        resolved = value;
                    }
                    else
                    {
                        value = this.pw.J(key);
                        if (value != null)
                        {
                            resolved = value;
                        }
                        else
                        {
                            value = this.sz.M(key);
                            if (value != null)
                            {
                                resolved = value;
                            }
                            else
                            {
                                value = this.pw.N(key);
                                if (value != null)
                                {
                                    resolved = value;
                                }
                                else if (b != null)
                                {
                                    value = b.O(key);
                                    resolved = value;
                                }
                                else
                                {
                                    resolved = null;
                                }
                            }
                        }
                    }
                }
                return resolved;
            });
            return result;
        }

        public virtual void B(SL a, NL b)
        {
        }

        public bool fsl()
        {
            return this.px;
        }

        /// <summary>
        /// With pv 2, the first call leaves 1 and returns true, and the second leaves 0 and returns
        /// false. Overrides call this first and treat false as expiry.
        /// </summary>
        public virtual bool C()
        {
            this.pv--;
            return this.pv > 0;
        }

        /// <summary>
        /// Default rule: while pz is below py and b has the same C as this instance, pz rises by
        /// one, pw.aei is set and false is returned. Every other case returns true.
        /// </summary>
        public virtual bool D(SM a, SD b)
        {
            if (this.pz < this.py)
            {
                if (((UH)b).C == base.C)
                {
                    this.pz++;
                    this.pw.aei = true;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs the queued handlers once and clears qb, so a second E fires nothing. Overrides do
        /// their own cleanup before calling this.
        /// </summary>
        public virtual void E()
        {
            if (this.qb != null)
            {
                this.qb();
                this.qb = null;
            }
        }

        /// <summary>
        /// Appends a to the handlers E will run; Delegate.Combine keeps earlier handlers and their
        /// order.
        /// </summary>
        public virtual void G(NRB a)
        {
            this.qb = (NRB)Delegate.Combine(this.qb, a);
        }

        /// <summary>
        /// Zeroes pv, so the next C call lowers it to -1 and returns false.
        /// </summary>
        public void fsm()
        {
            this.pv = 0;
        }

        private void V()
        {
            this.pv = 0;
        }
    }

    public sealed partial class TD : JF
    {
        /// <summary>
        /// Taken straight from c.B and passed to UH.U as its fourth argument.
        /// </summary>
        public new readonly ESB B;

        public TD(BH a, SM b, PUB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.B = c.B;
        }

        /// <summary>
        /// Returns false when UH.U matches. Otherwise it tries to consume a use through the
        /// cooldown and limit checks of U().
        /// </summary>
        public bool U(VTB a, CUB b, DUB c)
        {
            bool result;
            if (UH.U(a, b, c, this.B))
            {
                result = false;
            }
            else
            {
                result = this.U();
            }
            return result;
        }

        /// <summary>
        /// Marks b and doubles its ri at most once per KF. A b that is already marked, or a call
        /// made while the cooldown or use limit is not ready, is returned unchanged.
        /// </summary>
        public KF H(SL a, KF b)
        {
            KF result;
            if (b.rj)
            {
                result = b;
            }
            else if (!this.U())
            {
                result = b;
            }
            else
            {
                // Setting rj means any later H call on the same b leaves ri alone, so ri 40
                // becomes 80 and never 160.
                b.rj = true;
                b.ri *= 2;
                // The child actions run with a context that carries b, which WF checks for the rj
                // flag.
                NL context = new NL();
                context.B(b);
                this.S(a, context);
                result = b;
            }
            return result;
        }
    }

    public sealed partial class VD : JF, JG
    {
        public new readonly JWB B;
        public readonly ZEB qc;

        public VD(BH a, SM b, JWB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.B = c;
            this.qc = this.U(c.cw, null);
        }
    }

    public sealed partial class WD : JF, PG
    {
        public new readonly ZEB B;

        public WD(BH a, SM b, HWB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.B = this.U(c.cu, null);
        }

        /// <summary>
        /// Returns OG.E when the cooldown is ready and the chance roll against B passes, which
        /// consumes a use; otherwise OG.B. a and b are not read.
        /// </summary>
        public OG I(SM a, bool b)
        {
            OG result;
            if (this.U(this.B))
            {
                result = OG.E;
            }
            else
            {
                result = OG.B;
            }
            return result;
        }
    }

    public sealed partial class XD : SD, HG, VG
    {
        public new readonly ZEB B;
        /// <summary>
        /// Chooses the sign of the offset applied in C, and may flip on each call.
        /// </summary>
        public bool qd;
        public readonly int qe;
        /// <summary>
        /// Set during a C call in which pw.fvo() is true; later calls with fvo false then call
        /// pw.I().C(FUB.B, 1f).
        /// </summary>
        public bool qf;

        public XD(BH a, SM b, SWB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.B = this.U(c.B, null);
            this.qe = c.dp;
        }

        /// <summary>
        /// Two XD merge: this one keeps the larger pv and false is returned, so pv 3 against 5
        /// leaves 5. Any other type gives true.
        /// </summary>
        public override bool D(SM a, SD b)
        {
            XD other = b as XD;
            bool result;
            if (other == null)
            {
                result = true;
            }
            else
            {
                this.pv = UnityEngine.Mathf.Max(this.pv, other.pv);
                result = false;
            }
            return result;
        }

        public override bool C()
        {
            bool result;
            if (!base.C())
            {
                result = false;
            }
            else
            {
                // While fvo holds, the call only records qf and skips the random change.
                if (this.pw.fvo())
                {
                    this.qf = true;
                    result = true;
                }
                else
                {
                    if (this.qf)
                    {
                        this.pw.I().C(FUB.B, 1f);
                    }
                    // A roll from H(0, 100) that is below qe toggles qd.
                    if (this.pw.afr.H(0, 100) < this.qe)
                    {
                        this.qd = !this.qd;
                    }
                    // qd picks whether the offset is added to or taken from get_I() in the pw.I
                    // call. Both branches pass B.gpe() and the same trailing arguments.
                    if (this.qd)
                    {
                        this.pw.I(this.B.gpe(), this.pw.get_I() + 10000000, 0, 0, 0, true, null);
                    }
                    else
                    {
                        this.pw.I(this.B.gpe(), this.pw.get_I() - 10000000, 0, 0, 0, true, null);
                    }
                    result = true;
                }
            }
            return result;
        }
    }

    public sealed partial class ZD : JF, MG
    {
        public new readonly ZEB B;

        public ZD(BH a, SM b, FVB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.B = this.U(c.B, null);
        }

        /// <summary>
        /// When P blocks on the cooldown or the use limit, b is returned unchanged. Otherwise Q
        /// consumes a use and B is evaluated with a resolver that answers only "ori", bound to b.
        /// </summary>
        public int J(SL a, int b)
        {
            int result;
            if (!this.P())
            {
                result = b;
            }
            else
            {
                this.Q();
                result = (int)this.B.gpd(delegate(string key)
                {
                    TRB resolved;
                    if (key == "ori")
                    {
                        resolved = new TRB(() => b);
                    }
                    else
                    {
                        resolved = null;
                    }
                    return resolved;
                });
            }
            return result;
        }
    }

    public sealed class AE : SD, PG
    {
        public AE(BH a, SM b, ZWB c, TH d, LK e) : base(a, b, d, c, e)
        {
        }

        /// <summary>
        /// Returns false exactly when b.fsl() is true, that is, when b was built with px set.
        /// </summary>
        public override bool D(SM a, SD b)
        {
            return !b.fsl();
        }

        /// <summary>
        /// Always OG.D, with no cooldown or roll.
        /// </summary>
        public OG I(SM a, bool b)
        {
            return OG.D;
        }
    }

    public sealed partial class DE : SD, HG, VG
    {
        /// <summary>
        /// Set by U(): qh divided by qi when qj is non-zero, and left at 0 otherwise.
        /// </summary>
        public new int G;
        public readonly float qg;
        public readonly int qh;
        public readonly int qi;
        public readonly int qj;
        public readonly XTB qk;
        public readonly FUB qm;
        public readonly PEB qo;
        /// <summary>
        /// When set, E calls pw.I().N() and clears it.
        /// </summary>
        public bool qp;

        public DE(BH a, SM b, DXB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.qg = c.B;
            this.qh = II.E(b.afr, c.C);
            this.qi = II.B(b.afr, c.D);
            this.qj = c.fb;
            this.qk = c.ex;
            this.qm = c.fa;
            this.qo = b.I(c.ez, null);
            // U must run after qh, qi and qj are assigned, because it reads all three.
            this.U();
        }

        /// <summary>
        /// Clears pw.afz, passes qm to pw.I, and calls pw.I().J() when a roll between 0 and 100
        /// falls below qg, before the empty base hook runs.
        /// </summary>
        public override void B(SL a, NL b)
        {
            this.pw.afz = false;
            this.pw.I(this.qm);
            if (this.pw.afr.H(0f, 100f) < this.qg)
            {
                this.pw.I().J();
            }
            base.B(a, b);
        }

        /// <summary>
        /// Between two DE, the higher qk wins. other.qk 2 against this.qk 3 keeps this one and
        /// returns false; other.qk 4 ends this one through E and returns true. A b that is not a DE
        /// gives true.
        /// </summary>
        public override bool D(SM a, SD b)
        {
            DE other = b as DE;
            bool result;
            if (other == null)
            {
                result = true;
            }
            else if (other.qk <= this.qk)
            {
                result = false;
            }
            else
            {
                this.E();
                result = true;
            }
            return result;
        }

        /// <summary>
        /// qh 10 with qi 3 gives G = 3 by integer division. qi 0 is logged and G takes qh
        /// unchanged, so no division by zero happens.
        /// </summary>
        private void U()
        {
            if (this.qj != 0)
            {
                if (this.qi == 0)
                {
                    GameLog.Print("druation error !! : " + this.qi);
                    this.G = this.qh;
                }
                else
                {
                    this.G = this.qh / this.qi;
                }
            }
        }

        /// <summary>
        /// Order: undo the qp state, call pw.N(0, -pw.J()), call K on pw as TM, run qo, then fire
        /// the handlers in base.E.
        /// </summary>
        public override void E()
        {
            if (this.qp)
            {
                this.pw.I().N();
                this.qp = false;
            }
            this.pw.N(0, -this.pw.J());
            ((TM)this.pw).K();
            this.qo.B();
            base.E();
        }

        /// <summary>
        /// When a and pw share the same ajr, this returns true. A different ajr ends this instance
        /// through fsm, hands a to pw.fza, and returns false.
        /// </summary>
        private bool U(SL a)
        {
            bool result;
            if (a.B.ajr == ((SL)this.pw).B.ajr)
            {
                result = true;
            }
            else
            {
                this.fsm();
                this.pw.fza((TM)a);
                result = false;
            }
            return result;
        }
    }

    public sealed partial class EE : JF
    {
        public readonly ZEB qq;

        public EE(BH a, SM b, FXB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.qq = this.U(c.fd, null);
        }

        /// <summary>
        /// Called through pw's J event. amount = c.ri * qq / 100 in integer math, so ri 250 with qq
        /// 20 gives 50, while ri 7 with qq 10 gives 0. a and b are not read.
        /// </summary>
        public void U(SM a, SM b, KF c)
        {
            int amount = c.ri * this.qq.gpe() / 100;
            this.pw.I(this.pw, amount, 0, true);
        }

        public override void E()
        {
            // Removing with a new delegate works because delegates compare equal by target and
            // method.
            this.pw.remove_J(new SM.XL(this.U));
            base.E();
        }

        public override bool D(SM a, SD b)
        {
            // Only one EE is kept: another EE gives false.
            return !(b is EE);
        }

        public override void B(SL a, NL b)
        {
            // Subscribing in B, not in the constructor, means the handler is active only from B
            // until E.
            this.pw.add_J(new SM.XL(this.U));
            base.B(a, b);
        }
    }

    public sealed class FE : SD, IG
    {
        public FE(BH a, SM b, DWB c, TH d, LK e) : base(a, b, d, c, e)
        {
        }

        public override bool D(SM a, SD b)
        {
            FE other = b as FE;
            bool result;
            if (other == null)
            {
                result = true;
            }
            else
            {
                // Same merge as XD: the larger pv is kept and the second FE is refused.
                this.pv = UnityEngine.Mathf.Max(this.pv, other.pv);
                result = false;
            }
            return result;
        }
    }

    public sealed partial class GE : WG
    {
        public readonly XSB qr;
        public new readonly ZEB B;

        public GE(BH a, SM b, XSB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.qr = c;
            this.B = this.U(c.g, null);
            // Subscribing in the constructor means WG.U(SM, SM, SD) listens from creation until E
            // removes it.
            b.add_J(new SM.ZL(this.U));
        }

        public override void E()
        {
            this.pw.remove_J(new SM.ZL(this.U));
            base.E();
        }
    }

    public sealed partial class HE : WG
    {
        public readonly ZSB qs;
        public new readonly ZEB B;

        public HE(BH a, SM b, ZSB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.qs = c;
            this.B = this.U(c.j, null);
            b.add_I(new SM.ZL(this.U));
        }

        public override void E()
        {
            this.pw.remove_I(new SM.ZL(this.U));
            base.E();
        }
    }

    public sealed partial class IE : JF
    {
        public new readonly ZEB B;
        public readonly bool qt;

        public IE(BH a, SM b, PTB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.B = this.U(c.C, null);
            this.qt = c.v;
        }

        /// <summary>
        /// When the cooldown, the limit and the chance roll against B all pass, child actions run
        /// on a and qt is returned; otherwise false. b is not read.
        /// </summary>
        public bool U(SM a, int b)
        {
            bool result;
            if (!this.U(this.B))
            {
                result = false;
            }
            else
            {
                this.S(a, new NL());
                result = this.qt;
            }
            return result;
        }
    }

    public sealed partial class JE : JF
    {
        public new readonly ZEB B;

        public JE(BH a, SM b, FTB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.B = this.U(c.B, null);
        }

        /// <summary>
        /// Runs child actions on a only when the cooldown, the limit and the chance roll against B
        /// pass.
        /// </summary>
        public void U(SM a)
        {
            if (this.U(this.B))
            {
                this.S(a, new NL());
            }
        }
    }

    public sealed partial class KE : JF
    {
        /// <summary>
        /// Number of times U has fired, compared against the cap C.
        /// </summary>
        public KYB qu;
        public new readonly UTB B;
        public new readonly KYB C;

        public KE(BH a, SM b, VSB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.qu = KYB.B(0);
            this.B = c.B;
            // The cap is read through the USB view of c and evaluated once, here.
            this.C = KYB.B(this.U(((USB)c).B, null).gpe());
        }

        /// <summary>
        /// B == UTB.B means fire for an a on the same ajr as sz; any other B means the other side.
        /// Each fire raises qu until it reaches C. P is not consulted, and child actions run on sz,
        /// not on a.
        /// </summary>
        public bool U(SM a)
        {
            bool sameSide = ((SL)a).B.ajr == ((SL)this.sz).B.ajr;
            bool result;
            if (sameSide != (this.B == UTB.B))
            {
                result = false;
            }
            else if (KYB.C(this.qu) >= KYB.C(this.C))
            {
                result = false;
            }
            else
            {
                this.qu = KYB.B(KYB.C(this.qu) + 1);
                this.S(this.sz, new NL());
                result = true;
            }
            return result;
        }
    }

    public sealed partial class LE : WG
    {
        public readonly KVB qv;
        public new readonly ZEB B;

        public LE(BH a, SM b, KVB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.qv = c;
            this.B = this.U(c.bu, null);
            // Hooks the KF overload of WG.U to the J event; that overload acts on b rather than a.
            b.add_J(new SM.XL(this.U));
        }

        public override void E()
        {
            this.pw.remove_J(new SM.XL(this.U));
            base.E();
        }
    }

    public sealed partial class ME : WG
    {
        public readonly IVB qw;
        public new readonly ZEB B;

        public ME(BH a, SM b, IVB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.qw = c;
            this.B = this.U(c.bs, null);
            b.add_I(new SM.XL(this.U));
        }

        public override void E()
        {
            this.pw.remove_I(new SM.XL(this.U));
            base.E();
        }
    }

    public sealed class NE : JF
    {
        public NE(BH a, SM b, HXB c, TH d, LK e) : base(a, b, d, c, e)
        {
        }

        /// <summary>
        /// Fires child actions on pw when U allows, then lowers pv. If this use reaches JF's limit,
        /// fsm zeroes pv, so the same call's base.C returns false.
        /// </summary>
        public override bool C()
        {
            if (this.U())
            {
                this.S(this.pw, new NL());
            }
            return base.C();
        }
    }

    public sealed partial class PE : JF, RG
    {
        public readonly BTB qx;
        public new readonly ZEB B;

        public PE(BH a, SM b, BTB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.qx = c;
            this.B = this.U(c.l, null);
        }
    }

    public sealed partial class RE : JF, NG
    {
        public new readonly ZEB B;

        public RE(BH a, SM b, DVB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.B = this.U(c.B, null);
        }

        public int M(SL a, int b)
        {
            int result;
            if (!this.U())
            {
                result = b;
            }
            else
            {
                result = (int)this.B.gpd(delegate(string key)
                {
                    TRB resolved;
                    if (key == "ori")
                    {
                        resolved = new TRB(() => b);
                    }
                    else
                    {
                        resolved = null;
                    }
                    return resolved;
                });
            }
            return result;
        }
    }

    public sealed class SE : SD
    {
        public SE(BH a, SM b, BWB c, TH d, LK e) : base(a, b, d, c, e)
        {
        }

        /// <summary>
        /// Returns false only for an XD.
        /// </summary>
        public override bool D(SM a, SD b)
        {
            return !(b is XD);
        }
    }

    public sealed partial class TE : SD
    {
        public new readonly XTB B;
        public readonly ZEB qy;

        public TE(BH a, SM b, OXB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.B = c.B;
            this.qy = this.U(c.fm, null);
        }

        /// <summary>
        /// Only DE instances are tested. A DE whose qk exceeds B gives true; otherwise a roll below
        /// qy gives false. With B 2, other.qk 3 returns true and other.qk 1 rolls.
        /// </summary>
        public override bool D(SM a, SD b)
        {
            DE other = b as DE;
            bool result;
            if (other == null)
            {
                result = true;
            }
            else if ((int)other.qk > (int)this.B)
            {
                result = true;
            }
            else if (this.pw.afr.H(0f, 100f) < this.qy.B())
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }
    }

    public sealed partial class UE : SD
    {
        public new readonly ZEB B;

        public UE(BH a, SM b, DTB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.B = this.U(c.B, null);
        }

        /// <summary>
        /// A second constructor accepts a JTB; both constructors read c.B into B.
        /// </summary>
        public UE(BH a, SM b, JTB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.B = this.U(c.B, null);
        }

        /// <summary>
        /// A ZE always gets false; any other b gets false when the roll falls below B.
        /// </summary>
        public override bool D(SM a, SD b)
        {
            bool result;
            if (b is ZE)
            {
                result = false;
            }
            else if (this.pw.afr.H(0f, 100f) < this.B.B())
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }
    }

    public sealed partial class VE : SD
    {
        public new readonly ZEB B;

        public VE(BH a, SM b, MVB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.B = this.U(c.B, null);
        }

        /// <summary>
        /// Only a b that has fsl true and also implements UG faces the roll; everything else
        /// returns true.
        /// </summary>
        public override bool D(SM a, SD b)
        {
            bool result;
            if (!b.fsl())
            {
                result = true;
            }
            else if (!(b is UG))
            {
                result = true;
            }
            else if (this.pw.afr.H(0f, 100f) < this.B.B())
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }
    }

    public sealed partial class WE : SD
    {
        public new readonly ZEB B;

        public WE(BH a, SM b, OVB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.B = this.U(c.B, null);
        }

        /// <summary>
        /// Rolls only for VG types other than DE and XD; anything else returns true.
        /// </summary>
        public override bool D(SM a, SD b)
        {
            VG other = b as VG;
            bool result;
            if (other == null)
            {
                result = true;
            }
            else if (other is DE)
            {
                result = true;
            }
            else if (other is XD)
            {
                result = true;
            }
            else if (this.pw.afr.H(0f, 100f) < this.B.B())
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }
    }

    public sealed class XE : SD
    {
        public XE(BH a, SM b, ZVB c, TH d, LK e) : base(a, b, d, c, e)
        {
        }

        public override bool D(SM a, SD b)
        {
            // Returns false only for a GF.
            return !(b is GF);
        }
    }

    public sealed partial class YE : SD, FG
    {
        public new readonly HTB B;
        public readonly ZEB ra;
        public readonly int rb;

        public YE(BH a, SM b, HTB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.B = c;
            // rb is evaluated once to an int at construction, while ra is kept as an expression.
            this.rb = this.U(c.B, null).gpe();
            this.ra = this.U(c.C, null);
        }
    }

    public sealed class ZE : SD, GG
    {
        public ZE(BH a, SM b, LTB c, TH d, LK e) : base(a, b, d, c, e)
        {
        }

        public override void B(SL a, NL b)
        {
            // pw.Q() runs before the base hook.
            this.pw.Q();
            base.B(a, b);
        }
    }

    public sealed partial class BF : SD, SG, UG
    {
        public new readonly List<PEB> B;

        public BF(BH a, SM b, UXB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.B = new List<PEB>();
            // Each statement string becomes a PEB through b.I, and O runs them in list order.
            foreach (string statement in c.B)
            {
                this.B.Add(b.I(statement, null));
            }
        }

        public void O()
            {
                foreach (PEB current in this.B)
                {
                    current.B();
                }
            }

    }

    public sealed partial class DF : SD, TG, UG
    {
        public new readonly List<PEB> B;

        public DF(BH a, SM b, XXB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.B = new List<PEB>();
            foreach (string statement in c.B)
            {
                // Same as BF, but statements are built through b.J.
                this.B.Add(b.J(statement, null));
            }
        }

        public void O()
            {
                foreach (PEB current in this.B)
                {
                    current.B();
                }
            }

    }

    public sealed class EF : SD, HG, VG
    {
        public EF(BH a, SM b, AYB c, TH d, LK e) : base(a, b, d, c, e)
        {
        }

        public override bool D(SM a, SD b)
        {
            EF other = b as EF;
            bool result;
            if (other == null)
            {
                result = true;
            }
            else
            {
                // Same merge as XD: the larger pv is kept and false is returned.
                this.pv = UnityEngine.Mathf.Max(other.pv, this.pv);
                result = false;
            }
            return result;
        }
    }

    public sealed class FF : SD
    {
        public FF(BH a, SM b, CYB c, TH d, LK e) : base(a, b, d, c, e)
        {
        }

        /// <summary>
        /// Always returns true; an incoming FF also zeroes this pv through fsm.
        /// </summary>
        public override bool D(SM a, SD b)
        {
            bool result;
            if (b is FF)
            {
                this.fsm();
                result = true;
            }
            else
            {
                result = true;
            }
            return result;
        }
    }

    public sealed class GF : SD
    {
        public GF(BH a, SM b, VVB c, TH d, LK e) : base(a, b, d, c, e)
        {
        }

        /// <summary>
        /// Always returns true; an incoming GF also zeroes this pv through fsm.
        /// </summary>
        public override bool D(SM a, SD b)
        {
            bool result;
            if (b is GF)
            {
                this.fsm();
                result = true;
            }
            else
            {
                result = true;
            }
            return result;
        }
    }

    public sealed partial class HF : SD
    {
        public new readonly UnityEngine.Color32 B;

        public HF(UH a, SM b, GYB c, TH d, LK e) : base(a, b, d, c, e)
        {
            this.B = (UnityEngine.Color32)c.B;
        }

        /// <summary>
        /// Unity's Color32 to Color conversion divides each channel by 255, so 255 becomes 1.0 and
        /// 128 about 0.502.
        /// </summary>
        public UnityEngine.Color U()
        {
            return (UnityEngine.Color)this.B;
        }
    }

    public abstract partial class IF : SD
    {
        /// <summary>
        /// Cooldown expression, evaluated again on every check.
        /// </summary>
        public readonly ZEB rc;
        /// <summary>
        /// pw.acr at the last use. It starts at b.acr, so the first use waits a full cooldown.
        /// </summary>
        public int rd;

        protected IF(UH a, SM b, TH c, TSB d, LK e) : base(a, b, c, d, e)
        {
            this.rc = this.U(d.B, null);
            this.rd = b.acr;
        }

        /// <summary>
        /// Ready once the cooldown has fully passed since rd: with rd 100 and cooldown 30, acr 129
        /// is not ready and 130 is.
        /// </summary>
        public virtual bool P()
        {
            int elapsed = this.pw.acr - this.rd;
            int cooldown = II.B(this.pw.afr, this.rc.B());
            return elapsed >= cooldown;
        }

        /// <summary>
        /// Restarts the cooldown from the current acr; JF also counts the use here.
        /// </summary>
        public virtual void Q()
        {
            this.rd = this.pw.acr;
        }

        /// <summary>
        /// Check and consume: Q runs only when P passes, so a failed check leaves the cooldown
        /// untouched.
        /// </summary>
        public bool U()
        {
            bool result;
            if (!this.P())
            {
                result = false;
            }
            else
            {
                this.Q();
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Adds a chance roll after P. A roll above a.B() fails, so a roll equal to it passes, and
        /// the cooldown restarts only on success.
        /// </summary>
        public bool U(ZEB a)
        {
            bool result;
            if (!this.P())
            {
                result = false;
            }
            else if (this.pw.afr.H(0, 100) > a.B())
            {
                result = false;
            }
            else
            {
                this.Q();
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Cooldown progress clamped to 0..1, so 30 elapsed of 120 gives 0.25. The elapsed &gt;=
        /// cooldown test runs before the division, so a cooldown of 0 with positive elapsed yields
        /// 1 without dividing.
        /// </summary>
        public float fsn()
        {
            int elapsed = this.pw.acr - this.rd;
            int cooldown = II.B(this.pw.afr, this.rc.B());
            float result;
            if (elapsed <= 0)
            {
                result = 0f;
            }
            else if (elapsed >= cooldown)
            {
                result = 1f;
            }
            else
            {
                result = (float)elapsed / (float)cooldown;
            }
            return result;
        }
    }

    public abstract partial class JF : IF
    {
        /// <summary>
        /// Use limit; rf counts the uses made.
        /// </summary>
        public readonly ZEB re;
        public int rf;

        protected JF(UH a, SM b, TH c, USB d, LK e) : base(a, b, c, d, e)
        {
            this.re = this.U(d.B, null);
        }

        /// <summary>
        /// Adds the use limit to the cooldown check: with a limit of 2, P fails once rf reaches 2.
        /// </summary>
        public override bool P()
        {
            bool result;
            if (!base.P())
            {
                result = false;
            }
            else if (this.rf >= this.re.gpe())
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Counts the use. With a limit of 2, the second use zeroes pv through fsm, so the next C
        /// ends the instance, and the cooldown is restarted either way.
        /// </summary>
        public override void Q()
        {
            this.rf++;
            if (this.rf >= this.re.gpe())
            {
                this.fsm();
            }
            base.Q();
        }
    }

    public sealed partial class LF : UH, KG, QG
    {
        public readonly STB B;
        public readonly UnityEngine.GameObject rk;

        public LF(SM a, ISB<STB> b, LK c) : base(a, (GSB)b, c)
        {
            this.B = ((HSB<STB>)b).B();
            this.rk = b.D();
        }

        /// <summary>
        /// Uses PF's shared spawn routine with this node's config and its prefab rk.
        /// </summary>
        public void R(TH a, SL b, NL c)
        {
            PF.U(this, this.B, this.rk, a, b, c);
        }
    }

    public sealed partial class MF : UH, EG, QG
    {
        public readonly YUB B;

        public MF(SM a, HSB<YUB> b, LK c) : base(a, b, c)
        {
            this.B = b.B();
        }

        /// <summary>
        /// Does nothing unless the owner's afr is an FI. The index comes from target b, or from the
        /// owner when B.B is EUB.D, and goes through II.D before reaching FI.B.
        /// </summary>
        public void R(TH a, SL b, NL c)
        {
            SM owner = this.sz;
            FI battle = owner.afr as FI;
            if (battle != null)
            {
                int index = b.get_I();
                if (B.B == EUB.D)
                {
                    index = owner.get_I();
                }
                battle.B(II.D(owner.afr, index), B);
            }
        }
    }

    public sealed partial class NF : UH, EG, QG
    {
        public readonly BVB B;

        public NF(SM a, HSB<BVB> b, LK c) : base(a, b, c)
        {
            this.B = b.B();
        }

        /// <summary>
        /// Direction is +1 when the owner, as TM, reports J() true, and -1 otherwise.
        /// </summary>
        public void R(TH a, SL b, NL c)
        {
            SM owner = this.sz;
            FI battle = owner.afr as FI;
            if (battle != null)
            {
                int direction;
                if (((TM)owner).J())
                {
                    direction = 1;
                }
                else
                {
                    direction = -1;
                }
                battle.D(direction, this.B);
            }
        }
    }

    public sealed partial class PF : UH, QG
    {
        public readonly PWB B;
        public readonly UnityEngine.GameObject rl;

        /// <summary>
        /// 효과 c 를 대상 e 의 자리(b.y 만큼 비켜서)에 띄우고, b.aa 초가 지나면 지웁니다.
        /// </summary>
        public static void U(UH a, RTB b, UnityEngine.GameObject c, TH d, SL e, NL f)
        {
            if (c == null || e == null)
            {
                return;
            }
            UnityEngine.GameObject effect = UnityEngine.Object.Instantiate(c) as UnityEngine.GameObject;
            effect.transform.position = e.I() + b.y;
            // With aa zero or below, the spawned object is not scheduled for destruction here.
            if (b.aa > 0f)
            {
                UnityEngine.Object.Destroy(effect, b.aa);
            }
        }

        public PF(SM a, ISB<PWB> b, LK c) : base(a, (GSB)b, c)
        {
            this.B = ((HSB<PWB>)b).B();
            this.rl = b.D();
        }

        /// <summary>
        /// Same spawn routine as LF, using PWB's offset y and lifetime aa.
        /// </summary>
        public void R(TH a, SL b, NL c)
        {
            U(this, this.B, this.rl, a, b, c);
        }
    }

    public sealed partial class QF : UH, EG, QG
    {
        public readonly SXB B;

        public QF(SM a, HSB<SXB> b, LK c) : base(a, b, c)
        {
            this.B = b.B();
        }

        /// <summary>
        /// Forwards the config B to FI.C only when afr is an FI; a and b are not read.
        /// </summary>
        public void R(TH a, SL b, NL c)
        {
            FI battle = this.sz.afr as FI;
            if (battle != null)
            {
                battle.C(B);
            }
        }
    }

    public sealed class RF : UH, QG
    {
        public RF(SM a, HSB<TVB> b, LK c) : base(a, b, c)
        {
        }

        /// <summary>
        /// Reports nothing when ta.B is null or empty, or when b is not an SM. detail stays empty
        /// when the context holds no EH.
        /// </summary>
        public void R(TH a, SL b, NL c)
        {
            if (!string.IsNullOrEmpty(this.ta.B))
            {
                SM owner = this.sz;
                SM target = b as SM;
                if (target != null)
                {
                    string detail = string.Empty;
                    EH info = c.B<EH>();
                    if (info != null)
                    {
                        detail = info.U();
                    }
                    XN battle = owner.afr as XN;
                    if (battle != null)
                    {
                        // Passes the owner's side ajr, the text ta.B, the fur and fvb of owner and
                        // target, then detail.
                        battle.P(((SL)owner).B.ajr, this.ta.B, owner.fur(), owner.fvb(), target.fur(), target.fvb(), detail);
                    }
                }
            }
        }
    }

    public sealed partial class TF : UH, QG
    {
        public readonly XVB B;
        public readonly UnityEngine.GameObject rm;

        public TF(SM a, ISB<XVB> b, LK c) : base(a, (GSB)b, c)
        {
            this.B = ((HSB<XVB>)b).B();
            this.rm = b.D();
        }

        /// <summary>
        /// Like PF.U, but reads the offset cl and the lifetime cm from XVB; a null prefab or target
        /// skips spawning.
        /// </summary>
        public void R(TH a, SL b, NL c)
        {
            if (this.rm == null || b == null)
            {
                return;
            }
            UnityEngine.GameObject effect = UnityEngine.Object.Instantiate(this.rm) as UnityEngine.GameObject;
            effect.transform.position = b.I() + this.B.cl;
            if (this.B.cm > 0f)
            {
                UnityEngine.Object.Destroy(effect, this.B.cm);
            }
        }
    }

    public sealed class UF : UH, DG, QG
    {
        public UF(SM a, GSB b, LK c) : base(a, b, c)
        {
        }

        /// <summary>
        /// Records itself in c before forwarding, and the children receive a new NL built from c
        /// rather than c itself.
        /// </summary>
        public void R(TH a, SL b, NL c)
        {
            c.B(this);
            this.S(b, new NL(c));
        }
    }

    public sealed class VF : UH, DG, KG, QG
    {
        public VF(SM a, GSB b, LK c) : base(a, b, c)
        {
        }

        public void R(TH a, SL b, NL c)
        {
            this.U(a, b, c);
        }
    }

    public sealed class WF : UH, QG
    {
        public WF(SM a, GSB b, LK c) : base(a, b, c)
        {
        }

        /// <summary>
        /// Forwards only when c holds a KF whose rj is set, as TD.H does before running its
        /// children; the same c is passed on.
        /// </summary>
        public void R(TH a, SL b, NL c)
        {
            KF damage = c.B<KF>();
            if (damage != null && damage.rj)
            {
                this.S(b, c);
            }
        }
    }

    public sealed class XF : UH, DG, QG
    {
        public XF(SM a, HSB<QVB> b, LK c) : base(a, b, c)
        {
        }

        /// <summary>
        /// Adds itself to c, then forwards c only when b.C() is true.
        /// </summary>
        public void R(TH a, SL b, NL c)
        {
            c.B(this);
            if (b.C())
            {
                this.S(b, c);
            }
        }
    }

    public sealed partial class YF : UH, QG
    {
        public readonly UWB B;
        public readonly ZEB rn;
        public new readonly ZEB C;
        public readonly ZEB D;

        public YF(SM a, HSB<UWB> b, LK c) : base(a, b, c)
        {
            this.B = b.B();
            this.rn = this.U(B.B);
            this.C = this.U(B.C);
            this.D = this.U(B.D);
        }

        /// <summary>
        /// The range is inclusive: with C 10 and D 20, values 10 and 20 pass while 9.9 or 20.1 stop
        /// the chain. All three expressions are evaluated again on each call.
        /// </summary>
        public void R(TH a, SL b, NL c)
        {
            float value = this.rn.B();
            if (value < this.C.B() || value > this.D.B())
            {
                return;
            }
            this.S(b, c);
        }
    }

    public sealed partial class ZF : UH, QG
    {
        public readonly KUB B;

        public ZF(SM a, HSB<KUB> b, LK c) : base(a, b, c)
        {
            this.B = b.B();
        }

        /// <summary>
        /// Targets that are not an SM never pass. For the five listed fuu kinds, the matching flag
        /// in B must be true; any other kind passes unfiltered.
        /// </summary>
        public void R(TH a, SL b, NL c)
        {
            SM target = b as SM;
            if (target != null)
            {
                switch (target.fuu())
                {
                    case BUB.E:
                        if (!this.B.B)
                        {
                            return;
                        }
                        break;
                    case BUB.G:
                        if (!this.B.C)
                        {
                            return;
                        }
                        break;
                    case BUB.C:
                        if (!this.B.D)
                        {
                            return;
                        }
                        break;
                    case BUB.B:
                        if (!this.B.E)
                        {
                            return;
                        }
                        break;
                    case BUB.D:
                        if (!this.B.G)
                        {
                            return;
                        }
                        break;
                }
                this.S(b, c);
            }
        }
    }

    public sealed partial class BG : UH, QG
    {
        public readonly QXB B;
        public new readonly ZEB C;
        public readonly ZEB ro;

        public BG(SM a, HSB<QXB> b, LK c) : base(a, b, c)
        {
            this.B = b.B();
            this.C = this.U(B.C);
            this.ro = this.U(B.fp);
        }

        /// <summary>
        /// Three gates in order: the type filter U, the side match, where B.B == UTB.B selects sz's
        /// own side, and a roll that must fall below C. Only then are children run.
        /// </summary>
        public void R(TH a, SL b, NL c)
        {
            if (!this.U(b))
            {
                return;
            }
            bool sameSide = b.B.ajr == ((SL)this.sz).B.ajr;
            if (sameSide != (this.B.B == UTB.B))
            {
                return;
            }
            if (this.sz.afr.H(0f, 100f) >= this.C.B())
            {
                return;
            }
            this.S(b, c);
        }

        /// <summary>
        /// Targets that are not an SM pass; listed kinds read their flag from B, and unlisted kinds
        /// fail, the reverse of ZF's defaults.
        /// </summary>
        public bool U(SL a)
        {
            SM target = a as SM;
            bool result;
            if (target == null)
            {
                result = true;
            }
            else
            {
                switch (target.fuu())
                {
                    case BUB.E:
                        result = this.B.H;
                        break;
                    case BUB.G:
                        result = this.B.D;
                        break;
                    case BUB.C:
                        result = this.B.E;
                        break;
                    case BUB.B:
                        result = this.B.G;
                        break;
                    case BUB.D:
                        result = this.B.H;
                        break;
                    default:
                        result = false;
                        break;
                }
            }
            return result;
        }
    }

    public sealed partial class CG : UH, QG
    {
        public readonly int B;

        /// <summary>
        /// C starts at the B value of b's config, and B holds the threshold from its C.
        /// </summary>
        public CG(SM a, HSB<MUB> b, LK c) : base(a, b, c)
            {
                this.C = b.B().B;
                this.B = b.B().C;
            }

        /// <summary>
        /// Fires on every B-th call: with C starting at 0 and B 3, calls one and two return, and
        /// call three resets C to 0, records this in c and runs children on a new NL from c.
        /// </summary>
        public void R(TH a, SL b, NL c)
            {
            this.C++;
            if (this.C < this.B)
            {
                return;
            }
            this.C = 0;
            c.B(this);
            this.S(b, new NL(c));
        }
    }

    public abstract partial class WG : JF
    {
        /// <summary>
        /// Targets already handled under the current rp value.
        /// </summary>
        public new readonly HashSet<SM> B;
        /// <summary>
        /// Last value seen from sz.afr.I(); a new value clears B.
        /// </summary>
        public int rp;

        protected WG(UH a, SM b, TH c, USB d, LK e) : base(a, b, c, d, e)
        {
            this.B = new HashSet<SM>();
        }

        /// <summary>
        /// Returns true the first time a target is seen under a given afr.I() value. A new value
        /// clears the set, so a repeated target passes again.
        /// </summary>
        public bool U(SM a)
        {
            if (this.rp != this.sz.afr.I())
            {
                this.rp = this.sz.afr.I();
                this.B.Clear();
            }
            else if (this.B.Contains(a))
            {
                return false;
            }
            this.B.Add(a);
            return true;
        }

        // 유닛 (unit) 이 source 의 버프 (buff) 를 받을 때: 한 프레임에 한 번, 그 버프를 트리거로 자식 액션을 유닛에게 한다
        public void U(SM a, SM b, SD c)
        {
            if (!this.U(a))
            {
                return;
            }
            NL context = new NL();
            context.B(c);
            this.S(a, context);
        }

        // 유닛 (unit) 과 source 사이에 타격 (hit) 이 있을 때: 한 프레임에 한 번, 그 타격을 트리거로 자식 액션을 source 에게 한다
        public void U(SM a, SM b, KF c)
        {
            if (b == null || !this.U(b))
            {
                return;
            }
            NL context = new NL();
            context.B(c);
            this.S(b, context);
        }
    }
}
