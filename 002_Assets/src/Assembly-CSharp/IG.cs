namespace A
{
    /// <summary>
    /// A buff that marks its unit (SM.acm).
    /// </summary>
    public interface IG
    {
    }
}
