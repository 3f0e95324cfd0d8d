/*
 * Serializable USB subtype adding bools B and C, ZTB i and string j; its bool B hides USB's B.
 */
namespace A
{
    [System.Serializable]
    public class ZSB : USB
    {
        public bool B;
        public bool C;
        public ZTB i;
        public string j;
        public ZSB()
        {
        }

    }
}
