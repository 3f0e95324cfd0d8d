/*
 * Handles a trigger aimed at a monster: builds an SD with MK.B and attaches it to the monster in
 * one of four ways. Which way is used depends on whether the context carries a YG, a ZG or an XG,
 * checked in that order. If none of the three is present, the attach runs inside a delegate handed
 * to sz.afr.J.
 */
using UnityEngine;

namespace A
{
    public sealed class BH : UH, QG
    {
    	public readonly KSB B;

    	public BH(SM owner, KSB definition, LK origin) : base(owner, (GSB) definition, origin)
    	{
    		B = definition;
    	}
    	
    	public void R(TH trigger, SL target, NL context)
    	{
    		SM monster = target as SM;
    		if (monster == null)
    		{
    			return;
    		}
    		// When C() is true for the target, the method returns before any SD is built.
    		if (monster.C())
    		{
    			return;
    		}
    		SD musician = MK.B(B, this, monster, trigger, ta);
    		if (context.B<YG>() != null)
    		{
    			monster.adb.Add(musician);
    			monster.I(musician);
    			monster.aei = true;
    			musician.U(musician, target, context);
    			return;
    		}
    		if (context.B<ZG>() != null)
    		{
    			// Under ZG, aci acts as a once-only latch: a second ZG call for the same monster
    			// returns without adding another SD.
    			if (monster.aci)
    			{
    				return;
    			}
    			monster.aci = true;
    			monster.adb.Add(musician);
    			monster.aei = true;
    			musician.U(musician, target, context);
    			return;
    		}
    		else
    		{
    			if (context.B<XG>() != null)
    			{
    				monster.adb.Add(musician);
    				monster.aei = true;
    				musician.U(musician, target, context);
    				return;
    			}
    			// In this branch the SD is added only if monster.J(musician) returns true inside
    			// the delegate; on false nothing else happens.
    			sz.afr.J(delegate
    			{
    				if (!monster.J(musician))
    				{
    					return;
    				}
    				sz.I(monster, musician);
    				monster.J(sz, musician);
    				musician.B(target, context);
    				musician.U(musician, target, context);
    			});
    			return;
    		}
    	}
    }
}
