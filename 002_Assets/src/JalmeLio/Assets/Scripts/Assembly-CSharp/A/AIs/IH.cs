/*
 * A damage action. First comes an evasion roll, skipped when sn is set, then a target.E check,
 * skipped when sq is set. The base amount comes from formula B, which is then reshaped by a
 * formula for the receiver's category, spread by ±sm percent, and possibly rewritten by the crit
 * formula I. The result is passed to sz.I; only when that succeeds is the KF stored in the context
 * and the child actions run on a copy.
 */
using UnityEngine;

namespace A
{
    public sealed partial class IH : UH, QG
    {
    	public readonly ZEB B;
    	/// <summary>
    	/// C, D, E, G and H are per-category formulas. The switch maps BUB.D to C, BUB.B to D,
    	/// BUB.G to E, BUB.C to G and BUB.E to H; other categories keep the base amount.
    	/// </summary>
    	public new readonly ZEB C;
    	public readonly ZEB D;
    	public readonly ZEB E;
    	public readonly ZEB G;
    	public readonly ZEB H;
    	public readonly ZEB I;
    	public readonly VTB sh;
    	public readonly DUB sj;
    	public readonly CUB sk;
    	public readonly bool sl;
    	public readonly float sm;
    	public readonly bool sn;
    	public readonly bool so;
    	public readonly bool sq;
    	public readonly bool sr;
    	public readonly bool st;

    	public IH(SM owner, HSB<LWB> definition, LK origin) : base(owner, (GSB) definition, origin)
    	{
    		LWB data = definition.B();
    		this.B = base.U(data.db);
    		this.C = base.U(data.dd);
    		this.D = base.U(data.de);
    		this.E = base.U(data.df);
    		this.G = base.U(data.dg);
    		this.H = base.U(data.dh);
    		this.I = base.U(data.I);
    		this.sh = data.cz;
    		this.sj = data.cy;
    		this.sk = data.B;
    		this.sl = data.C;
    		this.sm = data.da;
    		this.sn = data.D;
    		this.so = data.H;
    		this.sq = data.E;
    		this.sr = data.G;
    		this.st = data.dc;
    	}

    	public void R(TH trigger, SL target, NL context)
    	{
    		if (!this.sn)
    		{
    			// num is the target's fvz, or 100 when the target is not an SM, and num2 becomes a
    			// hit percentage. With fwe 50 and fvz 150 it is 50 × 100 / 200 = 25, so a roll
    			// above 25 calls fwd on the target and stops.
    			float num = 100;
    			SM defender = target as SM;
    			if (defender != null)
    			{
    				num = defender.fvz();
    			}
    			float num2 = this.sz.fwe();
    			num2 *= 100f / (num2 + num);
    			if (num2 < this.sz.afr.H(0f, 100f))
    			{
    				SM evader = target as SM;
    				if (evader != null)
    				{
    					evader.fwd();
    				}
    				return;
    			}
    		}
    		if (!this.sq)
    		{
    			// SL.E requires the target not to be C() and to have a different KO from the
    			// owner.
    			if (!target.E(this.sz))
    			{
    				return;
    			}
    		}
    		float num3 = 0;
    		KF kf = context.B<KF>();
    		if (kf != null)
    		{
    			num3 = kf.ri;
    		}
    		// "source" binds to ri of a KF already in the context, or 0 if there is none. Other
    		// keys are read from the target through O, and are null for a target that is not an
    		// SM.
    		float num4 = this.B.gpc(delegate(string key)
    		{
    			if (key == "source")
    			{
    				return new TRB(num3);
    			}
    			SM holder = target as SM;
    			if (holder == null)
    			{
    				return null;
    			}
    			return holder.O(key);
    		});
    		SM receiver = target as SM;
    		if (receiver != null)
    		{
    			// Each category formula receives the base amount under the key "ori".
    			switch (receiver.fuu())
    			{
    			case BUB.B:
    				num4 = this.D.gpc(delegate(string key)
    				{
    					return (key != "ori") ? null : new TRB(num4);
    				});
    				break;
    			case BUB.G:
    				num4 = this.E.gpc(delegate(string key)
    				{
    					return (key != "ori") ? null : new TRB(num4);
    				});
    				break;
    			case BUB.C:
    				num4 = this.G.gpc(delegate(string key)
    				{
    					return (key != "ori") ? null : new TRB(num4);
    				});
    				break;
    			case BUB.D:
    				num4 = this.C.gpc(delegate(string key)
    				{
    					return (key != "ori") ? null : new TRB(num4);
    				});
    				break;
    			case BUB.E:
    				num4 = this.H.gpc(delegate(string key)
    				{
    					return (key != "ori") ? null : new TRB(num4);
    				});
    				break;
    			}
    		}
    		// With sm 10 and num4 200, the multiplier is drawn between 90 and 110 percent, giving
    		// 180 to 220, truncated to an int.
    		int num5 = (int) (this.sz.afr.H(100f - this.sm, 100f + this.sm) / 100f * num4);
    		// A crit happens when the roll falls below sz.I(sh, sk, sj). The crit formula is
    		// evaluated with gpd, and "ori" holds the spread amount.
    		bool flag = this.sz.afr.H(0f, 100f) < this.sz.I(this.sh, this.sk, this.sj);
    		if (flag)
    		{
    			num5 = (int) this.I.gpd(delegate(string key)
    			{
    				return (key != "ori") ? null : new TRB(num5);
    			});
    		}
    		KF obj = new KF(this.sh, this.sj, this.sk, num5, flag, this.so);
    		// The KF is added to this context only when sz.I returns true; the child actions then
    		// get a new NL built from it.
    		if (this.sz.I(target, obj, this.sr, this.st, this.sl))
    		{
    			context.B(obj);
    			base.S(target, new NL(context));
    		}
    	}
    }
}
