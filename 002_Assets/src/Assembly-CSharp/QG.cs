namespace A
{
    /// <summary>
    /// An action run when its trigger fires: a (what set it off), b (the unit it aims at), c (the triggers that led here).
    /// </summary>
    public interface QG
    {
        void R(TH a, SL b, NL c);
    }
}
