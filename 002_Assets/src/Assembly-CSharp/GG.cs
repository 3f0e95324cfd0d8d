namespace A
{
    /// <summary>
    /// A buff that keeps its unit from using skills (silence).
    /// </summary>
    public interface GG
    {
    }
}
