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
    }
}
