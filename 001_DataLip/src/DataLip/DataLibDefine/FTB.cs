/*
 * Serializable USB subtype whose string B hides the B inherited through USB.
 */
namespace A
{
    [System.Serializable]
    public class FTB : USB
    {
        public string B;
        public FTB()
        {
        }

    }
}
