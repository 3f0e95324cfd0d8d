namespace A
{
    /// <summary>
    /// Called once when a buff ends (SD.Ended).
    /// </summary>
    public delegate void NRB();
}
