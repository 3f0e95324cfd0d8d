namespace A
{
    /// <summary>
    /// A battle that keeps a log of what the actions did (RF): a (our side), b (the action), c/d (the owner's name and place), e/f (the target's), g (details).
    /// </summary>
    public interface XN
    {
        void P(bool a, string b, string c, string d, string e, string f, string g);
    }
}
