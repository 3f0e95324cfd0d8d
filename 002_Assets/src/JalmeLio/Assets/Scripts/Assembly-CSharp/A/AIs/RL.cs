using System;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
    public sealed partial class RL : TM
    {
    	public readonly SL abo;
    	public readonly GH abp;
    	public readonly int abq;
    	public bool abr;
    	public readonly bool abs;
    	public readonly List<SL> abu;

    	public RL(int x, int y, SM owner, SL target, GH skill, ZK view) : base(owner.afr, view, "bullet", x, y, skill.U().bj, 0)
    	{
    		this.abo = target;
    		this.abp = skill;
    		this.abs = skill.U().bh;
    		int speed = II.E(owner.afr, skill.U().C);
    		// The sign comes from the target's x relative to the start; an equal x moves in the
    		// positive direction.
    		this.abq = (target.get_I() < x) ? -speed : speed;
    		this.abu = new List<SL>();
    		if (this.abs)
    		{
    			foreach (TM element in owner.afr.M())
    			{
    				SL unit = element as SL;
    				if (unit != null && unit.E(owner))
    				{
    					this.abu.Add(unit);
    				}
    			}
    		}
    	}

    	/// <summary>
    	/// True when value lies between start and end, inset by margin on both sides, in either
    	/// direction. For example, start 0, end 100 and margin 10 accept 10 through 90 but reject
    	/// 5.
    	/// </summary>
    	public static bool I(int start, int end, int value, int margin)
    	{
    		return (start + margin <= value && value <= end - margin) || (end + margin <= value && value <= start - margin);
    	}

    	public bool J()
    	{
    		int num = this.get_I();
    		this.N(this.abq, 0);
    		// If the step moved the projectile farther from C than before, J returns false.
    		if (Mathf.Abs(this.C - this.get_I()) > Mathf.Abs(this.C - num))
    		{
    			return false;
    		}
    		if (this.abq > 0)
    		{
    			// Sorting by travel direction makes RemoveAll visit nearer units first, so D is
    			// spent on them before the rest.
    			this.abu.Sort((SL first, SL second) => first.get_I().CompareTo(second.get_I()));
    		}
    		else
    		{
    			this.abu.Sort((SL first, SL second) => second.get_I().CompareTo(first.get_I()));
    		}
    		// RemoveAll(I) hits and drops the units already passed, drops units for which C() is
    		// true, and drops everything once D is 0. An empty list ends the projectile.
    		int obj = this.abu.RemoveAll(I);
    		if (this.abu.Count == 0)
    		{
    			return false;
    		}
    		return this.D > 0;
    	}
    	
    	public override bool UpdateAction()
    	{
    		if (this.abs)
    		{
    			return this.J();
    		}
    		int num = this.I(this.abq, this.abo, 0, this.abp.U().bi == AUB.B && true, null);
    		// abr marks that the previous move fell short of a full step, so this call delivers
    		// the hit. A move of 0 delivers it as well.
    		if (num == 0 || this.abr)
    		{
    			this.abp.S(this.abo, new NL());
    			return false;
    		}
    		if (num < this.abq)
    		{
    			this.abr = true;
    		}
    		return true;
    	}

    	/// <summary>
    	/// Returns true to remove a unit from abu. Units still ahead in the travel direction return
    	/// false and stay for later steps.
    	/// </summary>
    	private bool I(SL target)
    	{
    		if (this.D <= 0)
    		{
    			return true;
    		}
    		if (target.C())
    		{
    			return true;
    		}
    		if (this.abq > 0)
    		{
    			if (this.get_I() < target.get_I())
    			{
    				return false;
    			}
    		}
    		if (this.abq < 0)
    		{
    			if (target.get_I() < this.get_I())
    			{
    				return false;
    			}
    		}
    		this.abp.S(target, new NL());
    		this.D--;
    		return true;
    	}
    }
}
