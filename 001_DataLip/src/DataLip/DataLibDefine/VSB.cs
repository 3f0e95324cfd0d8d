/*
 * Serializable USB subtype whose UTB field B hides the B inherited through USB.
 */
namespace A
{
    [System.Serializable]
    public class VSB : USB
    {
        public UTB B;
        public VSB()
        {
        }

    }
}
