/*
 * A damage variant. The base formula B takes "source" from any prior KF. The amount is spread by
 * ±su percent, and on a crit roll formula C is applied. It then applies damage through defender.I
 * and, if that returns a positive value, records a KF and runs the child actions with the same
 * context.
 */
using UnityEngine;

namespace A
{
    public sealed partial class NH : UH, QG
    {
    	public readonly ZEB B;
    	public new readonly ZEB C;
    	public readonly float su;
    	public readonly bool sv;

    	public NH(SM owner, HSB<WWB> definition, LK origin) : base(owner, (GSB) definition, origin)
    	{
    		WWB data = definition.B();
    		this.B = base.U(data.dw);
    		this.C = base.U(data.dx);
    		this.su = data.dv;
    		this.sv = data.C;
    	}

    	public void R(TH trigger, SL target, NL context)
    	{
    		SM defender = target as SM;
    		if (defender == null)
    		{
    			return;
    		}
    		float num = 0;
    		KF kf = context.B<KF>();
    		if (kf != null)
    		{
    			num = kf.ri;
    		}
    		float num2 = this.B.gpc(delegate(string key)
    		{
    			return (key != "source") ? null : new TRB(num);
    		});
    		int num3 = (int) (this.sz.afr.H(100f - this.su, 100f + this.su) / 100f * num2);
    		// Unlike IH, a roll equal to the threshold still counts as a crit, and the KF always
    		// carries VTB.B, DUB.B and CUB.B.
    		bool flag = this.sz.afr.H(0f, 100f) <= KYB.C(this.sz.acy.I);
    		if (flag)
    		{
    			num3 = (int) this.C.gpc(delegate(string key)
    			{
    				return (key != "ori") ? null : new TRB(num3);
    			});
    		}
    		KF obj = new KF(VTB.B, DUB.B, CUB.B, num3, flag, true);
    		// The KF is built before damage is applied, but it is added to the context only when
    		// defender.I returns more than 0.
    		if (defender.I(this.sz, num3, 0, this.sv) > 0)
    		{
    			context.B(obj);
    			base.S(target, context);
    		}
    	}
    }
}
