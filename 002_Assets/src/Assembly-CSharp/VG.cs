namespace A
{
    /// <summary>
    /// A buff that keeps its unit from acting (stun).
    /// </summary>
    public interface VG
    {
    }
}
