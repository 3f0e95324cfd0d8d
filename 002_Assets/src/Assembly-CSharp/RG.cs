namespace A
{
    /// <summary>
    /// A buff that reflects a share of the damage (PE).
    /// </summary>
    public interface RG
    {
    }
}
