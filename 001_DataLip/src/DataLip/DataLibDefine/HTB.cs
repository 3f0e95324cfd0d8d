/*
 * Serializable SSB subtype adding strings B and C, ESB flags p and bool q.
 */
namespace A
{
    [System.Serializable]
    public class HTB : SSB
    {
        public string B;
        public string C;
        public ESB p;
        public bool q;
        public HTB()
        {
        }

    }
}
