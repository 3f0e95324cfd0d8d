namespace A
{
    /// <summary>
    /// A buff on a unit (SD).
    /// </summary>
    public interface LG
    {
    }
}
