namespace A
{
    /// <summary>
    /// A buff that changes the damage its unit takes (a: the attacker, b: the damage so far).
    /// </summary>
    public interface NG
    {
        int M(SL a, int b);
    }
}
