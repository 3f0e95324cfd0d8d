/*
 * Defers its work through afr.J. DefeatAll then calls I, with each unit's own get_N() as the
 * amount, on every SM in afr.M() for which E(owner) is true.
 */
namespace A
{
    public sealed partial class QH : UH, QG
    {
    	public readonly UnityEngine.GameObject B;
    	public readonly KXB sw;

    	public QH(SM owner, ISB<KXB> definition, LK origin) : base(owner, (GSB) definition, origin)
    	{
    		B = definition.D();
    		sw = ((HSB<KXB>) definition).B();
    	}

    	public void R(TH trigger, SL target, NL context)
    	{
    		SM owner = this.sz;
    		owner.afr.J(delegate
    		{
    			this.DefeatAll(owner);
    		});
    	}

    	private void DefeatAll(SM owner)
    	{
    		foreach (TM element in new System.Collections.Generic.List<TM>(owner.afr.M()))
    		{
    			SM unit = element as SM;
    			if (unit == null || !unit.E(owner))
    			{
    				continue;
    			}
    			unit.I(owner, unit.get_N(), 0, false);
    		}
    	}
    }
}
