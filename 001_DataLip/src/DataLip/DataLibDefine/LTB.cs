/*
 * Serializable SSB subtype that declares nothing beyond its constructor.
 */
namespace A
{
    [System.Serializable]
    public class LTB : SSB
    {
        public LTB()
        {
        }

    }
}
