namespace A
{
    /// <summary>
    /// An action that moves the battle field or a unit (MF, NF, QF): UH.U runs it with the skill.
    /// </summary>
    public interface EG
    {
    }
}
