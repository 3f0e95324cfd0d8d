using System.Collections.Generic;
using UnityEngine;

namespace A
{
    /// <summary>
    /// A trap laid by SH: it stays where it was laid and runs the skill on the enemies that come within its range,
    /// until it has gone off B times (EYB.B) or its C frames (EYB.C) are over.
    /// </summary>
    public sealed class UL : TM
    {
    	private readonly SM owner;
    	private readonly SH skill;
    	private readonly int range;
    	private int hitsLeft;
    	private int framesLeft;

    	public UL(GI world, AL view, SM owner, int x, int y, EYB data, SH skill) : base(world, view, "trap", x, y, 0, 0)
    	{
    		this.owner = owner;
    		this.skill = skill;
    		this.range = II.E(world, data.D);
    		this.hitsLeft = Mathf.Max(1, data.B);
    		this.framesLeft = data.C;
    	}

    	public override bool UpdateAction()
    	{
    		if (this.framesLeft > 0)
    		{
    			this.framesLeft--;
    			if (this.framesLeft == 0)
    			{
    				return false;
    			}
    		}
    		foreach (TM element in new List<TM>(this.afr.M()))
    		{
    			SL unit = element as SL;
    			if (unit == null || !unit.E(this.owner))
    			{
    				continue;
    			}
    			if (Mathf.Abs(unit.get_I() - this.get_I()) > this.range + ((TM) unit).E)
    			{
    				continue;
    			}
    			this.skill.S(unit, new NL());
    			this.hitsLeft--;
    			if (this.hitsLeft <= 0)
    			{
    				return false;
    			}
    		}
    		return true;
    	}
    }
}
