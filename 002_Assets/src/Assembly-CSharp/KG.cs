namespace A
{
    /// <summary>
    /// An action that shows an effect (LF, VF): UH.U runs it with the skill.
    /// </summary>
    public interface KG
    {
    }
}
