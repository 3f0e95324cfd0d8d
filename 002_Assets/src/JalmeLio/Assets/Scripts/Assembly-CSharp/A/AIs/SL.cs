namespace A
{
    public abstract partial class SL : TM
    {
    	protected SL(GI world, AL view, KO body, string name, int first, int second, int third, int fourth) : base(world, view, name, first, second, third, fourth)
    	{
    		B = body;
    	}
    }
}
