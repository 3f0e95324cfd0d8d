/*
 * Serializable set of nine independent bool flags, B through K, all false when constructed.
 */
namespace A
{
    [System.Serializable]
    public class ESB : object
    {
        public bool B;
        public bool C;
        public bool D;
        public bool E;
        public bool G;
        public bool H;
        public bool I;
        public bool J;
        public bool K;
        public ESB()
        {
        }

    }
}
