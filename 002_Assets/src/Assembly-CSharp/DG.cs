namespace A
{
    /// <summary>
    /// An action that passes its trigger on to its own actions (UF, VF, XF).
    /// </summary>
    public interface DG
    {
    }
}
