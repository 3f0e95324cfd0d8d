/*
 * Child actions run, with the context unchanged, only when a roll of the owner's afr.H(0, 100)
 * falls below B from PSB.
 */
using UnityEngine;

namespace A
{
    public sealed class LH : UH, QG
    {
    	public readonly int B;

    	public LH(SM owner, HSB<PSB> definition, LK origin) : base(owner, (GSB) definition, origin)
    	{
    		B = definition.B().B;
    	}

    	// B 퍼센트의 확률로 자식 액션을 한다
    	public void R(TH trigger, SL target, NL context)
    	{
    		// A roll equal to B also fails, so B set to 0 never passes.
    		if (this.sz.afr.H(0, 100) >= this.B)
    		{
    			return;
    		}
    		base.S(target, context);
    	}
    }
}
