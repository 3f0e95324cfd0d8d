namespace A
{
    /// <summary>
    /// A buff that changes a unit's stats by formula (YE).
    /// </summary>
    public interface FG
    {
    }
}
