/*
 * Fires a projectile. It starts at the owner's coordinates, replacing y, or both x and y,
 * according to B.bi, and wraps the visuals in a ZK. It then builds an RL and passes it to sz.afr.K
 * inside a delegate handed to sz.afr.J.
 */
using UnityEngine;

namespace A
{
    public sealed class GH : UH, QG
    {
    	public readonly WUB B;
    	public readonly GameObject sg;

    	public GH(SM owner, ISB<WUB> definition, LK origin) : base(owner, (GSB) definition, origin)
    	{
    		B = ((HSB<WUB>) definition).B();
    		sg = definition.D();
    	}

    	public void R(TH trigger, SL target, NL context)
    	{
    		int num = this.sz.get_I();
    		int num2 = this.sz.get_J();
    		// AUB.B keeps the owner's x and takes y from II.E. AUB.C takes x from the target and y
    		// from II.E. Other modes keep both of the owner's coordinates.
    		if (this.B.bi == AUB.B)
    		{
    			num2 = II.E(this.sz.afr, this.B.D);
    		}
    		else if (this.B.bi == AUB.C)
    		{
    			num = target.get_I();
    			num2 = II.E(this.sz.afr, this.B.D);
    		}
    		ZK job = new ZK("bullet", this, ((SL) this.sz).B);
    		RL level = new RL(num, num2, this.sz, target, this, job);
    		this.sz.afr.J(delegate
    		{
    			this.sz.afr.K(level);
    		});
    	}
    	
    	public WUB U()
    	{
    		return this.B;
    	}
    }
}
