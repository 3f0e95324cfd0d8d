namespace A
{
    /// <summary>
    /// The state of a skill: B cooling down, C/D casting (ready again at the end), E casting (the cooldown is added at the end).
    /// </summary>
    public enum CH
    {
    	B,
    	C,
    	D,
    	E
    }
}
