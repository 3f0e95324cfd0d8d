namespace A
{
    /// <summary>
    /// Put in the trigger array to mark a buff given by the preset (base camp) skill.
    /// </summary>
    public sealed class ZG : XG
    {
    }
}
