namespace A
{
    /// <summary>
    /// A buff that runs its statements as it starts (BF).
    /// </summary>
    public interface SG
    {
    }
}
