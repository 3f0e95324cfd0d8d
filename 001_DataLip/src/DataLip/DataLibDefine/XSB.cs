/*
 * Serializable USB subtype adding bools B and C, ZTB f and string g; its bool B hides USB's string
 * B.
 */
namespace A
{
    [System.Serializable]
    public class XSB : USB
    {
        public bool B;
        public bool C;
        public ZTB f;
        public string g;
        public XSB()
        {
        }

    }
}
