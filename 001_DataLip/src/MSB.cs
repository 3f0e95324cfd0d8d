namespace A {
    /// <summary>
    /// Declares five boolean queries plus getters for a WTB and a GSB.
    /// </summary>
    public interface MSB {
        bool D();

        WTB B();

        GSB C();

        bool E();

        bool G();

        bool H();

        bool I();
    }
}
