/*
 * Places a UL trap at the target's coordinates, added through afr.K inside a delegate for afr.J.
 * Without the sx prefab it uses a TL view. With sx it builds an AL named "trap" and calls al.C
 * with whether the owner is left of the target, unless both share the same x.
 */
using UnityEngine;

namespace A
{
    public sealed class SH : UH, QG
    {
    	public readonly EYB B;
    	public readonly GameObject sx;

    	public SH(SM owner, ISB<EYB> definition, LK origin) : base(owner, (GSB) definition, origin)
    	{
    		sx = definition.D();
    		B = ((HSB<EYB>) definition).B();
    	}

    	public void R(TH trigger, SL target, NL context)
    	{
    		AL al;
    		if (this.sx == null)
    		{
    			al = new TL();
    		}
    		else
    		{
    			al = new AL("trap", this.sx);
    			if (this.sz.get_I() != target.get_I())
    			{
    				al.C(this.sz.get_I() < target.get_I());
    			}
    		}
    		UL level = new UL(this.sz.afr, al, this.sz, target.get_I(), target.get_J(), this.B, this);
    		this.sz.afr.J(delegate
    		{
    			this.sz.afr.K(level);
    		});
    	}
    }
}
