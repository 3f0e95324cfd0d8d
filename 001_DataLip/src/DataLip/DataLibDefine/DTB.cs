/*
 * Serializable SSB subtype whose string B hides the bool B from SSB.
 */
namespace A
{
    [System.Serializable]
    public class DTB : SSB
    {
        public string B;
        public DTB()
        {
        }

    }
}
