/*
 * Evaluates formula B and passes the result to the target's I, then runs the child actions with
 * the same context; targets that are not SM are ignored.
 */
using UnityEngine;

namespace A
{
    public sealed class JH : UH, QG
    {
    	public readonly ZEB B;

    	public JH(SM owner, HSB<NWB> definition, LK origin) : base(owner, (GSB) definition, origin)
    	{
    		this.B = base.U(definition.B().B);
    	}

    	public void R(TH trigger, SL target, NL context)
    	{
    		SM sm = target as SM;
    		if (sm == null)
    		{
    			return;
    		}
    		sm.I(this.B.B());
    		base.S(target, context);
    	}
    }
}
