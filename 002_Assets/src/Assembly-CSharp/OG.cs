namespace A
{
    /// <summary>
    /// How a buff that guards its unit (PG) answers an incoming hit.
    /// </summary>
    public enum OG
    {
        B = 0,
        C = 1,
        D = 2,
        E = 3,
    }
}
