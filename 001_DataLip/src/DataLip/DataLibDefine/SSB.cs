/*
 * Serializable OSB base adding bool B, string b, ZTB c and int d.
 */
namespace A
{
    [System.Serializable]
    public class SSB : OSB
    {
        public bool B;
        public string b;
        public ZTB c;
        public int d;
        public SSB()
        {
        }

    }
}
