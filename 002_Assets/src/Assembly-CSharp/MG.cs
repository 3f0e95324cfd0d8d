namespace A
{
    /// <summary>
    /// A buff that changes the damage its unit deals (a: the target, b: the damage so far).
    /// </summary>
    public interface MG
    {
        int J(SL a, int b);
    }
}
