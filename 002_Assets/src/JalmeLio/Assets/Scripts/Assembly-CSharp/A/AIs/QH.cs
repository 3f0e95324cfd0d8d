namespace A
{
    public sealed partial class QH : UH, QG
    {
    	public readonly GameObject B;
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
    }
}
