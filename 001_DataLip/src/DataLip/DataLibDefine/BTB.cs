/*
 * Serializable USB subtype whose ESB field B hides the inherited string B; l is a string.
 */
namespace A
{
    [System.Serializable]
    public class BTB : USB
    {
        public ESB B;
        public string l;
        public BTB()
        {
        }

    }
}
