namespace A
{
    /// <summary>
    /// What sets an action off: a skill, a buff or another action that runs its child actions (UH).
    /// </summary>
    public interface TH
    {
    }
}
