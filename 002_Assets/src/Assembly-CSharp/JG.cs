namespace A
{
    /// <summary>
    /// A buff that filters the damage its unit takes (VD).
    /// </summary>
    public interface JG
    {
    }
}
