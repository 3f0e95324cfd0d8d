/*
 * A projectile view built from the skill's sg and the body's ajd, then moved by the owner's aeu.
 */
using UnityEngine;

namespace A
{
    public sealed class ZK : AL
    {
    	public ZK(string name, GH skill, KO body) : base(name, skill.sg, body.ajd)
    	{
    		this.zy.transform.Translate(skill.sz.aeu);
    	}
    }
}
