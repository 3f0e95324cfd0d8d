namespace A
{
    /// <summary>
    /// A buff that decides what becomes of a hit on its unit (a: the attacker, b: whether the hit is a skill).
    /// </summary>
    public interface PG
    {
        OG I(SM a, bool b);
    }
}
