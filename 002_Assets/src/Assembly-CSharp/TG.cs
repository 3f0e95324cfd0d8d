namespace A
{
    /// <summary>
    /// A buff that runs its statements as it ends (DF).
    /// </summary>
    public interface TG
    {
    }
}
