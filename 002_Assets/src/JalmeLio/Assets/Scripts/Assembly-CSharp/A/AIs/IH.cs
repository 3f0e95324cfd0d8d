using UnityEngine;

namespace A
{
    public sealed partial class IH : UH, QG
    {
    	public void R(TH trigger, SL target, NL context)
    	{
    		if (!this.sn)
    		{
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
    			switch (receiver.fuu())
    			{
    			case BUB.B:
    				num4 = this.D.gpc(delegate(string key)
    				{
    					return (key != "ori") ? null : new TRB(num4);
    				});
    				break;
    			case BUB.A:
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
    		int num5 = (int) (this.sz.afr.H(100f - this.sm, 100f + this.sm) / 100f * num4);
    		bool flag = this.sz.afr.H(0f, 100f) < this.sz.I(this.sh, this.sk, this.sj);
    		if (flag)
    		{
    			num5 = (int) this.I.gpd(delegate(string key)
    			{
    				return (key != "ori") ? null : new TRB(num5);
    			});
    		}
    		KF obj = new KF(this.sh, this.sj, this.sk, num5, flag, this.so);
    		if (this.sz.I(target, obj, this.sr, this.st, this.sl))
    		{
    			context.B(obj);
    			base.S(target, new NL(context));
    		}
    	}
    }
}
