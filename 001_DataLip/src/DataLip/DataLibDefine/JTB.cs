/*
 * Serializable SSB subtype whose string B hides the bool B from SSB.
 */
namespace A
{
    [System.Serializable]
    public class JTB : SSB
    {
        public string B;
        public JTB()
        {
        }

    }
}
