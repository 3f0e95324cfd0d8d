namespace A
{
    /// <summary>
    /// A battle that can move its units and its field on an action's order (MF, NF, QF).
    /// </summary>
    public interface FI
    {
        void B(float a, YUB b);

        void C(SXB a);

        void D(int a, BVB b);
    }
}
