namespace A
{
    /// <summary>
    /// A buff that changes its unit's stats: the unit refreshes them when it ends.
    /// </summary>
    public interface UG
    {
        // Applies its stat changes again.
        void O();
    }
}
