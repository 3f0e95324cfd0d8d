/*
 * Serializable OSB subtype holding a single int B, zero by default.
 */
namespace A
{
    [System.Serializable]
    public class PSB : OSB
    {
        public int B;
        public PSB() : base()
        {
        }

    }
}
