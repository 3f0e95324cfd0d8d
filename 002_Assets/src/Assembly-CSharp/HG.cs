namespace A
{
    /// <summary>
    /// A buff that keeps its unit from attacking.
    /// </summary>
    public interface HG
    {
    }
}
