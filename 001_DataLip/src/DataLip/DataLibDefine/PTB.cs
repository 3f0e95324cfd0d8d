/*
 * Serializable USB subtype adding strings B and C and bool v; its B hides USB's B.
 */
namespace A
{
    [System.Serializable]
    public class PTB : USB
    {
        public string B;
        public string C;
        public bool v;
        public PTB()
        {
        }

    }
}
