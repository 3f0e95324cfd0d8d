/*
 * Base for entities that carry a KO B. E(attacker) is true only when C() is false and the
 * attacker's KO differs from this one's.
 */
namespace A
{
    public abstract partial class SL : TM
    {
    	public readonly KO B;

    	protected SL(GI world, AL view, KO body, string name, int first, int second, int third, int fourth) : base(world, view, name, first, second, third, fourth)
    	{
    		B = body;
    	}

    	public abstract bool C();

    	public virtual bool E(SM attacker)
    	{
    		return !this.C() && ((SL) attacker).B != this.B;
    	}
    }
}
