namespace A
{
    /// <summary>
    /// One hit: the skill kind (rh), the grade (B), the judgement (rg), the amount (ri), whether it is critical (rj), whether its number is shown (C).
    /// </summary>
    public sealed class KF
    {
    	public readonly VTB rh;
    	public readonly DUB B;
    	public readonly CUB rg;
    	public int ri;
    	public bool rj;
    	public readonly bool C;

    	public KF(VTB kind, DUB level, CUB mode, int amount, bool critical, bool visible)
    	{
    		this.rh = kind;
    		this.B = level;
    		this.rg = mode;
    		this.ri = amount;
    		this.rj = critical;
    		this.C = visible;
    	}
    }
}
