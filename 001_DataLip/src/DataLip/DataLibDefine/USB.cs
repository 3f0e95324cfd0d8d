/*
 * Serializable TSB subtype whose string B hides TSB's own string B.
 */
namespace A
{
    [System.Serializable]
    public class USB : TSB
    {
        public string B;
        public USB()
        {
        }

    }
}
