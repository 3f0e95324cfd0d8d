/*
 * Calls fwo on a target that is an SM and runs the child actions with a copy of the context; other
 * targets are ignored.
 */
using UnityEngine;

namespace A
{
    public sealed class KH : UH, QG
    {
    	public KH(SM owner, HSB<NTB> definition, LK origin) : base(owner, (GSB) definition, origin)
    	{
    	}

    	public void R(TH trigger, SL target, NL context)
    	{
    		SM sm = target as SM;
    		if (sm == null)
    		{
    			return;
    		}
    		sm.fwo();
    		base.S(target, new NL(context));
    	}
    }
}
